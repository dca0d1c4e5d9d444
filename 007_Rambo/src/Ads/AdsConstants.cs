/*
 * Names of the ad services as string constants, covering video, offerwall and test services, so
 * every caller refers to a service by one shared name.
 */
namespace Rambo.Ads;

public static class AdsConstants
{
    public const string IronSourceVideoAdServiceName = "ironSourceAdVideo";
    public const string IronSourceOfferWallServiceName = "ironSourceOfferwall";
    public const string TestVideoAdServiceName = "testVideoAd";
    public const string TestAdOfferwallServiceName = "testAdOfferwall";
    public const string FyberOfferWallServiceName = "fyberOfferwall";
    public const string TapResearchOfferwallServiceName = "tapResearchOfferwall";
}
