// Stand-in for the Google Mobile Ads Unity plug-in: BannerView, a banner or rectangle ad laid over
// the screen. A load answers at once (see AdUnit); Show and Hide print what is shown or hidden and
// where.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string _adUnitId;

        private readonly AdSize _adSize;

        private readonly string _where;

        private bool _isLoaded = false;

        private bool _isShown = false;

        private bool _isDestroyed = false;

        private readonly AdLoadQueue _loads = new AdLoadQueue();

        public event EventHandler<EventArgs> OnAdLoaded;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            _adUnitId = adUnitId;
            _adSize = adSize;
            _where = "at " + position;
        }

        public BannerView(string adUnitId, AdSize adSize, int x, int y)
        {
            _adUnitId = adUnitId;
            _adSize = adSize;
            _where = string.Format("at ({0}, {1})", x, y);
        }

        /// <summary>
        /// The request is ignored here, whereas the plug-in sends its contents with the ad load.
        /// </summary>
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
            if (_isLoaded && OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show()
        {
            if (_isDestroyed)
                return;

            _isShown = true;
            if (_isLoaded)
                Debug.Log(string.Format("-> Banner ad shown: {0} {1} ({2})", _adSize, _where, _adUnitId));
            else
                Debug.Log(string.Format("-> Banner view shown empty, no ad loaded: {0} {1} ({2})", _adSize, _where, _adUnitId));
        }

        public void Hide()
        {
            if (_isDestroyed)
                return;

            _isShown = false;
            Debug.Log(string.Format("-> Banner ad hidden: {0} {1} ({2})", _adSize, _where, _adUnitId));
        }

        /// <summary>
        /// This only sets flags and clears the queue here, while the plug-in also frees the native
        /// ad view.
        /// </summary>
        public void Destroy()
        {
            if (_isDestroyed)
                return;

            if (_isShown)
                Debug.Log(string.Format("-> Banner ad removed: {0} {1} ({2})", _adSize, _where, _adUnitId));
            _isShown = false;
            _isLoaded = false;
            _isDestroyed = true;
            _loads.Clear();
        }
    }
}
