/*
 * Runs rewarded video ads from the game-controller object. In Start, if the sibling Controller
 * says ads are shown, it creates two video providers, restores its settings from
 * SecurePlayerPrefs, draws one provider and initializes and precaches it. A video may be offered
 * when that provider can play one, enough seconds have passed since the last fully watched video,
 * and the Controller's distance exceeds OfferVideoAfter. Providers report back through
 * VideoFullyWatched and VideoCanceled, which record the watch and precache again.
 */
using UnityEngine;
using SimpleJSON;

public class RewardedVideoAdsController : MonoBehaviour
{
	
	public float OfferVideoAfter { get; set; }
	public int MinSecondsBetweenVideos { get; set;  }
	public bool AllowMultipleVideosPerSession { get; set;  }
	private bool isVideoFullyWatched = false;
	
	private Controller controller;
	private RewardedVideoAdsProviderAndroidVungle vungle;
	private RewardedVideoAdsProviderAndroidTapjoy tapjoy;
	private RewardedVideoAdsProvider currentRAP;
	
	//prefs
	const string OFFER_VIDEO_AFTER = "offerVideosAfter";
	const string MIN_SECONDS_BETWEEN_VIDEOS = "minMinutesBetweenVideos";
	const string LAST_VIDEO_VIEW_TIME = "lastVideoViewTime";
	const string ALLOW_MULTIPLE_VIDEOS_PER_SESSION = "allowMultipleVideosPerSession";
	
	/// <summary>
	/// Starts ten days in the past, so the minimum gap between videos is already met before any
	/// video is watched or the prefs are read.
	/// </summary>
	System.DateTime lastVideoViewTime = System.DateTime.UtcNow.AddDays (-10);
	
	public void Awake () {
		OfferVideoAfter = 30; // in meters
		MinSecondsBetweenVideos = 5; // in seconds
		AllowMultipleVideosPerSession = false;
	}
	
	// Use this for initialization
	public void Start ()
	{
		controller = GetComponent<Controller> ();
		if (controller.MustShowAds()) {
			vungle = new RewardedVideoAdsProviderAndroidVungle (controller, this);
			tapjoy = new RewardedVideoAdsProviderAndroidTapjoy (controller, this);
			
			ReadPrefs ();
			ChooseVideoAdProvider ();
			
			if (currentRAP != null) {
				currentRAP.Init ();
				currentRAP.PrecacheVideo ();
			}
		}
	}
	
	void ChooseVideoAdProvider () {
		if (controller.MustShowAds()) {
			float sum = vungle.GetProb () + tapjoy.GetProb ();
			float value = UnityEngine.Random.value;
			// With no positive weight the pick is even. Otherwise the value is compared with the
			// vungle weight alone and tapjoy takes the rest: with weights 0.3 and 0.7, a value of
			// 0.2 picks vungle and 0.5 picks tapjoy.
			if (sum <= 0) {
				currentRAP = (value > 0.5f) ? vungle : tapjoy;
			} else if (value < vungle.GetProb ()) {
				currentRAP = vungle;
			} else {
				currentRAP = tapjoy;
			}
		}
	}
	
	public void SetVideoAdProvider (RewardedVideoAdsProvider rvap) {
		this.currentRAP = rvap;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (controller.MustShowAds()) {
			if (AllowMultipleVideosPerSession) {
				// This is checked every frame, so while no video is playable or playing and the
				// gap has passed, PrecacheVideo is called on each frame.
				if (!CanPlayVideoAd() && !currentRAP.IsVideoPlaying() && GetSecondsFromLastVideo () > MinSecondsBetweenVideos) {
					currentRAP.PrecacheVideo();
				}
			}
		}
	}
	
	public void VideoFullyWatched () {
		Debug.Log("VIDEO FULLY WATCHED");
		isVideoFullyWatched = true;
		lastVideoViewTime = System.DateTime.UtcNow;
		WritePrefs ();
		if (AllowMultipleVideosPerSession) {
			currentRAP.PrecacheVideo();
		}
	}
	
