// Stand-in for the ad service: one plain client behind IBannerClient and IInterstitialClient. No
// network: loading raises OnAdLoaded, showing and hiding print and keep the visible state, and
// showing an interstitial prints it and uses up the loaded ad.
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds
{
    public class AdClient : IBannerClient, IInterstitialClient
    {
        public bool visible;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void CreateBannerView(string adUnitId, AdSize adSize, int x, int y) { }

        public void CreateInterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void ShowBannerView() { Show(true); }

        public void HideBannerView() { Show(false); }

        public void DestroyBannerView() { Show(false); }

        public bool IsLoaded() { return loaded; }

        public void ShowInterstitial()
        {
            if (loaded)
            {
                loaded = false;
                Console.WriteLine("ad: interstitial shown");
            }
        }

        public void DestroyInterstitial() { loaded = false; }

        private void Show(bool value)
        {
            if (visible != value)
            {
                visible = value;
                Console.WriteLine("ad: banner " + (value ? "shown" : "hidden"));
            }
        }
    }
}
