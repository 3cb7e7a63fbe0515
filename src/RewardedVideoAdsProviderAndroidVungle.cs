/*
 * Provides rewarded video through the Vungle plugin. SDK initialization and event subscription are
 * deferred to the first PrecacheVideo call made while the controller requires ads, after which the
 * plugin's playable event keeps isAdCached current. PlayVideoAd plays only when ads are required
 * and an ad is cached. AdFinishedAction tells the RewardedVideoAdsController whether the view
 * completed or was cancelled. The probability value is stored in SecurePlayerPrefs and replaced
 * through SetProperties.
 */
using UnityEngine;

public class RewardedVideoAdsProviderAndroidVungle : RewardedVideoAdsProvider {
  const string VUNGLE_REWARDED_VIDEO_PROB = "vungleRewardedVideoProb";
  bool isVideoPlaying = false;
  bool isVideoFullyWatched = false;
  bool isAdCached = false;
  Controller controller;
  RewardedVideoAdsController videoAdsController;
  float prob = 1f;
  /// <summary>
  /// True until PrecacheVideo initializes the plugin; Init sets it back to true.
  /// </summary>
  bool isVideoNotInitialized = true;
  
  string appId = "YOUR_VUNGLE_APP_ID";
  string placement = "VIDEOAD68953";

  public RewardedVideoAdsProviderAndroidVungle (Controller controller, RewardedVideoAdsController videoAdsController) {
    this.controller = controller;
    this.videoAdsController = videoAdsController;
    ReadPrefs();
  }

  public void Init () {
    isVideoNotInitialized = true;
  }
  
  void ReadPrefs() {
    // Default 0 when nothing is stored, replacing the field initializer of 1.
    prob = SecurePlayerPrefs.GetFloat(VUNGLE_REWARDED_VIDEO_PROB, 0);
  }
  
  void WritePrefs() {
    SecurePlayerPrefs.SetFloat(VUNGLE_REWARDED_VIDEO_PROB, prob);
  }

  public void SetProperties(SimpleJSON.JSONNode node) {
    prob = node["prob"].AsFloat;
    WritePrefs();
  }

  public bool CanPlayVideoAd() {
    return isAdCached;
  }

  public void PlayVideoAd() {
      Debug.Log("VUNGLE AD CONTROLLER PLAY()");
    if (controller.MustShowAds() && CanPlayVideoAd()) {
      // Cleared so a repeated call cannot play again until the plugin reports a playable ad.
      isAdCached = false;
      isVideoPlaying = true;
      isVideoFullyWatched = false;
      Debug.Log("VUNGLE PLAY()");
      Vungle.playAd (placement);
    }
  }
  
  public bool IsVideoPlaying() {
    return isVideoPlaying;
  }

  public bool IsVideoFullyWatched() {
    return isVideoFullyWatched;
  }

  public void PrecacheVideo() {

    // Runs once per reset of the flag; later calls do nothing, since caching is then driven by
    // plugin events.
    if (controller.MustShowAds() && isVideoNotInitialized){
      isAdCached = false;
      isVideoNotInitialized = false;
      Vungle.init (appId, new string[]{placement});
      Vungle.adPlayableEvent += AdCached;
      Vungle.onAdFinishedEvent += AdFinishedAction;
    }
  }

  private void AdCached(string placement, bool isPlayable){
    Debug.Log("Vungle video ad cached and ready to play");
    // A false isPlayable marks the ad as not cached, so CanPlayVideoAd returns false.
    isAdCached = isPlayable;
  }
  
  private void AdFinishedAction(string placement, AdFinishedEventArgs args){
    isVideoPlaying = false;
    Debug.Log("VUNGLE AD FINISHED!");
    // Only a completed view counts as fully watched; any other finish is reported as cancelled.
    if (args.IsCompletedView){
      Debug.Log("VUNGLE AD PLAYED COMLETE!");
      isVideoFullyWatched = true;
      videoAdsController.VideoFullyWatched ();
    }else{
      Debug.Log("VUNGLE AD PLAY CANCELED!");
      isVideoFullyWatched = false;
      videoAdsController.VideoCanceled ();
    }
  }

  public float GetProb() {
    return prob;
  }
}
