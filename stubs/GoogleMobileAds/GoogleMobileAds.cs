// Stand-in for the Google Mobile Ads SDK: every load fills with a blank ad on the main thread, and
// showing one prints an "ad" line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public class AdRequest
    {
        public List<string> TestDevices = new List<string>();

        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        readonly string _unitId;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string unitId, AdSize size, AdPosition position) { _unitId = unitId; }

        public void LoadAd(AdRequest request)
        {
            Engine.OnMainThread(() =>
            {
                Engine.Print("ad banner " + _unitId);
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public void Destroy() { }
    }

    public class FullScreenAd
    {
        readonly string _kind;
        protected string _unitId;
        bool _loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected FullScreenAd(string kind) { _kind = kind; }

        public void LoadAd(AdRequest request)
        {
            Engine.OnMainThread(() =>
            {
                _loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() { return _loaded; }

        public virtual void Show()
        {
            if (!_loaded) return;
            _loaded = false;
            Engine.Print("ad " + _kind + " " + _unitId);
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string unitId) : base("interstitial") { _unitId = unitId; }

        public void Destroy() { }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() : base("video") { }

        public void LoadAd(AdRequest request, string unitId)
        {
            _unitId = unitId;
            LoadAd(request);
        }

        public override void Show()
        {
            bool loaded = IsLoaded();
            base.Show();
            if (loaded && OnAdRewarded != null) OnAdRewarded(this, new Reward());
        }
    }
}
