using GoogleMobileAds.Api.Mediation;

namespace GoogleMobileAds.Api
{
    // Native ad types.
    public enum NativeAdType
    {
        // User defined native ad type,
        CustomTemplate
    }
}
