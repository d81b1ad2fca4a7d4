/*
 * Wraps one SDK interstitial that starts loading when it is constructed, retries failed loads up
 * to the manager's limit, and shows through a coroutine that waits for a load or a stop. When the
 * ad closes, the wrapper releases itself through the manager and then runs the close callback,
 * which the manager uses to build the next interstitial.
 */
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

namespace UnityMyGoogleAds
{
    public class MyCustomInterstitialAd
    {
        InterstitialAd _interstitialAd;

        bool _isViewBusying = false;

        int _failCounter = 0;

        bool _isStop = false;

        Action _failLoadCallback;

        Action _closeCallback;

        public MyCustomInterstitialAd(bool isTestMode, Action failLoadCallback, Action closeCallback)
        {
            string _unitedID = isTestMode ? "ca-app-pub-3940256099942544/1033173712" : "ADMOB_INTERSTITIAL_UNIT_ID";

            _failLoadCallback = failLoadCallback;
            _closeCallback = closeCallback;

            _interstitialAd = new InterstitialAd(_unitedID);

            _interstitialAd.OnAdFailedToLoad += OnInterstitialAdLoadFail;
            _interstitialAd.OnAdClosed += OnInterstitialAdClose;

            RequestInterstitialAd();
        }

        public bool IsLoaded
        {
            get { return _interstitialAd.IsLoaded(); }
        }

        public bool IsViewBusying
        {
            get { return _isViewBusying; }
        }

        public void RequestInterstitialAd()
        {
            _interstitialAd.LoadAd(AdMobManager._Instance.GetNewAdRequest());
        }

        public void OnInterstitialAdLoadFail(object sender, EventArgs e)
        {
            // Once the limit is reached, Reset(true) ends any waiting show and the fail callback
            // runs.
            if (_failCounter < AdMobManager._Instance._failLoadRetryMaxCount)
            {
                _interstitialAd.LoadAd(AdMobManager._Instance.GetNewAdRequest());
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

        public void OnInterstitialAdClose(object sender, EventArgs e)
        {
            if (_closeCallback != null)
            {
                // The release comes before the callback because the callback stores a new
                // interstitial in the manager's field, and ReleaseInterstitialAd would otherwise
                // destroy that new one.
                AdMobManager._Instance.ReleaseInterstitialAd();
                _closeCallback.Invoke();
            }
        }

        public IEnumerator TryShowInterstitialAd()
        {
            _isViewBusying = true;
            // _isStop is tested first so the condition never calls IsLoaded on a view that
            // ReleaseInterstitialAd has nulled.
            yield return new WaitUntil(() => _isStop || _interstitialAd.IsLoaded());
            if (_isStop)
            {
                Debug.Log("-> Interstitial Ad Stop Try Showing !!");
            }
            else
            {
                _interstitialAd.Show();
            }
            Reset(false);
        }

        public void ReleaseInterstitialAd()
        {
            if (_interstitialAd != null)
            {
                // The stop flag is set before destroying so a pending show gives up instead of
                // showing the released ad.
                _isStop = true;
                _interstitialAd.Destroy();
                _interstitialAd = null;
            }
        }

        void Reset(bool isStop)
        {
            _isStop = isStop;
            _failCounter = 0;
            _isViewBusying = false;
        }
    }
}
