namespace Rambo.Ads.IronSource
{
    /// <summary>
    /// IronSource offerwall provider, registered as "ironSourceOfferwall".
    /// </summary>
    public interface IIronSourceOfferwallService : IAdProvider
    {
    }
}
