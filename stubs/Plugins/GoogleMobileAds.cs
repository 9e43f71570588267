// Stand-in for the Google Mobile Ads plug-in, an ad service that shows nothing (not its code; only what the game needs): LoadAd loads at once, Show prints "[ad] shown <kind> <adUnitId>" and raises the events.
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

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class InterstitialAd
    {
        private readonly string _adUnitId;
        private bool _loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) => _adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            _loaded = true;
        }

        public bool IsLoaded() => _loaded;

        public void Show()
        {
            if (_loaded)
            {
                _loaded = false;
                Engine.Print("[ad] shown interstitial " + _adUnitId);
                // Here the close is reported at once, inside Show. In the real plug-in it comes
                // only when the user dismisses the ad.
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd _instance;
        private string _adUnitId;
        private bool _loaded;

        public static RewardBasedVideoAd Instance => _instance ??= new RewardBasedVideoAd();

        private RewardBasedVideoAd()
        {
        }

        internal static void Restart() => _instance = null;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            _adUnitId = adUnitId;
            _loaded = true;
        }

        public bool IsLoaded() => _loaded;

        public void Show()
        {
            if (_loaded)
            {
                _loaded = false;
                Engine.Print("[ad] shown rewarded " + _adUnitId);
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
