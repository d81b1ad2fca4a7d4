using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

namespace UnityMyUnityAds
{
    public class UnityAdsManager : MonoBehaviour
    {
        public static UnityAdsManager _Instance = null;
        public enum ZoneId
        {
            video,
            rewardedVideo,
            NULL
        }

        private string _gameId;
        private System.Action _handleFinished;
        private System.Action _handleSkipped;
        private System.Action _handleFailed;
        private bool _isTryingShow = false;
        private const float _tryShowTimeout = 30f;

        public bool enableTestMode = true;

        private void Awake()
        {
            // Make sure UnityAdsManager is a singleton.
            if (_Instance == null)
            {
                _Instance = this;
                DontDestroyOnLoad(this);
            }
            else if (_Instance.Equals(this) == false)
            {
                Destroy(this.gameObject);
            }
        }

        /// <summary>
        /// Init the specified gameIdIos and gameIdAndroid. APP开始或者需要使用广告的时候 需调用此方法.
        /// </summary>
        /// <param name="gameIdIos">Game identifier ios.</param>
        /// <param name="gameIdAndroid">Game identifier android.</param>
        public static void Init(string gameIdIos, string gameIdAndroid)
        {
            #if UNITY_IOS
            _Instance._gameId = gameIdIos;
            #elif UNITY_ANDROID
            _Instance._gameId = gameIdAndroid;
            #else
            _Instance._gameId = null;
            #endif

            Debug.Log ("-> Running precheck for Unity Ads initialization...");

            if (Advertisement.isSupported == false) {
                Debug.LogWarning ("-> Unity Ads is not supported on the current runtime platform.");
            } else if (Advertisement.isInitialized) {
                Debug.LogWarning ("-> Unity Ads is already initialized.");
            } else if (string.IsNullOrEmpty (_Instance._gameId)) {
                Debug.LogWarning ("-> The game ID value is not set. A valid game ID is required to initialize Unity Ads.");
            } else {
                Debug.Log ("-> Precheck done. Initializing Unity Ads for game ID " + _Instance._gameId + " with test mode " + (_Instance.enableTestMode ? "enabled" : "disabled") + "...");

                // Call Unity Ads initializer.
                Advertisement.Initialize (_Instance._gameId, _Instance.enableTestMode);
                _Instance.StartCoroutine(_Instance.LogWhenUnityAdsIsInitialized());
            }
        }


        private IEnumerator LogWhenUnityAdsIsInitialized()
        {
            float initStartTime = Time.time;
            do
            {
                yield return new WaitForSeconds(.1f);
            }
            while (!Advertisement.isInitialized);

            Debug.Log ("-> Unity Ads was initialized in " + (Time.time - initStartTime).ToString("F1") + " seconds.");
            yield break;
        }

        /// <summary>
        /// 广告是否正在播放 Gets a value indicating whether this <see cref="UnityEngine.Advertisements.Advertisement"/> is showing.
        /// </summary>
        /// <value><c>true</c> if is showing; otherwise, <c>false</c>.</value>
        public static bool isShowing
        {
            get
            {
                return Advertisement.isShowing;
            }
        }

        /// <summary>
        /// Unity ads 当前平台是否可用Gets a value indicating whether this <see cref="UnityEngine.Advertisements.Advertisement"/> is supported.
        /// </summary>
        /// <value><c>true</c> if is supported; otherwise, <c>false</c>.</value>
        public static bool isSupported
        {
            get
            {
                return Advertisement.isSupported;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="UnityEngine.Advertisements.Advertisement"/> is initialized.
        /// </summary>
        /// <value><c>true</c> if is initialized; otherwise, <c>false</c>.</value>
        public static bool isInitialized
        {
            get
            {
                return Advertisement.isInitialized;
            }
        }

        /// <summary>
        /// Ises the ready. 广告的某个位置是否准备就绪 位置为：general，video or rewardedVideo Determines whether the specified zoneID is ready.
        /// </summary>
        /// <param name="zoneID">Zone I.</param>
        public static bool IsReady (string zoneID)
        {
            if(string.IsNullOrEmpty(zoneID)){
                zoneID = null;
            }
            return Advertisement.IsReady(zoneID);
        }

        /// <summary>
        /// Shows the ad. 显示广告
        /// </summary>
        /// <param name="zoneId">Zone identifier.</param>
        /// <param name="handleFinished">Handle finished.</param>
        /// <param name="handleSkipped">Handle skipped.</param>
        /// <param name="handleFailed">Handle failed.</param>
        public static void ShowAd(ZoneId zoneId, System.Action handleFinished = null, System.Action handleSkipped = null, System.Action handleFailed = null)
        {                        
            if (zoneId == ZoneId.NULL) {
                Debug.Log ("-> Zone Id is null.");
                return;
            }

            // One ad at a time: a call while one is on its way fails, and the first caller keeps
            // its handlers.
            if (_Instance._isTryingShow) {
                Debug.LogWarning ("-> Unity Ad is busying !");
                if (handleFailed != null) {
                    handleFailed ();
                }
                return;
            }

            _Instance._isTryingShow = true;
            _Instance._handleFinished = handleFinished;
            _Instance._handleSkipped = handleSkipped;
            _Instance._handleFailed = handleFailed;

            _Instance.StartCoroutine(_Instance.TryShowAd(zoneId));

        }


        private IEnumerator TryShowAd (ZoneId zoneId)
        {
            Debug.Log ("-> Try Show Unity Ad !");
            // Unsupported, not initialized or never ready in time: the result is Failed.
            float tryStartTime = Time.time;
            while (!Advertisement.IsReady (zoneId.ToString ())) {
                if (Time.time - tryStartTime >= _tryShowTimeout) {
                    HandleShowResult (ShowResult.Failed);
                    yield break;
                }
                yield return new WaitForSeconds (.1f);
            }

            Debug.Log ("-> Showing unity Ad now...");

            // Create and configure an options object.
            var options = new ShowOptions();
            options.resultCallback = HandleShowResult;

            // Show the ad for the given zone.
            Advertisement.Show(zoneId.ToString (), options);
        }


        private void HandleShowResult(ShowResult result)
        {
            _isTryingShow = false;
            switch (result) {
            case ShowResult.Finished:
                {
                    Debug.Log ("-> The Ad was successfully shown.");
                    if (_handleFinished != null) {
                        _handleFinished ();
                    }

                    break;
                }
            case ShowResult.Skipped:
                {
                    Debug.LogWarning ("-> The Ad was skipped before reaching the end.");
                    if (_handleSkipped != null) {
                        _handleSkipped ();
                    }

                    break;
                }
            case ShowResult.Failed:
                {
                    Debug.LogError ("-> The Ad failed to be shown.");
                    if (_handleFailed != null) {
                        _handleFailed ();
                    }

                    break;
                }
            default:
                {
                    Debug.LogError ("-> Error Unity Ad result.");
                    break;
                }
            }
        }

    }
}
