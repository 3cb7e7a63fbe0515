/// <summary>
/// Runs one rewarded-video placement through the AppTracker plugin. Init subscribes to the events
/// only when the controller says ads must be shown. PrecacheVideo then asks for a cache, the cached
/// event enables PlayVideoAd, and the media-finished event reports a full watch or a cancel to the
/// video ads controller. A static flag shares the session start with the interstitial provider. A
/// probability value is stored through SecurePlayerPrefs and replaced from JSON.
/// </summary>
public class RewardedVideoAdsProviderAndroidLeadbolt : RewardedVideoAdsProvider {

	const string LEADBOLT_REWARDED_VIDEO_PROB = "leadboltRewardedVideoProb";

	const string PLACEMENT = "video";
	
	Controller controller;
	
	RewardedVideoAdsController videoAdsController;

	bool isVideoCached;
	bool isVideoFinished;
	bool isVideoFullyWatched;
	bool isVideoPlaying;

	bool isCaching;
	bool mustCacheVideo;

	float prob = 1f;
	
	public static bool isAppTrackerSessionNotStarted = true;

	public RewardedVideoAdsProviderAndroidLeadbolt(Controller controller, RewardedVideoAdsController videoAdsController) {
		this.controller = controller;
		this.videoAdsController = videoAdsController;

		ReadPrefs();
	}

	/// <summary>
	/// After the first call the flag is false, so later calls from either provider do nothing.
	/// </summary>
	public static void InitAppTrackerSession () {
		if(isAppTrackerSessionNotStarted) {
			AppTrackerAndroid.startSession("YOUR_LEADBOLT_APP_KEY");
			isAppTrackerSessionNotStarted = false;
		}
	}

	public void Init () {
		if(controller.MustShowAds()) {
			InitAppTrackerSession();

			AppTrackerAndroid.onModuleClosedEvent += onModuleClosedEvent;
			AppTrackerAndroid.onModuleFailedEvent += onModuleFailedEvent;
			AppTrackerAndroid.onModuleLoadedEvent += onModuleLoadedEvent;
			AppTrackerAndroid.onModuleCachedEvent += onModuleCachedEvent;
			AppTrackerAndroid.onMediaFinishedEvent += onMediaFinished;
		}
	}

	/// <summary>
	/// The fallback is 0, so prob changes from its initial 1 to 0 when no value has been stored
	/// yet.
	/// </summary>
	void ReadPrefs () {
		prob = SecurePlayerPrefs.GetFloat(LEADBOLT_REWARDED_VIDEO_PROB, 0f);
	}

	void WritePrefs () {
		SecurePlayerPrefs.SetFloat(LEADBOLT_REWARDED_VIDEO_PROB, prob);
	}

	public void PrecacheVideo() {
		if(controller.MustShowAds()
		   && !isCaching
		   && !isVideoCached
		   && !isVideoPlaying
		   ) {
			AppTrackerAndroid.loadModuleToCache(PLACEMENT);
			isCaching = true;
		}
	}

	void onModuleClosedEvent(string placement) {
		if(PLACEMENT.Equals(placement)) {
			isVideoFinished = false;
			isVideoPlaying = false;
			isCaching = false;
		}
	}

	void onModuleFailedEvent(string placement, string error, bool cached) {
		if(PLACEMENT.Equals(placement)) {
			isVideoFinished = false;
			isVideoPlaying = false;
			isCaching = false;
		}
	}

	void onModuleLoadedEvent(string placement) {
		if(PLACEMENT.Equals(placement)) {}
	}

	void onModuleCachedEvent(string placement) {
		if(PLACEMENT.Equals(placement)) {
			isVideoCached = true;
			isCaching = false;
		}
	}

	/// <summary>
	/// Playback ended. viewCompleted picks the reward path or the cancel path. isVideoCached stays
	/// false, so PrecacheVideo must run again before the next play.
	/// </summary>
	void onMediaFinished(bool viewCompleted) {
		isVideoFinished = true;
		isVideoPlaying = false;
		
		if(viewCompleted) {
			isVideoFullyWatched = true;
			videoAdsController.VideoFullyWatched();
		} else {
			isVideoFullyWatched = false;
			videoAdsController.VideoCanceled();
		}
	}
	
	public bool CanPlayVideoAd () {
		return isVideoCached;
	}
	
	/// <summary>
	/// Clears isVideoCached before the module is shown, so CanPlayVideoAd returns false until a new
	/// cached event arrives.
	/// </summary>
	public void PlayVideoAd () {
		if(controller.MustShowAds() && isVideoCached) {
			isVideoCached = false;
			isVideoFullyWatched = false;

            AppTrackerAndroid.loadModule(PLACEMENT);

			isVideoPlaying = true;
		}
	}
	
	public bool IsVideoPlaying () {
		return isVideoPlaying;
	}
	
	public bool IsVideoFullyWatched () {
		return isVideoFullyWatched;
	}

	public float GetProb () {
		return prob;
	}

	public void SetProperties (SimpleJSON.JSONNode node) {
		prob = node["prob"].AsFloat;
		WritePrefs();
	}
}
