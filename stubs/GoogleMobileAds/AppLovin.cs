// Stand-in for the Google Mobile Ads AppLovin mediation adapter: AppLovin.Initialize starts the
// mediation network.
using UnityEngine;

namespace GoogleMobileAds.Api.Mediation.AppLovin
{
    public static class AppLovin
    {
        public static void Initialize()
        {
            Debug.Log("-> AppLovin mediation initialized");
        }
    }
}
