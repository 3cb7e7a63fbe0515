/*
 * Implements AdsProvider on Android through StartAppWrapper, with banners at the top and the entry
 * ad mapped onto the interstitial. AndroidAdLoaderImpl records from load callbacks whether an ad
 * is loaded. AndroidAdDisplayedImpl records from display callbacks whether one is on screen.
 * Showing an interstitial consumes the loaded ad and requests the next one at once. The cancel,
 * alternative-ad and close methods do nothing.
 */
using UnityEngine;
using StartApp;

public class StartAppAndroid : AdsProvider {

  private AndroidAdLoaderImpl adLoader = new AndroidAdLoaderImpl ();
  private AndroidAdDisplayedImpl adDisplayed = new AndroidAdDisplayedImpl ();

  void AdsProvider.ShowBanner() {
    StartAppWrapper.addBanner(StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.TOP);
  }

  void AdsProvider.HideBanner() {
    StartAppWrapper.removeBanner(StartAppWrapper.BannerPosition.TOP);
  }

  void AdsProvider.LoadEntryAd() {
    ((AdsProvider)this).LoadInterstitialAd ();
  }

  void AdsProvider.CancelEntryAd() {
  }

  void AdsProvider.ShowEntryAd() {
    ((AdsProvider)this).ShowInterstitialAd ();
  }
  
  void AdsProvider.LoadInterstitialAd() {
    // Skips loading while an ad is already held; the flag is not set until onReceiveAd, so a load
    // in progress does not block another.
    if (!adLoader.IsAdLoaded) {
      StartAppWrapper.loadAd (adLoader);
    }
  }

  void AdsProvider.ShowInterstitialAd() {
    if (adLoader.IsAdLoaded) {
      // Cleared before the reload below, so the load guard passes and the next ad is requested
      // right after this one is shown.
      adLoader.IsAdLoaded = false;
      StartAppWrapper.showAd (adDisplayed);
      ((AdsProvider)this).LoadInterstitialAd ();
    }
  }

  public void ShowAlternativeInterstitialAd() {
  }

  bool AdsProvider.IsEntryAdLoaded() {
    return ((AdsProvider)this).IsInterstitialAdLoaded ();
  }
  
  bool AdsProvider.IsInterstitialAdLoaded() {
    return adLoader.IsAdLoaded;
  }
  
  bool AdsProvider.IsAdVisible() {
    // Set by the display listener callbacks.
    return adDisplayed.IsAdVisible;
  }

  void AdsProvider.CloseVisibleAds() {
  }
}

//Returns when an ad is loaded or when ad failed to load
//Call StartAppWrapper.loadAd before calling StartAppWrapper.showAd
class AndroidAdLoaderImpl : StartAppWrapper.AdEventListener {
  public AndroidAdLoaderImpl ()
  {
    IsAdLoaded = false;
  }

  public bool IsAdLoaded {
    get;
    set;
  }
  public void onReceiveAd() 
  {
    IsAdLoaded = true;
  }

  public void onFailedToReceiveAd() 
  {
    IsAdLoaded = false;
  }
}

//Returns when an Ad is hidden/displayed in the foreground
class AndroidAdDisplayedImpl : StartAppWrapper.AdDisplayListener {
  public AndroidAdDisplayedImpl ()
  {
    IsAdVisible = false;
  }
  
  public bool IsAdVisible {
    get;
    set;
  }

  public void adHidden() 
  {
    IsAdVisible = false;
  }

  public void adDisplayed() 
  {
    IsAdVisible = true; 
  }

  public void adClicked()
  {
    // A click counts as the ad leaving the foreground.
    IsAdVisible = false;
  }
}
