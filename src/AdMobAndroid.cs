/*
 * Wraps Google Mobile Ads behind AdsProvider with one banner and two interstitials, an entry ad
 * and a game-over ad. Two flags record which interstitial was last shown, and IsAdVisible reports
 * either of them. A load requested while the game-over ad is on screen is deferred, and the close
 * event runs it later. CloseVisibleAds destroys and recreates whichever ad is flagged, then clears
 * both flags.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdMobAndroid : AdsProvider {
	private BannerView bannerView;
	private InterstitialAd entryAd;
	private InterstitialAd gameOverAd;
	
	private bool isEntryAdVisible;
	private bool isGameOverAdVisible;
	/// <summary>
	/// Set when a load is deferred because the game-over ad was on screen. AdClosing then reloads
	/// it.
	/// </summary>
	private bool shouldLoadAd = true;
	
	public AdMobAndroid() {
		entryAd = new InterstitialAd("YOUR_ANDROID_ENTRY_AD_UNIT_ID");
		gameOverAd = new InterstitialAd("YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID");
		gameOverAd.OnAdClosed += AdClosing;
	}

	private bool IsInternetReachable() {
		return (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
		        Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
	}

	/// <summary>
	/// Only the first call builds and requests the banner. Later calls just re-show the existing
	/// view.
	/// </summary>
	public void ShowBanner() {
		if (bannerView == null) {
				
			bannerView = new BannerView("YOUR_ANDROID_BANNER_AD_UNIT_ID",
				AdSize.SmartBanner,
				AdPosition.Top);
			AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_ANDROID_TEST_DEVICE_ID").Build();
			bannerView.LoadAd(request);
		} else {
			bannerView.Show();
		}
	}
	
	public void HideBanner() {
		if (bannerView != null) {
			bannerView.Hide();
		}
	}
	
	public void LoadEntryAd() {
		AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_ANDROID_TEST_DEVICE_ID").Build();
		entryAd.LoadAd(request);
	}

	/// <summary>
	/// Replacing the destroyed ad drops anything loaded, so LoadEntryAd must run again before the
	/// next show.
	/// </summary>
	public void CancelEntryAd() {
		entryAd.Destroy();
		entryAd = new InterstitialAd("YOUR_ANDROID_ENTRY_AD_UNIT_ID");
		isEntryAdVisible = false;
	}

	public void ShowEntryAd() {
		entryAd.Show();
		isEntryAdVisible = true;
	}
	
	public void LoadInterstitialAd() {
		// Deferred: the close event will call back here once the ad is dismissed.
		if (isGameOverAdVisible) {
			shouldLoadAd = true;
			return;
		}
		
		AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_ANDROID_TEST_DEVICE_ID").Build();
		gameOverAd.LoadAd(request);
		shouldLoadAd = false;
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
	/// Wired only to gameOverAd. The flag is cleared first so the reload is not deferred again. For
	/// example, load during show sets shouldLoadAd, and close then reloads and resets it to false.
	/// </summary>
	public void AdClosing(object sender, EventArgs args) {
		isGameOverAdVisible = false;
		if (shouldLoadAd) {
			LoadInterstitialAd();
		}
	}
	
	public void CloseVisibleAds() {
		if (isEntryAdVisible) {
			entryAd.Destroy();
			entryAd = new InterstitialAd("YOUR_ANDROID_ENTRY_AD_UNIT_ID");
		} else if (isGameOverAdVisible) {
			// The handler is detached from the old instance and attached to its replacement, so
			// later close events still reach AdClosing.
			gameOverAd.OnAdClosed -= AdClosing;
			gameOverAd.Destroy();
			gameOverAd = new InterstitialAd("YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID");
			gameOverAd.OnAdClosed += AdClosing;
		}
		isEntryAdVisible = false;
		isGameOverAdVisible = false;
	}
}
