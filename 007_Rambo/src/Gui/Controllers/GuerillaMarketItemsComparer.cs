using System.Collections.Generic;
using Rambo.Gui.Data;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers
{
	/// <summary>
	/// This comparer sorts by a facility's level. Items already unlocked at that level come first,
	/// ordered by marketWeight ascending. Locked items follow, by required facility level, then by
	/// marketWeight.
	/// </summary>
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
			MapItemDef def = a.Def;
			MapItemDef def2 = b.Def;
			bool flag = this.TransientMapItemsUnavailableSortPredicate(a.DefId);
			bool flag2 = this.TransientMapItemsUnavailableSortPredicate(b.DefId);
			int valueOrDefault = def.marketWeight.GetValueOrDefault(0);
			int valueOrDefault2 = def2.marketWeight.GetValueOrDefault(0);
			bool flag3 = flag && !flag2;
			int result;
			if (flag3)
			{
				result = -1;
			}
			else
			{
				bool flag4 = !flag && flag2;
				if (flag4)
				{
					result = 1;
				}
				else
				{
					bool flag5 = flag && flag2;
					if (flag5)
					{
						bool flag6 = valueOrDefault > valueOrDefault2;
						if (flag6)
						{
							return 1;
						}
						bool flag7 = valueOrDefault < valueOrDefault2;
						if (flag7)
						{
							return -1;
						}
					}
					else
					{
						bool flag8 = !flag && !flag2;
						if (flag8)
						{
							int mapItemFacilityLevel = this.GetMapItemFacilityLevel(a.DefId);
							int mapItemFacilityLevel2 = this.GetMapItemFacilityLevel(b.DefId);
							bool flag9 = mapItemFacilityLevel < mapItemFacilityLevel2;
							if (flag9)
							{
								return -1;
							}
							bool flag10 = mapItemFacilityLevel > mapItemFacilityLevel2;
							if (flag10)
							{
								return 1;
							}
							bool flag11 = valueOrDefault > valueOrDefault2;
							if (flag11)
							{
								return 1;
							}
							bool flag12 = valueOrDefault < valueOrDefault2;
							if (flag12)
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

		/// <summary>
		/// This is true when the item requires the facility at a level no higher than the current
		/// one, meaning the item is available now.
		/// </summary>
		private bool TransientMapItemsUnavailableSortPredicate(string mapItemId)
		{
			bool flag = this._mapItems[mapItemId].restriction != null && this._mapItems[mapItemId].restriction.mapItems != null && this._mapItems[mapItemId].restriction.mapItems.ContainsKey(this._facilityDefId) && this._mapItems[mapItemId].restriction.mapItems[this._facilityDefId] <= this._facilityLevel;
			return flag;
		}

		/// <summary>
		/// Items with no requirement on the facility count as level 0, so they sort before the
		/// locked items that do have one.
		/// </summary>
		private int GetMapItemFacilityLevel(string mapItemId)
		{
			bool flag = this._mapItems[mapItemId].restriction != null && this._mapItems[mapItemId].restriction.mapItems != null && this._mapItems[mapItemId].restriction.mapItems.ContainsKey(this._facilityDefId);
			int result;
			if (flag)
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
