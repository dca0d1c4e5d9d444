/*
 * Starts the squads speedup video ad with no arguments, only an empty dictionary.
 */
using System;
using System.Collections.Generic;
using Rambo.Ads;

namespace Rambo.Ads
{
    class SquadsSpeedupRewardAdWrapper
    {
        public static void StartWatch()
        {
            var args = new Dictionary<String, int>();
            AdsManager.Instance.ShowVideoAd(AdsManager.AdPlacements.SquadsSpeedup, args);
        }
    }
}
