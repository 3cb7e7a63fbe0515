namespace GoogleMobileAds.Common
{
    /// <summary>
    /// A listener interface for receieving notifications during the lifecycle of
    /// an AdView.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad is received and loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad is opened.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when the user is about to return to the application after
        /// clicking on an ad.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the user has returned to the application after
        /// clicking on an ad.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when user is about to leave application.
        /// </summary>
        void FireAdLeftApplication();
    }
}