	public void VideoCanceled () {
		isVideoFullyWatched = false;
		currentRAP.PrecacheVideo ();
	}
	
	// private methods
	
	private void ReadPrefs () {
		float offerVideoAfter = SecurePlayerPrefs.GetFloat (OFFER_VIDEO_AFTER, 0.0f);
		// A stored OfferVideoAfter of 0 or less counts as no saved settings, and the Awake
		// defaults are written instead.
		if (offerVideoAfter > 0) {
			OfferVideoAfter = offerVideoAfter;
			MinSecondsBetweenVideos = SecurePlayerPrefs.GetInt (MIN_SECONDS_BETWEEN_VIDEOS, 0);
			var lastVideoViewTimeInBinary = SecurePlayerPrefs.GetString (LAST_VIDEO_VIEW_TIME);
			lastVideoViewTime = System.DateTime.FromBinary (System.Convert.ToInt64 (lastVideoViewTimeInBinary));
			AllowMultipleVideosPerSession = (SecurePlayerPrefs.GetInt (ALLOW_MULTIPLE_VIDEOS_PER_SESSION, 0) == 1) ? true : false;
		} else {
			WritePrefs ();
		}
	}
	
	private void WritePrefs () {
		SecurePlayerPrefs.SetFloat (OFFER_VIDEO_AFTER, OfferVideoAfter);
		SecurePlayerPrefs.SetInt (MIN_SECONDS_BETWEEN_VIDEOS, MinSecondsBetweenVideos);
		SecurePlayerPrefs.SetString (LAST_VIDEO_VIEW_TIME, lastVideoViewTime.ToBinary().ToString());
		SecurePlayerPrefs.SetInt (ALLOW_MULTIPLE_VIDEOS_PER_SESSION, (AllowMultipleVideosPerSession) ? 1 : 0);
		SecurePlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Called from AdsBalancerIOS.SetProb with its rewvid node. vungle and tapjoy exist only after
	/// Start has run with ads enabled; before that, these calls throw on null.
	/// </summary>
	public void SetRewardedVideoPrefs (JSONNode node) {
		OfferVideoAfter = node["dist"].AsFloat;
		MinSecondsBetweenVideos = node["sec"].AsInt;
		AllowMultipleVideosPerSession = node["mul"].AsBool;
		
		vungle.SetProperties (node["vg"]);
		tapjoy.SetProperties (node["tj"]);
		
		WritePrefs ();
	}
	
	public bool CanPlayVideoAd () {
		// The conditions are checked in order, so when ads are off the provider is never queried.
		return controller.MustShowAds() && currentRAP.CanPlayVideoAd () && GetSecondsFromLastVideo () > MinSecondsBetweenVideos && (controller.GetDistance () > OfferVideoAfter);
	}
	
	public bool IsVideoAvailable () {
		// Unlike CanPlayVideoAd, this skips the distance and MustShowAds checks.
		return (currentRAP.CanPlayVideoAd() && GetSecondsFromLastVideo () > MinSecondsBetweenVideos);
	}
	
	public void PlayVideoAd () {
		Debug.Log("PLAY VIDEO");
		if (controller.MustShowAds () && currentRAP.CanPlayVideoAd()) {
			isVideoFullyWatched = false;
			currentRAP.PlayVideoAd();
		}
	}
	
	private int GetSecondsFromLastVideo () {
		System.DateTime now = System.DateTime.UtcNow;
		// Rounded to whole seconds: 4.6 seconds gives 5, which still fails the strict greater-than
		// check against a minimum of 5.
		return (int)System.Math.Round((now - lastVideoViewTime).TotalSeconds);
	}
	
	public bool IsVideoPlaying () {
		return controller.MustShowAds() && currentRAP.IsVideoPlaying ();
	}
	
	public bool IsVideoFullyWatched () {
		return isVideoFullyWatched;
	}
}
