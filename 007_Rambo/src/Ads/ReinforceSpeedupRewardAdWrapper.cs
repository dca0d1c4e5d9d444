/*
 * Starts the hire speedup video ad with an empty argument dictionary.
 */
using System;
using System.Collections.Generic;
using Rambo.Ads;

namespace Rambo.Ads
{
	class ReinforceSpeedupRewardAdWrapper
	{
		public static void StartWatch()
		{
			var args = new Dictionary<String, int>();
			AdsManager.Instance.ShowVideoAd(AdsManager.AdPlacements.HireSpeedup, args);
		}
	}
}
