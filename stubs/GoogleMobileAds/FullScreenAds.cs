// Plain stand-in for the Google Mobile Ads full-screen ads: loads succeed at once; a show of a
// loaded ad prints, uses it up and raises the close or reward callback.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
#pragma warning disable 0067 // Loads never fail here.
        public event EventHandler<EventArgs> OnAdFailedToLoad;
#pragma warning restore 0067
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            MobileAds.Log("interstitial " + adUnitId + " loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            MobileAds.Log("would show interstitial " + adUnitId);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>What a rewarded video grants; none is configured here.</summary>
    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        private string adUnitId;
        private bool loaded;

        private RewardBasedVideoAd()
        {
        }

        /// <summary>The one shared rewarded video.</summary>
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = true;
            MobileAds.Log("rewarded video " + adUnitId + " loaded");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>Plays a loaded video to the end, then closes it.</summary>
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            MobileAds.Log("would show rewarded video " + adUnitId);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
