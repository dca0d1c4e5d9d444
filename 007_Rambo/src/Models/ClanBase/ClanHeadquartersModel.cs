/*
 * Models the clan headquarters as a resource storage item that lists new items unlocked by its
 * next level. For an upgrade view with a next level, the details list is cut down to its first
 * entry. The unlock list covers the clan defense, economy and support market types.
 */
using System.Collections.Generic;
using Rambo.Extension;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Elravan.Common;
using Elravan.Rambo.Resources;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models.ClanBase
{
	public class ClanHeadquartersModel : ResStorageBaseModel<ClanHeadquartersDef, HeadquartersLevelDef>, INewItemsContainable
	{
		#region Constructors

		public ClanHeadquartersModel(MapItem item, ClanHeadquartersDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}

		#endregion //Constructors

		#region Public members

		public bool UseStateView => false;

		public override List<ItemDetailsEntry> GetDetailsInfo(bool upgrade)
		{
			var infoList = base.GetDetailsInfo(upgrade);

			// Only the first base entry is kept when an upgrade is shown and a next level exists;
			// otherwise the full list is returned.
			if (upgrade && Level + 1 < Def.levels.Length)
			{
				return new List<ItemDetailsEntry>
				{
					infoList[0]
				};
			}

			return infoList;
		}

		#endregion //Public members
		
		public List<NextLevelItemEntry> GetNewLevelItems()
		{
			// Returns null at the last level, where no next level exists.
			if (Level + 1 >= MapItemDef.levels.Length)
			{
				return null;
			}

			var items = MapItemDef.GetNewLevelItems(
				new[] { MarketType.ClanDefense, MarketType.ClanEconomy, MarketType.ClanSupport }, Level, _sharedLogic.Defs);
			// Sorted in place using the entries' own ordering.
			items.Sort();
			return items;
		}
	}
}
