using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The house-ad interstitial. DravodexAds counts it as a visible ad while its object is active.
/// </summary>
public class HouseAdsInterstitialUIController : DialogController {

	public HouseAdsController hac;
	public Text description;
	public Text downloadButtonText;
	public Image icon;

	public void ShowDialog() {
		description.text = hac.HouseAd.Description;
		downloadButtonText.text = Texts.DownloadAGameButton;
		// The icon may still be downloading; the image then keeps its placeholder.
		if (hac.HasHouseAdsIcon) {
			icon.sprite = hac.houseAdIcon;
		}
		Show ();
	}

	public void DownloadButtonPressed() {
		AudioController.ac.PlayButtonPressed ();
		DravodexAnalytics.na.LogEvent ("HouseAds", "DownloadInterstitial", hac.HouseAd.BundleId, 0);
		Application.OpenURL (hac.HouseAd.StoreURLInt);
	}
}
