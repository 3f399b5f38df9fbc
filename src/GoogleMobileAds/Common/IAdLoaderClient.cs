namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // IAdLoaderClient manages the instantiation and callback handling of AdLoaders.
    public interface IAdLoaderClient
    {
        // Raised when an ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when a custom native ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Initiates a new custom native ad request with the active AdLoader.
        void LoadAd(AdRequest request);
    }
}
