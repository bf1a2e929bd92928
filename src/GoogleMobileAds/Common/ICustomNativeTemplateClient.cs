namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Access to one loaded custom template ad. Keys passed to GetText and GetImageByteArray are
    /// asset names, as listed by GetAvailableAssetNames.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// Get the template ID from the native ad returned by Google.
        string GetTemplateId();

        /// Get the asset with corresponding key, where the image is stored.
        /// This asset should contain the in-memory bytes of the image that
        /// was returned by the mediation client.
        byte[] GetImageByteArray(string key);

        /// Get the names of all the assets contained in this CustomNativeTemplateAd.
        List<string> GetAvailableAssetNames();

        /// Get an asset value using custom native template ad asset name.
        string GetText(string key);

        /// Perform a click on asset on the containing native ad with
        /// a custom native template ad asset name.
        void PerformClick(string assetName);

        /// Records an impression on the containing native ad, if the native
        /// ad contain an impression ping as in its extra fields.
        void RecordImpression();
    }
}
