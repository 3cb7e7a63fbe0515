/*
 * Same AdsProvider wrapper over Google Mobile Ads as the Android version, with debug logs on
 * banner calls. No close event is handled here. The game-over visible flag is cleared only by
 * CloseVisibleAds, and while it is set, each interstitial load first replaces the ad instance.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdMobIOS : AdsProvider {
	private BannerView bannerView;
	private InterstitialAd entryAd;
	private InterstitialAd gameOverAd;
	
	private bool isEntryAdVisible = false;
	private bool isGameOverAdVisible = false;
	
	public AdMobIOS() {
		entryAd = new InterstitialAd("YOUR_IOS_ENTRY_AD_UNIT_ID");
		gameOverAd = new InterstitialAd("YOUR_IOS_INTERSTITIAL_AD_UNIT_ID");
	}

	private bool IsInternetReachable() {
		return (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
		        Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
	}
	
	/// <summary>
	/// The first call creates and requests the banner. Later calls only re-show it.
	/// </summary>
	public void ShowBanner() {
		Debug.Log("SHOW BANNER");
		if (bannerView == null) {
			bannerView = new BannerView("YOUR_IOS_BANNER_AD_UNIT_ID",
				AdSize.SmartBanner,
				AdPosition.Top);
			AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_IOS_TEST_DEVICE_ID").Build();
			bannerView.LoadAd(request);
		} else {
			bannerView.Show();
		}
	}
	
	public void HideBanner() {
		Debug.Log("HIDE BANNER");
		if (bannerView != null) {
			bannerView.Hide();
		}
	}

	public void LoadEntryAd() {
		AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_IOS_TEST_DEVICE_ID").Build();
		entryAd.LoadAd(request);
	}

	/// <summary>
	/// A fresh instance replaces the destroyed one, so a new LoadEntryAd is needed before showing.
	/// </summary>
	public void CancelEntryAd() {
		entryAd.Destroy();
		entryAd = new InterstitialAd("YOUR_IOS_ENTRY_AD_UNIT_ID");
		isEntryAdVisible = false;
	}

	public void ShowEntryAd() {
		entryAd.Show();
		isEntryAdVisible = true;
	}

	public void LoadInterstitialAd() {
		// While the flag is set, the shown instance is destroyed and replaced before the request.
		// The flag stays set until CloseVisibleAds.
		if (isGameOverAdVisible) {
			gameOverAd.Destroy();
			gameOverAd = new InterstitialAd("YOUR_IOS_INTERSTITIAL_AD_UNIT_ID");
		}
		AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_IOS_TEST_DEVICE_ID").Build();
		gameOverAd.LoadAd(request);
	}
	
	public void ShowInterstitialAd() {
		gameOverAd.Show();
		isGameOverAdVisible = true;
	}

	public void ShowAlternativeInterstitialAd() {
		return;
	}

	public bool IsEntryAdLoaded() {
		return entryAd.IsLoaded();
	}

	public bool IsInterstitialAdLoaded() {
		return gameOverAd.IsLoaded();
	}

	public bool IsAdVisible() {
		return isEntryAdVisible || isGameOverAdVisible;
	}

	/// <summary>
	/// The entry ad wins if both flags are set. Either way, both flags are cleared at the end.
	/// </summary>
	public void CloseVisibleAds() {
		if (isEntryAdVisible) {
			entryAd.Destroy();
			entryAd = new InterstitialAd("YOUR_IOS_ENTRY_AD_UNIT_ID");
		} else if (isGameOverAdVisible) {
			gameOverAd.Destroy();
			gameOverAd = new InterstitialAd("YOUR_IOS_INTERSTITIAL_AD_UNIT_ID");
		}
		isEntryAdVisible = false;
		isGameOverAdVisible = false;
	}
}
