namespace GoogleMobileAds.Common
{
    using System;

    using GoogleMobileAds.Api;

    /// <summary>
    /// The ad banner client interface, as a wrapper to the ad banner.
    /// </summary>
    internal interface IBannerClient
    {
        #region  Banner callback events

        /// <summary>
        /// Occurs when an ad is received.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Occurs when ad is failed to received.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Occurs when an ad is opening for the larger ad experiences.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Occurs when an ad has finished opening and closed already.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Occurs when an ad leaves the application (e.g., to go to the browser).
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion

        #region Banner APIs

        /// <summary>
        /// Creates the banner.
        /// </summary>
        /// <param name='adUnitId'>
        /// The AdUnit ID.
        /// </param>
        /// <param name='adSize'>
        /// The size of the banner.
        /// </param>
        /// <param name='position'>
        /// The banner position.
        /// </param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads the ad.
        /// </summary>
        /// <param name='request'>
        /// The Ad loading request information.
        /// </param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the banner view.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner view.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();

        #endregion
    }
}
