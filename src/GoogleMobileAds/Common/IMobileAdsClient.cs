namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Contract for SDK-wide settings. Volume follows the SDK's range of 0 to 1.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initializes the Google Mobile Ads SDK.
        void Initialize(string appId);

        // Sets the app's muted state and audio volume.
        void SetApplicationVolume(float volume);

        // Indicates whether the app should be muted.
        void SetApplicationMuted(bool muted);

        // Indicates whether the application will pause when put in the background.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
