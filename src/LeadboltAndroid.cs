/*
 * Serves Android ads through AppTrackerUnitySDK. Entry and interstitial ads both use the same
 * cached inapp module, so loading either type makes both report as ready. The constructor starts
 * the SDK session, so it runs before any load or show. isAdVisible is set when an ad is shown and
 * cleared only by CloseVisibleAds.
 */
using UnityEngine;

public class LeadboltAndroid : AdsProvider {
	
	bool isAdVisible = false;
	
	public LeadboltAndroid () {
		AppTrackerUnitySDK.AppTrackerAndroid.startSession ("YOUR_LEADBOLT_API_KEY", true);
	}
	
	bool IsInternetReachable () {
		return (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
	}

	public void ShowBanner() {
	}

	public void HideBanner() {
	}

	public void LoadEntryAd () {
		// Requests a cache only when online and nothing is ready yet, so repeated calls do not
		// send extra requests.
		if (IsInternetReachable () && !IsEntryAdLoaded ()) {
			AppTrackerUnitySDK.AppTrackerAndroid.loadModuleToCache ("inapp");
		}
	}
	
	public void CancelEntryAd () {
		AppTrackerUnitySDK.AppTrackerAndroid.destroyModule ();
	}
	
	public void ShowEntryAd () {
		// When no module is ready this does nothing, and isAdVisible keeps its previous value.
		if (AppTrackerUnitySDK.AppTrackerAndroid.isAdReady ("inapp")) {
			AppTrackerUnitySDK.AppTrackerAndroid.loadModule ("inapp");
			isAdVisible = true;
		}
	}
	
	public void LoadInterstitialAd () {
		if (IsInternetReachable () && !IsInterstitialAdLoaded () && !AppTrackerUnitySDK.AppTrackerAndroid.isAdReady ("inapp")) {
			AppTrackerUnitySDK.AppTrackerAndroid.loadModuleToCache ("inapp");
		}
	}
	
	public void ShowInterstitialAd () {
		if (AppTrackerUnitySDK.AppTrackerAndroid.isAdReady ("inapp")) {
			AppTrackerUnitySDK.AppTrackerAndroid.loadModule ("inapp");
			isAdVisible = true;
		}
	}

	public void ShowAlternativeInterstitialAd()
	{
	}
	
	public bool IsEntryAdLoaded () {
		MonoBehaviour.print ("IS LB ENTRY AD LOADED: " + AppTrackerUnitySDK.AppTrackerAndroid.isAdReady ("inapp"));
		return AppTrackerUnitySDK.AppTrackerAndroid.isAdReady ("inapp");
	}
	
	public bool IsInterstitialAdLoaded () {
		return AppTrackerUnitySDK.AppTrackerAndroid.isAdReady ("inapp");
	}

	public bool IsAdVisible () {
		return isAdVisible;
	}

    public void CloseVisibleAds()
    {
        // Destroys the module and clears the visibility flag together, so IsAdVisible reads false
        // afterwards.
        AppTrackerUnitySDK.AppTrackerAndroid.destroyModule();
        isAdVisible = false;
    }

}
