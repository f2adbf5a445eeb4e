// Stand-in for Google Mobile Ads' custom native template ad: ad services are not rebuilt here.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
