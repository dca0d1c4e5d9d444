/*
 * Orders market entries for a facility. An item counts as available when its restriction lists the
 * facility id with a level no higher than the comparer's facility level. Available items sort
 * before unavailable ones and are then ordered by ascending marketWeight. Unavailable items are
 * ordered by ascending required facility level and then by ascending marketWeight. Each entry's
 * DefId is looked up in the map-item dictionary, so it must be a key there.
 */
using System.Collections.Generic;
using Rambo.Gui.Data;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers
{
	public class GuerillaMarketItemsComparer : IComparer<MarketElementData>
	{
		public GuerillaMarketItemsComparer(Dictionary<string, MapItemDef> mapItems, string facilityDefId, int facilityLevel)
		{
			this._mapItems = mapItems;
			this._facilityDefId = facilityDefId;
			this._facilityLevel = facilityLevel;
		}

		public int Compare(MarketElementData a, MarketElementData b)
		{
			MapItemDef defA = a.Def;
			MapItemDef defB = b.Def;
			// Example with facility level 3: an item needing level 2 is available and one needing
			// 5 is not, so the first sorts ahead.
			bool aAvailable = this.IsAvailableAtFacilityLevel(a.DefId);
			bool bAvailable = this.IsAvailableAtFacilityLevel(b.DefId);
			int weightA = defA.marketWeight.GetValueOrDefault(0);
			int weightB = defB.marketWeight.GetValueOrDefault(0);
			int result;
			if (aAvailable && !bAvailable)
			{
				result = -1;
			}
			else
			{
				if (!aAvailable && bAvailable)
				{
					result = 1;
				}
				else
				{
					if (aAvailable && bAvailable)
					{
						if (weightA > weightB)
						{
							return 1;
						}
						if (weightA < weightB)
						{
							return -1;
						}
					}
					else
					{
						if (!aAvailable && !bAvailable)
						{
							// When both are unavailable, an item needing level 4 sorts before one
							// needing 5. Items with no restriction for this facility read as level
							// 0 and come first.
							int facilityLevelA = this.GetMapItemFacilityLevel(a.DefId);
							int facilityLevelB = this.GetMapItemFacilityLevel(b.DefId);
							if (facilityLevelA < facilityLevelB)
							{
								return -1;
							}
							if (facilityLevelA > facilityLevelB)
							{
								return 1;
							}
							if (weightA > weightB)
							{
								return 1;
							}
							if (weightA < weightB)
							{
								return -1;
							}
						}
					}
					return 0;
				}
			}
			return result;
		}

		private bool IsAvailableAtFacilityLevel(string mapItemId)
		{
			return this._mapItems[mapItemId].restriction != null && this._mapItems[mapItemId].restriction.mapItems != null && this._mapItems[mapItemId].restriction.mapItems.ContainsKey(this._facilityDefId) && this._mapItems[mapItemId].restriction.mapItems[this._facilityDefId] <= this._facilityLevel;
		}

		/// <summary>
		/// Returns the level the item's restriction demands for this facility. It returns 0 when
		/// the restriction, its map or the facility entry is missing.
		/// </summary>
		private int GetMapItemFacilityLevel(string mapItemId)
		{
			int result;
			if (this._mapItems[mapItemId].restriction != null && this._mapItems[mapItemId].restriction.mapItems != null && this._mapItems[mapItemId].restriction.mapItems.ContainsKey(this._facilityDefId))
			{
				result = this._mapItems[mapItemId].restriction.mapItems[this._facilityDefId];
			}
			else
			{
				result = 0;
			}
			return result;
		}

		private Dictionary<string, MapItemDef> _mapItems;

		private string _facilityDefId;

		private int _facilityLevel;
	}
}
