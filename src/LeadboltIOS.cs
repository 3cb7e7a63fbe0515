/*
 * iOS provider whose ad calls only write log messages; it reports both ad types as always loaded
 * and never visible.
 */
using UnityEngine;

public class LeadboltIOS : AdsProvider {
	
	public LeadboltIOS () {
	}

    public void ShowBanner() {
    }

    public void HideBanner() {
    }

	void AdsProvider.LoadEntryAd () {
		Debug.Log ("load enrty ad");
	}
	
	void AdsProvider.CancelEntryAd () {
	}
	
	void AdsProvider.ShowEntryAd () {
		Debug.Log ("show entry ad");
	}
	
	void AdsProvider.LoadInterstitialAd () {
		Debug.Log ("load interstitial ad");
	}
	
	void AdsProvider.ShowInterstitialAd () {
		Debug.Log ("show interstitial ad");
	}

	public void ShowAlternativeInterstitialAd()
	{
	}
	
	/// <summary>
	/// Because this returns true, AdsBalancerIOS keeps this provider as the entry provider once
	/// drawn, instead of drawing again.
	/// </summary>
	bool AdsProvider.IsEntryAdLoaded () {
		return true;
	}
	
	bool AdsProvider.IsInterstitialAdLoaded () {
		Debug.Log ("interstitial ad is ready: " + StartAppWrapperiOS.isAdReady ());
		return true;
	}

	bool AdsProvider.IsAdVisible () {
		return false;
	}

    void AdsProvider.CloseVisibleAds()
    {
    }

}
