/// <summary>
/// Runs one interstitial placement through the AppTracker plugin. The constructor starts the shared
/// session and subscribes to module events. LoadInterstitialAd asks for a cache, the cached event
/// marks the ad ready, and ShowInterstitialAd displays it. Closing the ad clears the flags and
/// requests the next cache right away. Handlers ignore events for other placements.
/// </summary>
public class LeadboltNewAndroid : AdsProvider {
	
	const string PLACEMENT = "inapp";

	/// <summary>
	/// Set while a cache request is pending, so repeated load calls send only one request; the
	/// cached or failed event clears it.
	/// </summary>
	bool isCaching;

	bool isAdLoaded;
	bool isAdVisible;

	public LeadboltNewAndroid() {
		RewardedVideoAdsProviderAndroidLeadbolt.InitAppTrackerSession();

		AppTrackerAndroid.onModuleClosedEvent += onModuleClosedEvent;
		AppTrackerAndroid.onModuleFailedEvent += onModuleFailedEvent;
		AppTrackerAndroid.onModuleLoadedEvent += onModuleLoadedEvent;
		AppTrackerAndroid.onModuleCachedEvent += onModuleCachedEvent;
	}

	void onModuleClosedEvent(string placement) {
		if(PLACEMENT.Equals(placement)) {
			isAdVisible = false;
			isAdLoaded = false;
			LoadInterstitialAd();
		}
	}

	/// <summary>
	/// A failure resets every flag but does not retry, so the next LoadInterstitialAd call sends a
	/// new request.
	/// </summary>
	void onModuleFailedEvent(string placement, string error, bool cached) {
		if(PLACEMENT.Equals(placement)) {
			isAdLoaded = false;
			isAdVisible = false;
			isCaching = false;
		}
	}

	void onModuleLoadedEvent(string placement) {
		if(PLACEMENT.Equals(placement)) {}
	}

	void onModuleCachedEvent(string placement) {
		if(PLACEMENT.Equals(placement)) {
			isCaching = false;
			isAdLoaded = true;
		}
	}
	
	public void ShowBanner() {}

	public void HideBanner() {}

	public void LoadEntryAd() {
		LoadInterstitialAd();
	}

	public void CancelEntryAd() {}

	public void ShowEntryAd() {
		ShowInterstitialAd();
	}

	public void LoadInterstitialAd() {
		if (!isAdLoaded && !isCaching) {
			AppTrackerAndroid.loadModuleToCache(PLACEMENT);
			isCaching = true;
		}
	}

	public void ShowInterstitialAd() {
		if (isAdLoaded) {
			AppTrackerAndroid.loadModule(PLACEMENT);
			isCaching = false;
			isAdVisible = true;
			isAdLoaded = false;
		}
	}

	public void ShowAlternativeInterstitialAd() {}

	public bool IsEntryAdLoaded() {
		return IsInterstitialAdLoaded();
	}

	public bool IsInterstitialAdLoaded() {
		return isAdLoaded;
	}

	public bool IsAdVisible() {
		return isAdVisible;
	}

	public void CloseVisibleAds() {}

}
