// Stand-in for the Google Mobile Ads Unity plug-in: the arguments of OnAdFailedToLoad.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
