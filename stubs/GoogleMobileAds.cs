// Stand-in for the ad SDK (GoogleMobileAds.Api): nothing is fetched or shown. A load with a unit
// id succeeds on the next frame; showing writes "shown" to Player.log, unloads the ad and raises
// its events.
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
        protected bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected void Load(string unit) => Host.nextFrame.Add(() =>
        {
            unitId = unit;
            loaded = !string.IsNullOrEmpty(unit);
            if (!loaded) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
            else
            {
                Loaded();
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
        });

        protected virtual void Loaded() { }

        public bool IsLoaded() => loaded;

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
        readonly string unit;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { unit = adUnitId; }
        public void LoadAd(AdRequest request) => Load(unit);
        // A banner shows itself once loaded.
        protected override void Loaded() => Show();
        public void Show() => Debug.Log("banner " + unit + " shown");
        public void Hide() => Debug.Log("banner " + unit + " hidden");
        public void Destroy() => loaded = false;
    }

    public class InterstitialAd : Ad
    {
        readonly string unit;
        public InterstitialAd(string adUnitId) { unit = adUnitId; }
        public void LoadAd(AdRequest request) => Load(unit);
        public void Destroy() => loaded = false;

        public void Show()
        {
            if (Shown("interstitial")) Closed();
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        public void Show()
        {
            if (!Shown("rewarded video")) return;
            OnAdRewarded?.Invoke(this, EventArgs.Empty);
            Closed();
        }
    }
}
