/*
 * An enum that keeps zero for Unknown and then lists Male and Female.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
