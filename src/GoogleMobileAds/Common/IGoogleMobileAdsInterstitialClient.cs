namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Definition of the GoogleMobileAds Interstitial Client interface.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Provides native support to create an interstitial ad.
        /// </summary>
        /// <param name="adUnitId">
        /// An ad unit Id of the target ad unit.
        /// </param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Provides native support to load an ad.
        /// </summary>
        /// <param name="request">
        /// An AdRequest, this specifies ad specific information like place in the
        /// app where the ad is placed.
        /// </param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Provides native support to check if interstitial is loaded.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Provides native support to show the interstitial ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Provides native support to destroy the interstitial ad.
        /// </summary>
        void DestroyInterstitial();
    }
}
