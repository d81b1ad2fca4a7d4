// Stand-in for the Google Mobile Ads Unity plug-in: how the stand-in's ad server answers a load.
// Nothing is fetched: an ad unit ID of the form ca-app-pub-<digits>/<digits> (such as Google's
// test ad units) loads; any other ID (such as a placeholder) fails as an invalid request.
//
// A load is answered before the outermost LoadAd returns. As with the real SDK, whose answers come
// later on the main thread, an answer is never raised inside a handler's own call to LoadAd: a
// LoadAd made from a load handler (the wrappers in src/ retry from their fail handler and count
// the retry after LoadAd returns) is answered once that handler has returned.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GoogleMobileAds.Api
{
    internal static class AdUnit
    {
        private static readonly Regex _validId = new Regex("^ca-app-pub-[0-9]+/[0-9]+$");

        /// <summary>
        /// Answers one load of the ad: true when it loads; else raises its OnAdFailedToLoad with an
        /// invalid-request message and returns false.
        /// </summary>
        internal static bool Answer(object ad, string adUnitId, EventHandler<AdFailedToLoadEventArgs> onAdFailedToLoad)
        {
            if (adUnitId != null && _validId.IsMatch(adUnitId))
            {
                return true;
            }
            string message = "Invalid request: '" + adUnitId + "' is not a valid ad unit ID";
            UnityEngine.Debug.Log("-> Ad failed to load: " + message);
            if (onAdFailedToLoad != null)
                onAdFailedToLoad(ad, new AdFailedToLoadEventArgs { Message = message });
            return false;
        }
    }

    /// <summary>
    /// One ad's pending load answers, raised in order by the outermost LoadAd.
    /// </summary>
    internal class AdLoadQueue
    {
        private readonly Queue<Action> _answers = new Queue<Action>();

        private bool _isAnswering = false;

        internal void Load(Action answer)
        {
            _answers.Enqueue(answer);
            if (_isAnswering)
                return;

            _isAnswering = true;
            try
            {
                while (_answers.Count > 0)
                    _answers.Dequeue()();
            }
            finally
            {
                _isAnswering = false;
                _answers.Clear();
            }
        }

        internal void Clear()
        {
            _answers.Clear();
        }
    }
}
