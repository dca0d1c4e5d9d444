namespace Rambo.Ads.Test
{
	/// <summary>
	/// Development offerwall provider, registered as "testAdOfferwall".
	/// </summary>
	public interface ITestOfferwallManager : IAdProvider
	{
	}
}
