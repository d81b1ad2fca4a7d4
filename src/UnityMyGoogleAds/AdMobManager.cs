/*
 * Keeps one persistent ad controller that owns at most one banner per banner type, one
 * interstitial and one rewarded-video wrapper. Every request and show call first passes a
 * disabled-ads check. The wrappers call back into it through the static instance to get fresh ad
 * requests, the retry limit and the rewarded event handlers, so Awake must finish before any
 * wrapper is built. A show call starts a coroutine in a wrapper that waits until the ad loads or
 * is stopped, and a busy flag turns away a second show while one is pending. A scene unload,
 * quitting the app or disabling ads tears the wrappers down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.AppLovin;

namespace UnityMyGoogleAds
{
    public class AdMobManager : MonoBehaviour
    {
        /// <summary>
        /// Cast to int and used as the key of the banner dictionary; NONE is not matched by any
        /// case in MyCustomBannerView.SetBannerType.
        /// </summary>
        public enum BannerType : int
        {
            FOOTER_BANNER,
            TOP_BANNER,
            FOOTER_RECTANGLE,
            POP_RECTANGLE,
            NONE
        }

        MyCustomInterstitialAd _myInterstitialAd;

        MyCustomRewardedVideo _myRewardedVideo;

        /// <summary>
        /// Selects test unit IDs when a wrapper is built and adds test devices to each new ad
        /// request.
        /// </summary>
        public bool _isTestMode = false;

        /// <summary>
        /// Set only by DisableAds and never cleared in this class, so disabling lasts for the
        /// manager's lifetime.
        /// </summary>
        bool _isDisabledAds = false;

        public bool _canShowInterstitialAd = false;

        /// <summary>
        /// Keyed by (int)BannerType, so each type has at most one live banner.
        /// </summary>
        Dictionary<int, MyCustomBannerView> _regBanners = new Dictionary<int, MyCustomBannerView>();

        [HideInInspector]
        public static AdMobManager _Instance = null;

        /// <summary>
        /// Number of reloads a wrapper tries after failed loads before it gives up and calls its
        /// fail callback; 25 means up to 26 load attempts in all.
        /// </summary>
        public int _failLoadRetryMaxCount = 25;

        /// <summary>
        /// When true, every ad is released and a garbage collection is forced each time a scene
        /// unloads.
        /// </summary>
        public bool _isAutoReleaseOnSceneLoaded = true;

        void Awake()
        {
            // A second manager logs and returns, so _Instance stays on the first and the second
            // keeps its fields unset.
            if (_Instance != null)
            {
                Debug.LogError("-> Duplicate AdMobManager !");
                return;
            }
            Debug.Log("-> Unity My AD Init !");

            MobileAds.Initialize("ADMOB_APP_ID");

            _Instance = this;

            // Survives scene loads, so the sceneUnloaded subscription and the ads it holds carry
            // over between scenes.
            DontDestroyOnLoad(this);

            // The rewarded wrapper attaches this instance's handlers in its constructor, so
            // _Instance must already be set here.
            _myRewardedVideo = new MyCustomRewardedVideo(_isTestMode);

            SceneManager.sceneUnloaded += OnSceneUnLoaded;

            Debug.Log("-> Unity My AD Ready !");
        }

        public bool IsBannerViewLoaded(BannerType type)
        {
            // A type that is not registered logs an error and reports false instead of throwing.
            if (_regBanners.ContainsKey((int)type))
                return _regBanners[(int)type].IsLoaded;
            Debug.LogError("-> Can not return bool of IsBannerViewLoaded, this type banner view is null !!");
            return false;
        }

        public bool IsInterstitialAdLoaded()
        {
            if (_myInterstitialAd != null)
                return _myInterstitialAd.IsLoaded;
            Debug.LogError("-> Can not return bool of IsInterstitialAdLoaded, Interstitial Ad is null !!");
            return false;
        }

        public bool IsRewardedVideoLoaded()
        {
            return _myRewardedVideo.IsLoaded;
        }

        public void ReleaseBannerView(BannerType type)
        {
            // The dictionary indexer throws KeyNotFoundException for a type that was never
            // requested or is already released.
            _regBanners[(int)type].ReleaseView();
            _regBanners.Remove((int)type);
        }

        public void ReleaseInterstitialAd()
        {
            ReleaseInterstitialAd(null, null);
        }

        public void ReleaseAllResources()
        {
            // Banners and the interstitial are destroyed, while the rewarded wrapper is only
            // flagged stopped so that a pending show coroutine ends.
            ReleaseBannerViews();
            ReleaseInterstitialAd(null, null);
            StopRewardedVideo();
        }

        private void OnSceneUnLoaded(Scene scene)
        {
            if (_isAutoReleaseOnSceneLoaded)
            {
                ReleaseAllResources();
                // Runs after the release so the dropped wrappers can be collected.
                GC.Collect();
            }
        }

        private void OnApplicationQuit()
        {
            ReleaseAllResources();
        }

        // Call AdMob BannerView

        public void RequestBanner(BannerType type, Vector2 centerOffsetXY, Action failLoadCallback)
        {
            if (CheckIsDisabledAds())
                return;

            // A repeat request for a registered type reloads the existing banner and ignores the
            // new offset and fail callback.
            if (_regBanners.ContainsKey((int)type))
            {
                Debug.LogWarning("-> Duplicate Banner View Request!");
                _regBanners[(int)type].RequestBannerView();
            }
            else
            {
                // The constructor creates the view and starts loading it hidden.
                var newBanner = new MyCustomBannerView(type, centerOffsetXY, _isTestMode, failLoadCallback);
                _regBanners.Add((int)type, newBanner);
            }
        }

        public void ShowHideBannerView(BannerType type, bool isShow)
        {
            if (CheckIsDisabledAds())
                return;

            if (_regBanners.ContainsKey((int)type))
            {
                MyCustomBannerView _myBanner = _regBanners[(int)type];
                // Allows one show or hide coroutine per banner at a time; the busy flag clears
                // when that coroutine finishes.
                if (!_myBanner.IsViewBusying)
                {
                    StartCoroutine(_myBanner.TryShowHideBannerView(isShow));
                }
                else
                {
                    Debug.LogWarning("-> Banner View is busying !");
                }
            }
            else
            {
                Debug.LogError(string.Format("-> {0} object is null !", type.ToString()));
            }
        }

        void ReleaseBannerViews()
        {
            if (_regBanners.Count <= 0)
                return;

            foreach (var banner in _regBanners)
            {
                banner.Value.ReleaseView();
            }
            // Cleared after the loop because a dictionary cannot be changed while it is being
            // enumerated.
            _regBanners.Clear();
            Debug.Log("-> Release Banner Views !");
        }

        public void RequestInterstitialAd(Action failLoadCallback)
        {
            if (CheckIsDisabledAds())
                return;

            // A second request reloads the same interstitial and keeps the fail callback from the
            // first request.
            if (_myInterstitialAd != null)
            {
                Debug.LogWarning("-> Duplicate Interstitial Ad Request!");
                _myInterstitialAd.RequestInterstitialAd();
            }
            else
            {
                // The close callback replaces a closed interstitial with a new one that starts
                // loading at once, so the next show usually finds an ad ready.
                _myInterstitialAd = new MyCustomInterstitialAd(_isTestMode, failLoadCallback, () =>
                {
                    OnCloseInterstitialAd(failLoadCallback);
                });
            }
        }

        /// <summary>
        /// The wrapper calls this after releasing itself through ReleaseInterstitialAd; the new
        /// instance keeps the same fail callback and the same close callback, so every close
        /// preloads the next ad.
        /// </summary>
        public void OnCloseInterstitialAd(Action failLoadCallback)
        {
            _myInterstitialAd = new MyCustomInterstitialAd(_isTestMode, failLoadCallback, () =>
            {
                OnCloseInterstitialAd(failLoadCallback);
            });
        }

        public void ShowInterstitialAd()
        {
            if (CheckIsDisabledAds())
                return;

            if (_myInterstitialAd != null)
            {
                if (!_myInterstitialAd.IsViewBusying)
                {
                    StartCoroutine(_myInterstitialAd.TryShowInterstitialAd());
                }
                else
                {
                    Debug.LogWarning("-> Interstitial Ad is busying !");
                }
            }
            else
            {
                Debug.LogError("-> Interstitial Ad object is null");
            }
        }

        public void ReleaseInterstitialAd(object sender, EventArgs e)
        {
            // Once the field is null, further calls do nothing.
            if (_myInterstitialAd != null)
            {
                _myInterstitialAd.ReleaseInterstitialAd();
                _myInterstitialAd = null;
                Debug.Log("-> Release Interstitial Ad !");
            }
        }

        public void RequestRewardedVideoAd(Action rewardedCallback, Action failLoadCallback)
        {
            if (CheckIsDisabledAds())
                return;

            // Each request replaces the stored reward and fail callbacks and clears the wrapper's
            // stop flag.
            _myRewardedVideo.RequestRewardedVideo(rewardedCallback, failLoadCallback);
        }

        public void ShowRewardedVideoAd()
        {
            if (CheckIsDisabledAds())
                return;

            if (_myRewardedVideo != null)
            {
                if (!_myRewardedVideo.IsViewBusying)
                {
                    StartCoroutine(_myRewardedVideo.TryShowRewardedVideo());
                }
                else
                {
                    Debug.LogWarning("-> Rewarded Video Ad is busying !");
                }
            }
            else
            {
                Debug.LogError("-> Rewarded Video Ad object is null");
            }
        }

        /// <summary>
        /// The wrapper subscribes this to the shared rewarded ad's close event; it only logs.
        /// </summary>
        public void CloseRewardedVideoAd(object sender, EventArgs e)
        {
            if (_myRewardedVideo != null)
            {
                Debug.Log("-> Close Rewarded Video Ad !");
            }
        }

        /// <summary>
        /// Subscribed to the reward event; passes it on to the callback from the most recent
        /// RequestRewardedVideoAd.
        /// </summary>
        public void GetRewardedCallBack(object sender, EventArgs e)
        {
            _myRewardedVideo.GetRewarded();
            Debug.Log("-> Get Rewarded !");
        }

        /// <summary>
        /// The rewarded wrapper is never destroyed, only stopped; a later request sets IsStop back
        /// to false. A duplicate manager, whose Awake returned early, has none to stop.
        /// </summary>
        public void StopRewardedVideo()
        {
            if (_myRewardedVideo != null && !_myRewardedVideo.IsStop)
            {
                _myRewardedVideo.IsStop = true;
                Debug.Log("-> Stop Rewarded Video !");
            }
        }

        /// <summary>
        /// Logs and returns true after DisableAds has run; every request and show method checks it
        /// first.
        /// </summary>
        public bool CheckIsDisabledAds()
        {
            if (_isDisabledAds)
            {
                Debug.Log("Ads is disabled !!");
                return true;
            }
            return false;
        }

        public void DisableAds()
        {
            _isDisabledAds = true;
            // Releasing immediately also removes ads that are already showing.
            ReleaseAllResources();
        }

        public AdRequest GetNewAdRequest()
        {
            // In test mode the simulator and the listed device are registered as test devices.
            if (_isTestMode)
            {
                return new AdRequest.Builder()
                    .AddTestDevice("SIMULATOR")
                    .AddTestDevice("TEST_DEVICE_ID")
                    .Build();
            }
            return new AdRequest.Builder().Build();
        }

        public float GetRateOffset()
        {
            float result = 0;
            float width = Screen.width;
            float height = Screen.height;
            float dpi = Screen.dpi;
            float devicePoint = 320; // not sure, but 320 is what I'm using for a standard value for a phone's dpi

            // Screen.dpi is 0 when the device does not report it; the standard value is taken then.
            float calculated = dpi > 0 ? dpi / devicePoint : 1;

            // Screen pixels are divided by four times the dpi ratio, then by a 540x960 reference.
            // Example: 1080x1920 at 320 dpi gives 270/540 = 0.5 and 480/960 = 0.5.
            float offsetX = width / (4 * calculated) / 540f;
            float offsetY = height / (4 * calculated) / 960f;

            // The smaller axis wins so the scaled ad fits both the width and the height.
            if (offsetX < offsetY)
                result = offsetX;
            else
                result = offsetY;

            Debug.Log(result);
            return result;
        }
    }
}
