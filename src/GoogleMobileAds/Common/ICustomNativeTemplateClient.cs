namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Wraps one loaded custom native ad. Keys for GetText, GetImageByteArray and PerformClick come
    /// from GetAvailableAssetNames.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the name of the Custom Native Ad template used.
        string GetTemplateId();

        // Returns a byte array of the Texture2D from an asset key.
        byte[] GetImageByteArray(string key);

        // Returns a list of the available assets from a CustomNative Ad.
        List<string> GetAvailableAssetNames();

        // Returns a string from the asset key.
        string GetText(string key);

        // Performs a click on a specific type of asset.
        void PerformClick(string assetName);

        // Records an impression on the custom native ad.
        void RecordImpression();
    }
}
