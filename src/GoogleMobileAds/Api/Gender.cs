/*
 * Audience gender values, with Unknown as 0, plus the native ad template kinds.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male,
        Female
    };

    public enum NativeAdType
    {
        CustomTemplate
    };
}
