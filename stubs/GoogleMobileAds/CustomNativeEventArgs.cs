// Stand-in for the Google Mobile Ads Unity plug-in: the arguments of a custom native template ad's
// load event; only named by src/GoogleMobileAds/Common/IAdLoaderClient.cs, nothing raises it.
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
