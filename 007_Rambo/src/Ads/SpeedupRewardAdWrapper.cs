/*
 * Starts the building speedup video ad, passing the map item id in the arguments under the mapItem
 * key.
 */
using System;
using System.Collections.Generic;
using Rambo.Ads;

namespace Rambo.Ads
{
    class SpeedupRewardAdWrapper
    {
        public static readonly String MapItemArgID = "mapItem";

        public static void StartWatch(int mapItemId)
        {
            var args = new Dictionary<String, int>();
            args[MapItemArgID] = mapItemId;
            AdsManager.Instance.ShowVideoAd(AdsManager.AdPlacements.BuildingSpeedup, args);
        }
    }
}
