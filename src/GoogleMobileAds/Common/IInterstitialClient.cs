namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;

    /// <summary>
    /// Platform-side interstitial. The call order is create, then load, then show. Load results
    /// come only through the events, so IsLoaded tells whether showing can proceed.
    /// </summary>
    public interface IInterstitialClient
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

        /// Creates Interstitial Ad with provided ad unit id.
        void CreateInterstitialAd(string adUnitId);

        /// Loads a new interstitial ad.
        void LoadAd(AdRequest request);

        /// Returns whether an interstitial ad has been loaded
        bool IsLoaded();

        /// Presents an interstitial ad on top of a UIViewController.
        void ShowInterstitial();

        /// Removes the Interstitial Ad and cleans up resources.
        void DestroyInterstitial();
    }
}
