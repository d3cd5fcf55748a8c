// Stand-in for the Google Mobile Ads (AdMob) plug-in, not its code: only what AdsManager calls, and
// no network. An interstitial with an ad unit id loads at once; one without fails to load.
using System;
using GoogleMobileAds.Common;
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

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            string error = RequestCheck.Error(adUnitId);
            loaded = error == null;
            if (!loaded)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error });
            }
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            Debug.Log("AdMob interstitial shown: " + adUnitId);
            loaded = false;
        }
    }
}

namespace GoogleMobileAds.Common
{
    /// <summary>What the plug-in checks before it asks for an ad.</summary>
    public static class RequestCheck
    {
        public static string Error(string adUnitId) => string.IsNullOrEmpty(adUnitId) ? "No ad unit id was given" : null;
    }
}
