// Plain stand-in for Unity Ads: no ads are served here; calls print what they would do.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static string gameId;

        public static bool isSupported => true;

        public static bool isInitialized { get; private set; }

        /// <summary>Test hooks (Tests assembly only): no ad is ready while noFill; the next placement show answers answer.</summary>
        internal static bool noFill;
        internal static ShowResult? answer;

        public static void Initialize(string gameId)
        {
            Initialize(gameId, false);
        }

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            isInitialized = true;
            Debug.Log("Unity Ads: initialized with game id " + gameId + (testMode ? " in test mode" : ""));
        }

        /// <summary>True once initialized (and no noFill): every placement has an ad ready then.</summary>
        public static bool IsReady()
        {
            return isInitialized && !noFill;
        }

        public static bool IsReady(string placementId)
        {
            return IsReady();
        }

        public static void Show()
        {
            if (isInitialized)
                Debug.Log("Unity Ads: would show the default ad (game id " + gameId + ")");
            else
                Debug.Log("Unity Ads: not initialized, no ad shown");
        }

        /// <summary>Reports Finished once initialized, Failed before.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = answer ?? (isInitialized ? ShowResult.Finished : ShowResult.Failed);
            answer = null;
            Debug.Log("Unity Ads: would show placement " + placementId + ": " + result);
            options?.resultCallback?.Invoke(result);
        }
    }
}
