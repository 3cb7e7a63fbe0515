/*
 * Implements AdsProvider for iOS, where only the loaded checks do work. Both
 * IsInterstitialAdLoaded and IsEntryAdLoaded ask StartAppWrapperiOS.isAdReady. The other methods
 * are empty.
 */
using UnityEngine;

public class StartAppIOS : AdsProvider {

  bool isBannerNotLoaded = true;
  
  void AdsProvider.ShowBanner () {
  }

  void AdsProvider.HideBanner() {
  }

  void AdsProvider.LoadEntryAd() {
  }
  
  void AdsProvider.CancelEntryAd() {
  }
  
  void AdsProvider.ShowEntryAd() {
    ((AdsProvider)this).ShowInterstitialAd ();
    ((AdsProvider)this).LoadInterstitialAd ();
  }

  void AdsProvider.LoadInterstitialAd() {
  }

  void AdsProvider.ShowInterstitialAd() {
  }
  
  public void ShowAlternativeInterstitialAd() {
  }
  
  bool AdsProvider.IsEntryAdLoaded() {
    return ((AdsProvider)this).IsInterstitialAdLoaded ();
  }
  
  bool AdsProvider.IsInterstitialAdLoaded() {
    return StartAppWrapperiOS.isAdReady ();
  }
  
  bool AdsProvider.IsAdVisible() {
    // Returns false whatever the ad state is.
    return false;
  }

  void AdsProvider.CloseVisibleAds() {
  }
}
