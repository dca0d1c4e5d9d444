// Stand-in for the IronSource SDK's agent (global namespace): no fill, so no video or offerwall is ever available and a show fails.
using Sdk;

public class IronSource
{
	private static IronSource _agent;

	public static IronSource Agent
	{
		get { return _agent ?? (_agent = new IronSource()); }
	}

	public void init(string appKey, params string[] adUnits)
	{
		SdkLog.Info("IronSource", "init");
	}

	public void shouldTrackNetworkState(bool track)
	{
	}

	public void validateIntegration()
	{
	}

	public void setConsent(bool consent)
	{
	}

	/// <summary>
	/// The id is dropped here; IronSource sends it with its ad requests and reward callbacks.
	/// </summary>
	public void setUserId(string userId)
	{
	}

	public bool setDynamicUserId(string dynamicUserId)
	{
		return true;
	}

	public string getAdvertiserId()
	{
		return string.Empty;
	}

	public void onApplicationPause(bool isPaused)
	{
	}

	public bool isRewardedVideoAvailable()
	{
		return false;
	}

	public bool isOfferwallAvailable()
	{
		return false;
	}

	public void showRewardedVideo(string placementName)
	{
		IronSourceEvents.RaiseRewardedVideoAdShowFailed(new IronSourceError(509, "No ads to show"));
	}

	public void showOfferwall()
	{
		IronSourceEvents.RaiseOfferwallShowFailed(new IronSourceError(509, "No ads to show"));
	}
}

public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedvideo";
	public const string OFFERWALL = "offerwall";
}
