namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;

    /// <summary>
    /// Platform-side native express view. Like the banner client, it reports load results only
    /// through its events.
    /// </summary>
    public interface INativeExpressAdClient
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
        /// Places the view at a preset anchor.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Places the view at x, y instead of a preset anchor.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        /// Loads a new ad.
        void LoadAd(AdRequest request);

        /// Shows the native express ad view if hidden.
        void ShowNativeExpressAdView();

        /// Hides the native express ad view if visible.
        void HideNativeExpressAdView();

        /// Removes the native express ad view and cleans up resources.
        void DestroyNativeExpressAdView();
    }
}
