/*
 * Orders market entries by the count and limit stored for their def type in the map it is given,
 * so every def type being sorted needs an entry there. Types still under their limit come first,
 * ordered by higher marketWeight and then by having none built. Types at or over the limit follow:
 * entries whose required level differs from the own headquarters level come before those that
 * match it, then lower required level wins, then none built.
 */
using System.Collections.Generic;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers
{
	public class MarketItemsComparer : IComparer<MarketElementData>
	{
		public int Compare(MarketElementData a, MarketElementData b)
		{
			MapItemDef defA = a.Def;
			MapItemDef defB = b.Def;
			int countA = this._typeCountLimitMap[defA.type].Count;
			int limitA = this._typeCountLimitMap[defA.type].Limit;
			int countB = this._typeCountLimitMap[defB.type].Count;
			int limitB = this._typeCountLimitMap[defB.type].Limit;
			bool aUnderLimit = countA < limitA;
			bool bUnderLimit = countB < limitB;
			int result;
			if (aUnderLimit && !bUnderLimit)
			{
				result = -1;
			}
			else
			{
				if (!aUnderLimit && bUnderLimit)
				{
					result = 1;
				}
				else
				{
					if (aUnderLimit && bUnderLimit)
					{
						int weightA = defA.marketWeight.GetValueOrDefault(0);
						int weightB = defB.marketWeight.GetValueOrDefault(0);
						if (weightA > weightB)
						{
							return -1;
						}
						if (weightA < weightB)
						{
							return 1;
						}
						// With equal weights, a type with none built sorts ahead of one already
						// built.
						if (countA == 0 && countB > 0)
						{
							return -1;
						}
						if (countA > 0 && countB == 0)
						{
							return 1;
						}
						return 0;
					}
					else
					{
						if (!aUnderLimit && !bUnderLimit)
						{
							int requiredLevelA = a.RequiredLevel;
							int requiredLevelB = b.RequiredLevel;
							// Example with own headquarters level 5: an entry requiring 7 sorts
							// before one requiring 5, because only the second matches.
							bool aAtHeadquartersLevel = this._dataCenter.MapModel.OwnHeadquartersLevel == requiredLevelA;
							bool bAtHeadquartersLevel = this._dataCenter.MapModel.OwnHeadquartersLevel == requiredLevelB;
							if (!aAtHeadquartersLevel && bAtHeadquartersLevel)
							{
								return -1;
							}
							if (aAtHeadquartersLevel && !bAtHeadquartersLevel)
							{
								return 1;
							}
							if (requiredLevelA < requiredLevelB)
							{
								return -1;
							}
							if (requiredLevelA > requiredLevelB)
							{
								return 1;
							}
							if (countA == 0 && countB > 0)
							{
								return -1;
							}
							if (countA > 0 && countB == 0)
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

		/// <summary>
		/// A snapshot of how many map items of a type exist and the limit for that type, taken by
		/// MarketElementsContent.Filter.
		/// </summary>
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
