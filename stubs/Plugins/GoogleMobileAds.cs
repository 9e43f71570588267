// Stand-in for the Google Mobile Ads plug-in, an ad service that shows nothing (not its code; only what the game needs): LoadAd loads at once, Show prints "[ad] shown <kind> <adUnitId>" and raises the events.
using System;
using GoogleMobileAds.Api.Mediation;
using UnityEngine;

#pragma warning disable CS0067 // events the stand-in never raises (load failure, leaving the app)

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddMediationExtras(MediationExtras extras) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class InterstitialAd
    {
        private readonly string _adUnitId;
        private bool _loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) => _adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            _loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => _loaded;

        public void Show()
        {
            if (_loaded)
            {
                _loaded = false;
                Engine.Print("[ad] shown interstitial " + _adUnitId);
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Destroy() => _loaded = false;
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd _instance;
        private string _adUnitId;
        private bool _loaded;

        public static RewardBasedVideoAd Instance => _instance ??= new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private RewardBasedVideoAd()
        {
        }

        internal static void Restart() => _instance = null;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            _adUnitId = adUnitId;
            _loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => _loaded;

        public void Show()
        {
            if (_loaded)
            {
                _loaded = false;
                Engine.Print("[ad] shown rewarded " + _adUnitId);
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras
    {
    }
}
