// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): the scripts only import the namespace.
namespace GoogleMobileAds.Api
{
	class Placeholder { }
}
