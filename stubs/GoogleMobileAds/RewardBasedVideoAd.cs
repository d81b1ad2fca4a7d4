// Stand-in for the Google Mobile Ads Unity plug-in: RewardBasedVideoAd, the one shared rewarded
// video. A load answers at once (see AdUnit); a shown video is watched to the end (OnAdRewarded,
// then OnAdClosed), after which it is no longer loaded.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        // Named _Instance so that the player's fresh launch drops it with the other singletons.
        private static RewardBasedVideoAd _Instance;

        private string _adUnitId;

        private bool _isLoaded = false;

        private readonly AdLoadQueue _loads = new AdLoadQueue();

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public event EventHandler<EventArgs> OnAdRewarded;

        public event EventHandler<EventArgs> OnAdClosed;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new RewardBasedVideoAd();
                return _Instance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            _loads.Load(() => Answer(adUnitId));
        }

        private void Answer(string adUnitId)
        {
            _adUnitId = adUnitId;
            _isLoaded = AdUnit.Answer(this, adUnitId, OnAdFailedToLoad);
        }

        public bool IsLoaded()
        {
            return _isLoaded;
        }

        public void Show()
        {
            if (!_isLoaded)
            {
                Debug.Log("-> Rewarded video not shown, no ad loaded (" + _adUnitId + ")");
                return;
            }

            Debug.Log("-> Rewarded video shown full screen (" + _adUnitId + ")");
            Debug.Log("-> Rewarded video watched to the end");
            // A video is shown once; it is spent before the handlers run, so one that loads
            // again from a handler stays loaded.
            _isLoaded = false;
            if (OnAdRewarded != null)
                OnAdRewarded(this, EventArgs.Empty);
            Debug.Log("-> Rewarded video closed");
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }
    }
}
