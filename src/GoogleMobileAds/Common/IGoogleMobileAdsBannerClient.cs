namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Definition of the GoogleMobileAds Banner Client interface.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Provides native support to create a banner ad.
        /// </summary>
        /// <param name="adUnitId">
        /// An ad unit Id of the target ad unit.
        /// </param>
        /// <param name="adSize">
        /// An AdSize, that contains the size of banner to be created.
        /// </param>
        /// <param name="position">
        /// The AdPosition of the banner.
        /// </param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Provides native support to load an ad.
        /// </summary>
        /// <param name="request">
        /// An AdRequest, this specifies ad specific information like place in the
        /// app where the ad is placed.
        /// </param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Provides native support to show the banner view.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Provides native support to hide the banner view.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Provides native support to destroy the banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
