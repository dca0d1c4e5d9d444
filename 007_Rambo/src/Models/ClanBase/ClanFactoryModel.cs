/*
 * Models the clan factory, a resource generator whose state display depends on the clan's last
 * factory time. Its constructor copies the item's state and subscribes to that clan value, and
 * Dispose removes the subscription. It also sends isotope speed-ups to the server and works out
 * their cost from the clan tick timeout and the current level.
 */
using Rambo.Extension;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Elravan.Common;
using Elravan.Rambo.Resources;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models.ClanBase
{
	public class ClanFactoryModel : ResGeneratorModel
	{
		#region Constructors

		public ClanFactoryModel(MapItem item, ClanFactoryDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
			State = item.state;
			
			if (_sharedLogic.Clan != null)
			{
				_sharedLogic.Clan.lastFactoryTimeChanged += OnLastFactoryTimeChanged;
			}
		}

		#endregion //Constructors

		#region Used From Code

		public override void Dispose()
		{
			base.Dispose();
			
			if (_sharedLogic.Clan != null)
			{
				_sharedLogic.Clan.lastFactoryTimeChanged -= OnLastFactoryTimeChanged;
			}
		}
		
		public void SpeedUpIsotopes(int count)
		{
			_sharedLogic.ServerCommands.SpeedUpFactory(ItemId, count);
		}

		/// <summary>
		/// The wait time is the count times the clan factory tick timeout, truncated to int: 3 at
		/// 600 gives 1800. Only the "real" resource is scaled by the level's multiplier and
		/// truncated, so 50 at 1.5 becomes 75.
		/// </summary>
		public PlayerResources GetIsoSpeedUpCost(int speedUpCount)
		{
			var waitTime = (int)(speedUpCount * _sharedLogic.Defs.clan.factoryTickTimeout);
			var costDict = _sharedLogic.Queries.GetSpeedUpCost(waitTime, waitTime, "clansSpeedups");

			var resources = PlayerResources.Create(costDict);

			var def = _sharedLogic.Defs.mapItems[DefId];
			var levelDef = (lanvetor.rambo.defData.ClanFactoryLevelDef)(object) def.levels[Level];
			var costMultiplier = levelDef.speedUpCostMultiplier;

			resources.SetResource("real", (int)(resources["real"] * costMultiplier));

			return resources;
		}

		#endregion //Used From Code

		#region Private members

		private void OnLastFactoryTimeChanged(double? time)
		{
			// Raises the state change again with the unchanged state so that listeners refresh.
			OnStateChanged(State);
		}
		#endregion //Private members
	}
}
