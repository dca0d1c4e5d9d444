namespace Rambo.Ads.TapResearch
{
    /// <summary>
    /// TapResearch survey offerwall provider, registered as "tapResearchOfferwall".
    /// </summary>
    public interface ITRManager : IAdProvider
    {
    }
}
