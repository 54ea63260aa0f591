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

    public class Reward : EventArgs
    {
        public double Amount = 1;
    }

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

    public class InterstitialAd
    {
        readonly string _unitId;
        bool _loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string unitId) { _unitId = unitId; }

        public void LoadAd(AdRequest request)
        {
            Engine.OnMainThread(() =>
            {
                _loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() { return _loaded; }

        public void Show()
        {
            if (!_loaded) return;
            _loaded = false;
            Engine.Print("ad interstitial " + _unitId);
        }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        bool _loaded;
        string _unitId;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string unitId)
        {
            _unitId = unitId;
            Engine.OnMainThread(() =>
            {
                _loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() { return _loaded; }

        public void Show()
        {
            if (!_loaded) return;
            _loaded = false;
            Engine.Print("ad video " + _unitId);
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
        }
    }
}
