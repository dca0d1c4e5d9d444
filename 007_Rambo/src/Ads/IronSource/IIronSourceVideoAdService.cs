namespace Rambo.Ads.IronSource
{
    /// <summary>
    /// IronSource rewarded video provider, registered as "ironSourceAdVideo".
    /// </summary>
    public interface IIronSourceVideoAdService : IAdProvider
    {
    }
}
