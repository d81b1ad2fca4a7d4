/*
 * Declares one parameterless Initialize call for the AppLovin mediation client.
 */
namespace GoogleMobileAds.Common.Mediation.AppLovin
{
    public interface IAppLovinClient
    {
        void Initialize();
    }
}
