// Stand-in for the Google Mobile Ads Unity plug-in: MobileAds, the SDK's start-up call.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("-> Google Mobile Ads initialized with app ID " + appId);
        }
    }
}
