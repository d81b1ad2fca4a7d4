// Stand-in for the Google Mobile Ads Unity plug-in: InterstitialAd, a full-screen ad. A load answers
// at once (see AdUnit); a shown ad is closed by its viewer right away (OnAdClosed), after which it is
// no longer loaded.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string _adUnitId;

        private bool _isLoaded = false;

        private bool _isDestroyed = false;

        private readonly AdLoadQueue _loads = new AdLoadQueue();

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (_isDestroyed)
                return;

            _loads.Load(Answer);
        }

        private void Answer()
        {
            if (_isDestroyed)
                return;

            _isLoaded = AdUnit.Answer(this, _adUnitId, OnAdFailedToLoad);
        }

        public bool IsLoaded()
        {
            return _isLoaded;
        }

        public void Show()
        {
            if (_isDestroyed || !_isLoaded)
            {
                Debug.Log("-> Interstitial ad not shown, no ad loaded (" + _adUnitId + ")");
                return;
            }

            Debug.Log("-> Interstitial ad shown full screen (" + _adUnitId + ")");
            Debug.Log("-> Interstitial ad closed by the viewer");
            // An interstitial is shown once; it is spent before the close handlers run.
            _isLoaded = false;
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            _isLoaded = false;
            _isDestroyed = true;
            _loads.Clear();
        }
    }
}
