/*
 * Cross-platform calls on a loaded custom native template ad: reading its template id, asset
 * names, text and image bytes, and reporting clicks and impressions.
 */
namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    // Abstraction of cross platform CustomNativeTemplateAd class
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
