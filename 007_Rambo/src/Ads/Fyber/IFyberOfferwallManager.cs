namespace Rambo.Ads.Fyber
{
    /// <summary>
    /// Fyber offerwall provider, registered as "fyberOfferwall".
    /// </summary>
    public interface IFyberOfferwallManager : IAdProvider
    {
    }
}
