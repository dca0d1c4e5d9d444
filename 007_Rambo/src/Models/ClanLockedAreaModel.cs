/*
 * Models a clan locked area as a map item that is opened by upgrading it. Upgrade runs the
 * purchase flow for the upgrade cost and then calls the base upgrade.
 */
using Rambo.Extension;
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Elravan.Common;
using Elravan.Rambo.Resources;
using evtedor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Services.ViewServices;
using Rambo.Tools;

namespace Rambo.Models
{
	public class ClanLockedAreaModel : MapItemModel<LockedAreaDef, LockedAreaLevelDef>
	{
		public ClanLockedAreaModel(MapItem item, LockedAreaDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}

		public void Upgrade(IGuiManager guiManager)
		{
			_mapItemLocation.ProcessPurchasing(GetUpgradeCost(), true, guiManager,
				(bool enough, bool builders) =>
				{
					Upgrade(false, false, null);
				});
		}

		/// <summary>
		/// Only the level limit is checked: with 3 levels, Level 1 gives true and Level 2 gives
		/// false.
		/// </summary>
		public override bool CanUpgrade(bool checkEnoughResources = true)
		{
			if (Level + 1 < Def.levels.Length)
			{
				return true;
			}
			return false;
		}

	}
}
