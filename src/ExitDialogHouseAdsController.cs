using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The exit dialog shown instead of ExitDialogController while a house ad is picked.
/// </summary>
public class ExitDialogHouseAdsController : MonoBehaviour {

	public DravodexAnalytics analytics;
	public ExitDialogController exitDialogController;

	public GenericDialogGUI gdgui;
	public HouseAdsController hac;
	public Text downloadButtonText;
	public Image icon;

	public void Awake(){
		gdgui.TitleText = Texts.HouseAdsDialogTitle;
		downloadButtonText.text = Texts.DownloadAGameButton;
	}

	public void ShowDialog(){
		// The icon may still be downloading; the image then keeps its placeholder.
		if (hac.HasHouseAdsIcon) {
			icon.sprite = hac.houseAdIcon;
		}
		gdgui.ShowDialog ();
	}

	public void DownloadButtonPressed(){
		AudioController.ac.PlayButtonPressed();
		analytics.LogEvent ("HouseAds", "DownloadExit", hac.HouseAd.BundleId, 0);
		Application.OpenURL (hac.HouseAd.StoreURLExit);
	}

	public void ExitButtonPressed(){
		exitDialogController.ExitButtonPressed ();
	}
}
