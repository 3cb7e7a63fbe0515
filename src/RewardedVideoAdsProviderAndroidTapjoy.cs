/*
 * Wraps one Tapjoy placement as a rewarded video provider. Init creates the placement and
 * subscribes handlers to static placement, video and connection events, and PrecacheVideo then
 * requests content once connected. The request handlers set isCaching and isAdCached, which keep
 * to one outstanding request and gate CanPlayVideoAd. PlayVideoAd and the video callbacks set the
 * playback flags, and the callbacks report completion or cancellation to the
 * RewardedVideoAdsController. A probability read from and written to SecurePlayerPrefs is returned
 * by GetProb and replaced through SetProperties. Init must run before PrecacheVideo or
 * PlayVideoAd, since both use the placement it creates.
 */
using UnityEngine;
using TapjoyUnity;

public class RewardedVideoAdsProviderAndroidTapjoy : RewardedVideoAdsProvider {
  const string TAPJOY_REWARDED_VIDEO_PROB = "tapjoyRewardedVideoProb";
  TJPlacement continueGamePlacement;
  Controller controller;
  RewardedVideoAdsController videoAdsController;
  float prob = 1f;
  bool isAdCached = false;
  bool isCaching = false;
  bool isConnected = false;
  bool isVideoFullyWatched = false;
  bool isVideoPlaying = false;
  
  public RewardedVideoAdsProviderAndroidTapjoy (Controller controller, RewardedVideoAdsController videoAdsController) {
      this.controller = controller;
      this.videoAdsController = videoAdsController;
      ReadPrefs();
  }
  
  void ReadPrefs() {
      // With no stored value the default 0 is used, so the field initializer of 1 is replaced as
      // soon as the object is constructed.
      prob = SecurePlayerPrefs.GetFloat(TAPJOY_REWARDED_VIDEO_PROB, 0);
      Debug.Log("TAPJOY REWARDED VIDEO PROBABILITY: " + prob);
  }
  
  void WritePrefs() {
      SecurePlayerPrefs.SetFloat(TAPJOY_REWARDED_VIDEO_PROB, prob);
  }
  
  public void SetProperties(SimpleJSON.JSONNode node) {
      prob = node["prob"].AsFloat;
      Debug.Log("NEW TAPJOY REWARDED VIDEO PROBABILITY: " + prob);
      // Persisted at once, so a provider constructed later starts from this value through
      // ReadPrefs.
      WritePrefs();
  }
  
  public void Init() {
    continueGamePlacement = TJPlacement.CreatePlacement("ContinueGame");
    TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
    TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
    TJPlacement.OnContentReady += HandlePlacementContentReady;
	  TJPlacement.OnContentShow += HandlePlacementContentShow;
    TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
    Tapjoy.OnVideoStart += HandleVideoStart;
    Tapjoy.OnVideoError += HandleVideoError;
    Tapjoy.OnVideoComplete += HandleVideoComplete;
    Tapjoy.OnConnectFailure += ConnectFailed;
    Tapjoy.OnConnectSuccess += ConnectSuccess;
    // Reads the current state in case the connection was made before these handlers were attached;
    // otherwise ConnectSuccess sets the flag later.
    isConnected = Tapjoy.IsConnected;
  }
  
  public void ConnectSuccess () {
    Debug.Log("TAPJOY CONNECT SUCCESS SUCCESS SUCCESS SUCCESS SUCCESS");
    isConnected = true;
  }

  public void ConnectFailed () {
    Debug.Log ("TAPJOY CONNECT FAILED!!!");
    isCaching = false;
  }
  
  public void HandleVideoStart() {
    Debug.Log("C#: HandleVideoStarted");
    // Cleared at start so a completion flag from an earlier video does not carry over to this one.
    isVideoFullyWatched = false;
    isVideoPlaying = true;
  }
  
  public void HandleVideoError(string status) {
    Debug.Log("C#: HandleVideoError, status: " + status);
    isVideoFullyWatched = false;
    isVideoPlaying = false;
    // An error is reported to the controller as a cancellation, the same path as an unfinished
    // view.
    videoAdsController.VideoCanceled();
  }
  
  public void HandleVideoComplete() {
    Debug.Log("C#: HandleVideoComplete");
    isVideoFullyWatched = true;
    isVideoPlaying = false;
    videoAdsController.VideoFullyWatched();
  }
  
  public void HandlePlacementRequestSuccess(TJPlacement placement) {
    Debug.Log("TAPJOY request success: " + placement.GetName());
  }
  
  public void HandlePlacementRequestFailure(TJPlacement placement, string error) {
    // Both flags are cleared so the next PrecacheVideo call passes its guard and issues a new
    // request.
    isAdCached = false;
    isCaching = false;
    Debug.Log("TAPJOY request failure: " + placement + " error: " + error);
  }
  
  public void HandlePlacementContentReady(TJPlacement placement) {
    isCaching = false;
    // From here CanPlayVideoAd returns true until PlayVideoAd consumes the content.
    isAdCached = true;
    Debug.Log("TAPJOY content ready: " + placement);
  }

  public void HandlePlacementContentShow(TJPlacement placement) {
      Debug.Log("TAPJOY content show: " + placement);
  }

  public void HandlePlacementContentDismiss(TJPlacement placement) {
      Debug.Log("TAPJOY content dismiss: " + placement);
      // Clears the playing flag on dismissal even when neither a complete nor an error event
      // arrived.
      isVideoPlaying = false;
  }

  public bool CanPlayVideoAd() {
    return isAdCached;
  }

  public void PlayVideoAd() {
    // Nothing happens unless the controller requires ads, and the cached flag is not checked here.
    if (controller.MustShowAds()) {
      // Cleared before showing, so the shown content no longer counts as cached and PrecacheVideo
      // may request the next one.
      isAdCached = false;
      isVideoPlaying = true;
      continueGamePlacement.ShowContent();
    }
  }
  
  public bool IsVideoPlaying() {
    return isVideoPlaying;
  }

  public bool IsVideoFullyWatched() {
    return isVideoFullyWatched;
  }

  public void PrecacheVideo() {
    // Requests only when connected, idle and empty: a second call while a request is pending, or
    // after content is ready, does nothing.
    if (isConnected && !isCaching && !isAdCached) {
        Debug.Log("TAPJOY REQUEST CONTENT, is ready: " + continueGamePlacement.IsContentReady());
        isCaching = true;
        continueGamePlacement.RequestContent();
    }
  }

  public float GetProb() {
    return prob;
  }

}
