namespace GoogleMobileAds.Common
{
    // Abstraction of cross platform Mobile Ads Class
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Takes the app identifier. Each platform implements this.
        /// </summary>
        void Initialize(string appId);

        // Sets the application volume for video ads.
        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);
    }
}
