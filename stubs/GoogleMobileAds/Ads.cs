// Stand-in for the Google Mobile Ads SDK (an ad service): a rewarded ad loads when ads fill (the
// host's `ads on`) and the device is online; showing it earns its reward.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void SetiOSAppPauseOnBackground(bool pause)
        {
        }

        public static void Initialize(string appId)
        {
            Debug.Log("Mobile Ads: initialized " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
    }

    public class InterstitialAd
    {
    }

    public class RewardedAd
    {
        /// <summary>
        /// Whether a request gets an ad.
        /// </summary>
        public static bool fills;
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<Reward> OnUserEarnedReward;

        public RewardedAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = fills && Application.internetReachability != NetworkReachability.NotReachable;
            Debug.Log("Mobile Ads: rewarded ad " + adUnitId + (loaded ? " loaded" : " failed to load"));
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Debug.Log("Mobile Ads: rewarded ad " + adUnitId + " shown");
            if (OnUserEarnedReward != null)
            {
                OnUserEarnedReward(this, new Reward());
            }
        }
    }
}
