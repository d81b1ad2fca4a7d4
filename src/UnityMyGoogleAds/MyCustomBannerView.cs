/*
 * Wraps one SDK banner view. It picks the unit ID, size and position from the banner type, loads
 * the ad hidden, and retries failed loads up to the manager's limit before calling a fail
 * callback. Show and hide go through a coroutine that waits until the ad has loaded or the wrapper
 * is stopped, so a show asked for before loading finishes takes effect once the ad arrives.
 * _isStop ends such a wait without touching the view, and Reset clears the stop flag, the fail
 * counter and the busy flag.
 */
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

namespace UnityMyGoogleAds
{
    public class MyCustomBannerView
    {
        BannerView _bannerView;

        /// <summary>
        /// Set by the loaded event; nothing in this class clears it.
        /// </summary>
        bool _isLoaded = false;

        bool _isViewBusying = false;

        /// <summary>
        /// Counts reloads since the last Reset and is compared with the manager's retry limit.
        /// </summary>
        int _failCounter = 0;

        /// <summary>
        /// Ends a pending show or hide wait; set by ReleaseView or when the retry limit is reached.
        /// </summary>
        bool _isStop = false;

        Action _failLoadCallback;

        public MyCustomBannerView(AdMobManager.BannerType type, Vector2 centerOffset, bool isTestMode, Action failLoadCallback)
        {
            _failLoadCallback = failLoadCallback;

            // The view must exist before the handlers are attached and the first load is made.
            SetBannerType(type, centerOffset, isTestMode);

            _bannerView.OnAdLoaded += OnBannerViewAdLoaded;
            _bannerView.OnAdFailedToLoad += OnBannerViewAdLoadFail;

            RequestBannerView();
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
        }

        public bool IsViewBusying
        {
            get { return _isViewBusying; }
        }

        public void RequestBannerView()
        {
            _bannerView.LoadAd(AdMobManager._Instance.GetNewAdRequest());
            // Hidden right after the load request so it stays invisible until
            // TryShowHideBannerView shows it.
            _bannerView.Hide();
        }

        void SetBannerType(AdMobManager.BannerType type, Vector2 centerOffset, bool isTestMode)
        {
            string _unitedID = string.Empty;

            switch (type)
            {
                case AdMobManager.BannerType.FOOTER_BANNER:
                    _unitedID = isTestMode ? "ca-app-pub-3940256099942544/6300978111" : "ADMOB_BANNER_UNIT_ID";
                    _bannerView = new BannerView(_unitedID, AdSize.Banner, AdPosition.Bottom);
                    break;
                case AdMobManager.BannerType.TOP_BANNER:
                    _unitedID = isTestMode ? "ca-app-pub-3940256099942544/6300978111" : "ADMOB_BANNER_UNIT_ID";
                    _bannerView = new BannerView(_unitedID, AdSize.Banner, AdPosition.Top);
                    break;
                case AdMobManager.BannerType.FOOTER_RECTANGLE:
                    _unitedID = isTestMode ? "ca-app-pub-3940256099942544/6300978111" : "ADMOB_FOOTER_RECTANGLE_UNIT_ID";
                    _bannerView = new BannerView(_unitedID, AdSize.MediumRectangle, AdPosition.Bottom);
                    break;
                case AdMobManager.BannerType.POP_RECTANGLE:
                    _unitedID = isTestMode ? "ca-app-pub-3940256099942544/6300978111" : "ADMOB_POP_RECTANGLE_UNIT_ID";

                    float rateOffset = AdMobManager._Instance.GetRateOffset();
                    // With a rate offset of 0.5 this asks for a 500x416 ad; the int casts truncate.
                    AdSize dualSize = new AdSize((int)(1000 * rateOffset), (int)(833 * rateOffset));
                    Vector2 _adCenter = GetRectangleAdCenterPosition(dualSize);
                    Debug.Log(string.Format("-> TAP_RECTANGLE: X -> {0} | Y -> {1}",_adCenter.x,_adCenter.y));

                    // A zero offset uses the SDK's Center position; any other offset places the ad
                    // at the computed position of a centered ad, shifted by that offset.
                    if (centerOffset == Vector2.zero)
                    {
                        _bannerView = new BannerView(_unitedID, dualSize, AdPosition.Center);
                    }
                    else
                    {
                        _bannerView = new BannerView(_unitedID, dualSize, (int)(_adCenter.x + centerOffset.x), (int)(_adCenter.y + centerOffset.y));
                    }
                    break;
            }
        }

        public void OnBannerViewAdLoaded(object sender, EventArgs e)
        {
            _isLoaded = true;
        }

        public void OnBannerViewAdLoadFail(object sender, EventArgs e)
        {
            // Retries with a fresh request until the counter reaches the limit. After that,
            // Reset(true) ends any waiting coroutine and frees the busy flag, and then the fail
            // callback runs.
            if (_failCounter < AdMobManager._Instance._failLoadRetryMaxCount)
            {
                _bannerView.LoadAd(AdMobManager._Instance.GetNewAdRequest());
                _failCounter++;
            }
            else
            {
                Reset(true);
                if (_failLoadCallback != null)
                {
                    _failLoadCallback.Invoke();
                }
            }
        }

        public IEnumerator TryShowHideBannerView(bool isShow)
        {
            _isViewBusying = true;
            // Polled each frame; the condition reads only flags, so it stays valid after
            // ReleaseView nulls the view.
            yield return new WaitUntil(() => _isLoaded || _isStop);
            if (_isStop)
            {
                Debug.Log("-> Banner View Stop Try Showing !!");
            }
            else
            {
                if (isShow)
                    _bannerView.Show();
                else
                    _bannerView.Hide();
            }
            // Clears the stop flag, the counter and the busy flag whichever branch ran, so later
            // show or hide calls are accepted.
            Reset(false);
        }

        public void ReleaseView()
        {
            // The stop flag is set first so a waiting coroutine exits without using the destroyed
            // view.
            _isStop = true;
            _bannerView.Destroy();
            _bannerView = null;
        }

        void Reset(bool isStop)
        {
            _isStop = isStop;
            _failCounter = 0;
            _isViewBusying = false;
        }

        Vector2 GetRectangleAdCenterPosition(AdSize adSize)
        {
            Vector2 result = Vector2.zero;
            float width = Screen.width;
            float height = Screen.height;
            float _dpi = Screen.dpi;
            float _devicePoint = 320; // not sure, but 320 is what I'm using for a standard value for a phone's dpi

            // Screen.dpi is 0 when the device does not report it; the standard value is taken then.
            float calculated = _dpi > 0 ? _dpi / _devicePoint : 1;

            // Example: 1080 wide at 320 dpi gives 1080/4 = 270, minus half the 500 wide ad, 250,
            // so x is 20.
            result.x = Mathf.RoundToInt((width / (4 * calculated)) - (adSize.Width / 2f));
            // For the 500x416 ad on a 1920-pixel-tall screen at 320 dpi, y is 480 - 208 = 272.
            result.y = Mathf.RoundToInt((height / (4 * calculated)) - (adSize.Height / 2f));
            return result;
        }
    }
}
