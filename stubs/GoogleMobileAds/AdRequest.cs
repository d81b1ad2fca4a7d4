// Stand-in for the Google Mobile Ads Unity plug-in: AdRequest and its Builder, the request that
// every LoadAd takes. The stand-in answers a load by its ad unit ID alone (see AdUnit), so the test
// devices a request names are taken and not kept.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
