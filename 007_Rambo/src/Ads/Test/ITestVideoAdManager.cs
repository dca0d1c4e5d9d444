namespace Rambo.Ads.Test
{
	/// <summary>
	/// Development video provider, registered as "testVideoAd".
	/// </summary>
	public interface ITestVideoAdManager : IAdProvider
	{
	}
}
