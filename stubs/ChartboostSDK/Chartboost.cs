// Plain stand-in for the Chartboost SDK: no ads are served here; caching succeeds at once, with
// auto-cache on a show loads an ad where none is cached, and a show prints what it would do and
// raises the SDK's callbacks.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public static class Chartboost
    {
        private static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
        private static readonly HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();
        private static bool autoCache;

        /// <summary>Test hook (Tests assembly only): while set, no ad is cached to show.</summary>
        internal static bool noFill;

        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
#pragma warning disable 0067 // Videos always play to the end here, so none is dismissed early.
        public static event Action<CBLocation> didDismissRewardedVideo;
#pragma warning restore 0067
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;

        /// <summary>Starts a session with nothing cached.</summary>
        public static void CreateWithAppId(string appId, string appSignature)
        {
            interstitials.Clear();
            rewardedVideos.Clear();
            Log("started with app id " + appId);
        }

        /// <summary>With auto-cache on, a show loads an ad where none is cached, and caches the next one right away.</summary>
        public static void setAutoCacheAds(bool autoCacheAds)
        {
            autoCache = autoCacheAds;
        }

        public static void cacheInterstitial(CBLocation location)
        {
            Cache(interstitials, "interstitial", location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return !noFill && interstitials.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (UseUp(interstitials, "interstitial", location))
                didCloseInterstitial?.Invoke(location);
            else
                didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            Cache(rewardedVideos, "rewarded video", location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return !noFill && rewardedVideos.Contains(location);
        }

        /// <summary>Plays a cached video to the end; no reward is configured here, so the amount is 0.</summary>
        public static void showRewardedVideo(CBLocation location)
        {
            if (UseUp(rewardedVideos, "rewarded video", location))
            {
                didCompleteRewardedVideo?.Invoke(location, 0);
                didCloseRewardedVideo?.Invoke(location);
            }
            else
                didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
        }

        private static void Cache(HashSet<CBLocation> cache, string kind, CBLocation location)
        {
            if (cache.Add(location))
                Log(kind + " cached for " + location);
        }

        /// <summary>Shows and uses up a cached ad, loading one first with auto-cache on; false if none was had.</summary>
        private static bool UseUp(HashSet<CBLocation> cache, string kind, CBLocation location)
        {
            if (autoCache && !noFill)
                Cache(cache, kind, location);
            if (noFill || !cache.Remove(location))
            {
                Log("no " + kind + " cached for " + location + ", nothing shown");
                return false;
            }
            Log("would show " + kind + " at " + location);
            if (autoCache)
                Cache(cache, kind, location);
            return true;
        }

        private static void Log(string message)
        {
            UnityEngine.Debug.Log("Chartboost: " + message);
        }
    }
}
