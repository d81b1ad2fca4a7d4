// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): Advertisement, ShowOptions and
// ShowResult. The platform is supported unless a test sets testIsSupported to false. Initialize
// with a non-empty game ID initializes at once; then the placements "video" and "rewardedVideo"
// (and the default, null) are ready. Show prints what it shows and reports Finished through the
// result callback, or testShowResult when a test has set it.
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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// For tests only: the result that Show reports for an ad it shows. Nothing in src/ or the
        /// player sets it.
        /// </summary>
        public static ShowResult testShowResult = ShowResult.Finished;

        /// <summary>For tests only: false stands for a runtime platform without Unity Ads.</summary>
        public static bool testIsSupported = true;

        // The SDK's state, named _Instance so that the player's fresh launch starts it anew.
        private static AdsState _Instance;

        private class AdsState
        {
            public bool isInitialized;

            public bool isShowing;

            public string gameId;

            public bool testMode;
        }

        private static AdsState State
        {
            get
            {
                if (_Instance == null)
                    _Instance = new AdsState();
                return _Instance;
            }
        }

        public static bool isSupported
        {
            get { return testIsSupported; }
        }

        public static bool isInitialized
        {
            get { return State.isInitialized; }
        }

        public static bool isShowing
        {
            get { return State.isShowing; }
        }

        public static void Initialize(string gameId, bool testMode)
        {
            if (string.IsNullOrEmpty(gameId))
            {
                Debug.LogWarning("-> Unity Ads not initialized: no game ID");
                return;
            }
            State.gameId = gameId;
            State.testMode = testMode;
            State.isInitialized = true;
            Debug.Log("-> Unity Ads initialized: game ID " + gameId + (testMode ? ", test mode" : ""));
        }

        public static bool IsReady(string placementId)
        {
            if (!State.isInitialized)
                return false;
            return placementId == null || placementId == "video" || placementId == "rewardedVideo";
        }

        public static void Show(string placementId, ShowOptions options)
        {
            string placement = placementId ?? "default";
            ShowResult result;
            if (!IsReady(placementId))
            {
                Debug.Log("-> Unity Ads can not show placement " + placement + ": not ready");
                result = ShowResult.Failed;
            }
            else
            {
                State.isShowing = true;
                Debug.Log("-> Unity Ads showing placement " + placement + " (game ID " + State.gameId
                    + (State.testMode ? ", test ad" : "") + ")");
                result = testShowResult;
                Debug.Log("-> Unity Ads placement " + placement + " closed: " + result);
                State.isShowing = false;
            }
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }
}
