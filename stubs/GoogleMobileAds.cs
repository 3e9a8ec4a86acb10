// Stand-in for the ad SDK (GoogleMobileAds.Api): nothing is fetched or shown. A load succeeds on
// the next frame; showing writes "shown" to Player.log, unloads the ad and raises
// its events. A destroyed ad loads no more.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(), SmartBanner = new AdSize();
    }

    public static class MobileAds
    {
        public static void Initialize(string appId) => Debug.Log("ads initialized " + appId);
    }

    public abstract class Ad
    {
        protected string unitId;
        protected bool loaded, destroyed;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        // No load fails here, so this event is never raised.
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }

        protected void Load() => Host.nextFrame.Add(() =>
        {
            if (destroyed) return;
            loaded = true;
            Loaded();
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        });

        protected virtual void Loaded() { }

        public bool IsLoaded() => loaded;

        public void Destroy()
        {
            loaded = false;
            destroyed = true;
        }

        protected bool Shown(string kind)
        {
            if (!loaded) return false;
            Debug.Log(kind + " " + unitId + " shown");
            loaded = false;
            return true;
        }

        protected void Closed() => OnAdClosed?.Invoke(this, EventArgs.Empty);
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) => Load();
        // A banner shows itself once loaded.
        protected override void Loaded() => Show();
        public void Show() => Debug.Log("banner " + unitId + " shown");
        public void Hide() => Debug.Log("banner " + unitId + " hidden");
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) => Load();

        public void Show()
        {
            if (Shown("interstitial")) Closed();
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId)
        {
            unitId = adUnitId;
            Load();
        }

        public void Show()
        {
            if (!Shown("rewarded video")) return;
            OnAdRewarded?.Invoke(this, EventArgs.Empty);
            Closed();
        }
    }
}
