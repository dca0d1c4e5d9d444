using System.Collections.Generic;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers
{
	public class MarketItemsComparer : IComparer<MarketElementData>
	{
		/// <summary>
		/// Types still under their limit sort first. Within that group, a higher marketWeight comes
		/// first, then types with none built yet. Among types at their limit, an item whose
		/// required level equals the own HQ level goes after the others, and the rest sort by
		/// required level ascending, then unbuilt first. Every def.type must already be in the map,
		/// or the lookup throws.
		/// </summary>
		public int Compare(MarketElementData a, MarketElementData b)
		{
			MapItemDef def = a.Def;
			MapItemDef def2 = b.Def;
			int count = this._typeCountLimitMap[def.type].Count;
			int limit = this._typeCountLimitMap[def.type].Limit;
			int count2 = this._typeCountLimitMap[def2.type].Count;
			int limit2 = this._typeCountLimitMap[def2.type].Limit;
			bool flag = count < limit;
			bool flag2 = count2 < limit2;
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
						int valueOrDefault = def.marketWeight.GetValueOrDefault(0);
						int valueOrDefault2 = def2.marketWeight.GetValueOrDefault(0);
						bool flag6 = valueOrDefault > valueOrDefault2;
						if (flag6)
						{
							return -1;
						}
						bool flag7 = valueOrDefault < valueOrDefault2;
						if (flag7)
						{
							return 1;
						}
						bool flag8 = count == 0 && count2 > 0;
						if (flag8)
						{
							return -1;
						}
						bool flag9 = count > 0 && count2 == 0;
						if (flag9)
						{
							return 1;
						}
						return 0;
					}
					else
					{
						bool flag10 = !flag && !flag2;
						if (flag10)
						{
							int requiredLevel = a.RequiredLevel;
							int requiredLevel2 = b.RequiredLevel;
							bool flag11 = this._dataCenter.MapModel.OwnHeadquartersLevel == requiredLevel;
							bool flag12 = this._dataCenter.MapModel.OwnHeadquartersLevel == requiredLevel2;
							bool flag13 = !flag11 && flag12;
							if (flag13)
							{
								return -1;
							}
							bool flag14 = flag11 && !flag12;
							if (flag14)
							{
								return 1;
							}
							bool flag15 = requiredLevel < requiredLevel2;
							if (flag15)
							{
								return -1;
							}
							bool flag16 = requiredLevel > requiredLevel2;
							if (flag16)
							{
								return 1;
							}
							bool flag17 = count == 0 && count2 > 0;
							if (flag17)
							{
								return -1;
							}
							bool flag18 = count > 0 && count2 == 0;
							if (flag18)
							{
								return 1;
							}
							return 0;
						}
						else
						{
							result = 0;
						}
					}
				}
			}
			return result;
		}

		public MarketItemsComparer(IDataCenter dataCenter, Dictionary<string, MarketItemsComparer.CountType> typeCountLimitMap)
		{
			this._dataCenter = dataCenter;
			this._typeCountLimitMap = typeCountLimitMap;
		}

		private IDataCenter _dataCenter;

		private Dictionary<string, MarketItemsComparer.CountType> _typeCountLimitMap = new Dictionary<string, MarketItemsComparer.CountType>();

		public delegate int RequiredLevelHandler(string defType, int requiredCount);

		public struct CountType
		{
			public CountType(int _count, int _limit)
			{
				this.Count = _count;
				this.Limit = _limit;
			}

			public int Count;

			public int Limit;
		}
	}
}
