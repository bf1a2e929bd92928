namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;

    /// <summary>
    /// Platform-side banner view. Success or failure of LoadAd is reported through the events
    /// below, not returned.
    /// </summary>
    public interface IBannerClient
    {
        /// AdLoaded event fires when an ad has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        /// AdFailedToLoad event fires when an ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// AdOpening event fires when an ad has opened.
        event EventHandler<EventArgs> OnAdOpening;

        /// AdClosed event fires when an ad has closed.
        event EventHandler<EventArgs> OnAdClosed;

        /// Called when the user is about to leave the app, e.g. by clicking on an ad.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Places the banner at a preset anchor.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Places the banner at x, y instead of a preset anchor.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        /// Loads a new ad.
        void LoadAd(AdRequest request);

        /// Shows the banner if hidden.
        void ShowBannerView();

        /// Hides the banner if visible.
        void HideBannerView();

        /// Removes the banner and cleans up resources.
        void DestroyBannerView();
    }
}
