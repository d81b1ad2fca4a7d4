using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum representing the different native templates supported by the Google Mobile Ads plugin.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native custom template type.
        /// </summary>
        CustomTemplate
    }
}
