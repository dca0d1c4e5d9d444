// Stand-in for the IronSource SDK's events, errors and placements (global namespace): only show failures are ever raised.
using System;
using System.Collections.Generic;

public static class IronSourceEvents
{
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	/// <summary>
	/// Never raised here, while IronSource reports availability after init, so its listeners never
	/// hear of a change.
	/// </summary>
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static event Action onRewardedVideoAdStartedEvent;
	public static event Action onRewardedVideoAdEndedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

	public static event Action onOfferwallClosedEvent;
	public static event Action onOfferwallOpenedEvent;
	public static event Action<IronSourceError> onOfferwallShowFailedEvent;
	public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
	public static event Action<IronSourceError> onGetOfferwallCreditsFailedEvent;
	public static event Action<bool> onOfferwallAvailableEvent;

	internal static void RaiseRewardedVideoAdShowFailed(IronSourceError error)
	{
		var handler = onRewardedVideoAdShowFailedEvent;
		if (handler != null)
			handler(error);
	}

	internal static void RaiseOfferwallShowFailed(IronSourceError error)
	{
		var handler = onOfferwallShowFailedEvent;
		if (handler != null)
			handler(error);
	}
}

/// <summary>
/// Only ToString exposes code and description here; IronSource's IronSourceError also has getCode
/// and getDescription.
/// </summary>
public class IronSourceError
{
	private readonly int _code;
	private readonly string _description;

	public IronSourceError(int errorCode, string errorDescription)
	{
		_code = errorCode;
		_description = errorDescription;
	}

	public override string ToString()
	{
		return _code + " : " + _description;
	}
}

public class IronSourcePlacement
{
	private readonly string _placementName;
	private readonly string _rewardName;
	private readonly int _rewardAmount;

	public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
	{
		_placementName = placementName;
		_rewardName = rewardName;
		_rewardAmount = rewardAmount;
	}

	public string getPlacementName()
	{
		return _placementName;
	}

	public string getRewardName()
	{
		return _rewardName;
	}

	public int getRewardAmount()
	{
		return _rewardAmount;
	}
}
