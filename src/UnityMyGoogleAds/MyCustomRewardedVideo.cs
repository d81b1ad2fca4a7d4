/*
 * Wraps the SDK's shared rewarded-video instance, which loads on each request and shows through a
 * coroutine that waits for a load or a stop. The stop flag controls everything: it starts true, a
 * request clears it, and failed loads are not retried while it is set. Reward and close events go
 * to the manager, which passes the reward on to the callback of the latest request.
 */
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

namespace UnityMyGoogleAds
{
    public class MyCustomRewardedVideo
    {
        RewardBasedVideoAd _rewardedVideo;

        bool _isViewBusying = false;

        int _failCounter = 0;

        string _id;

        Action _rewardedCallback;

        Action _failLoadCallback;

        public MyCustomRewardedVideo(bool isTestMode)
        {
            // Starting stopped means load failures before the first request are ignored.
            IsStop = true;

            _id = isTestMode ? "ca-app-pub-3940256099942544/5224354917" : "ADMOB_REWARDED_VIDEO_UNIT_ID";

            _rewardedVideo = RewardBasedVideoAd.Instance;
            _rewardedVideo.OnAdFailedToLoad += OnRewardedVideoLoadFail;
            // These handlers need AdMobManager._Instance to be set already.
            _rewardedVideo.OnAdRewarded += AdMobManager._Instance.GetRewardedCallBack;
            _rewardedVideo.OnAdClosed += AdMobManager._Instance.CloseRewardedVideoAd;
        }

        public bool IsViewBusying
        {
            get { return _isViewBusying; }
        }

        public bool IsLoaded
        {
            get { return _rewardedVideo.IsLoaded(); }
        }

        public bool IsStop { get; set; }

        public void RequestRewardedVideo(Action rewardedCallback, Action failLoadCallback)
        {
            _rewardedCallback = rewardedCallback;
            _failLoadCallback = failLoadCallback;

            IsStop = false;

            // The shared instance takes the unit ID with every load.
            _rewardedVideo.LoadAd(AdMobManager._Instance.GetNewAdRequest(), _id);
        }

        public void OnRewardedVideoLoadFail(object sender, EventArgs e)
        {
            // After a stop, a late failure only clears the busy flag and the counter.
            if (IsStop)
            {
                _isViewBusying = false;
                _failCounter = 0;
                return;
            }

            if (_failCounter < AdMobManager._Instance._failLoadRetryMaxCount)
            {
                _rewardedVideo.LoadAd(AdMobManager._Instance.GetNewAdRequest(), _id);
                _failCounter++;
            }
            else
            {
                IsStop = true;
                _isViewBusying = false;
                _failCounter = 0;
                if (_failLoadCallback != null)
                {
                    _failLoadCallback.Invoke();
                }
            }
        }

        public IEnumerator TryShowRewardedVideo()
        {
            _isViewBusying = true;
            yield return new WaitUntil(() => _rewardedVideo.IsLoaded() || IsStop);
            if (IsStop)
            {
                Debug.Log("-> Rewarded Video Stop Try Showing !!");
            }
            else
            {
                _rewardedVideo.Show();
                // The counter and the busy flag are cleared once the ad has been shown.
                _failCounter = 0;
                _isViewBusying = false;
            }
        }

        public void GetRewarded()
        {
            if (_rewardedCallback != null)
            {
                _rewardedCallback.Invoke();
            }
        }
    }
}
