namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Abstraction of cross platform AdLoader class
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when a LoadAd request fails. Subscribe before calling LoadAd so this event is not
        /// missed.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when a custom native template ad loads.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Calls the underlying SDK's loader to load an AdRequest.
        /// </summary>
        ///
        /// <param name="request">
        /// A <see cref="GoogleMobileAds.Api.AdRequest"/>
        /// </param>
        void LoadAd(AdRequest request);
    }
}
