/*
 * Builds the live battle once the map prefabs and effect manager are ready. It creates the
 * visualizer, initialises the definitions and the global battle State, then wraps that state in a
 * BattleTool. Finally it unloads unused resources and statically batches the obstacles, and
 * Complete fires only when batching reports that it is done. The visualizer and tool are exposed
 * for the code that runs the battle.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Battle;
using evtedor.battle;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Initialization;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Views;
using UnityEngine;
using LocationProjectileType = Rambo.Battle.LocationProjectileType;

namespace Rambo.Battle.Initialization {
	public class InitBattleTask : ILoadingTask
	{
		private readonly ISharedLogic _logic;
		private readonly IBattleDataProvider _battleDataProvider;
		private readonly InitLocationEffectManagerTaskAsync _initEffectManagerTaskAsync;
		private readonly LoadMapItemPrefabsTask _loadMapItemPrefabsTask;
		private Dictionary<LocationProjectileType, LocationProjectileType> _projectileTypesSubstitution;

		public InitBattleTask(ISharedLogic logic, IBattleDataProvider battleDataProvider ,LoadMapItemPrefabsTask loadMapItemPrefabsTask, InitLocationEffectManagerTaskAsync initEffectManagerTaskAsync, Dictionary<LocationProjectileType, LocationProjectileType> projectileTypesSubstitution = null)
		{
			_projectileTypesSubstitution = projectileTypesSubstitution;
			_logic = logic;
			_battleDataProvider = battleDataProvider;
			_initEffectManagerTaskAsync = initEffectManagerTaskAsync;
			_loadMapItemPrefabsTask = loadMapItemPrefabsTask;
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		public int Weight
		{
			get
			{
				return 10;
			}
		}

		public string ErrorMsg { get; private set;}
		public float Progress { get { return -1; } }
		public string LoadingText { get { return null; } }
		public bool SendLoadingEvent { get; private set;}
		public string ErrorCode
		{
			get { return "BT"; }
		}

		public BattleVisualizer BattleVisualizer { get; private set; }
		public BattleTool BattleTool { get; private set; }

		public void Start()
		{
			// A computed substitution table is kept in the field, so a repeated Start reuses it.
			if(_projectileTypesSubstitution == null)
				_projectileTypesSubstitution = LocationEffectManager.GetProjectileTypesSubstitutions(_logic, _battleDataProvider.InitState);
			BattleVisualizer = new BattleVisualizer(_battleDataProvider.InitState.mapId, 
			                                        _loadMapItemPrefabsTask.MapItemPrefabs, 
				                                    _initEffectManagerTaskAsync.EffectManager, 
													_projectileTypesSubstitution);

			// Definitions are initialised before State.init receives them, and the visualizer is
			// passed in so that state changes can reach it.
			_battleDataProvider.Defs.init();
			evtedor.battle.State.init(_battleDataProvider.Defs, _battleDataProvider.InitState, BattleVisualizer);
			// The tool wraps the State's shared instance, so only one battle state exists at a
			// time.
			BattleTool = new BattleTool(_logic, evtedor.battle.State.instance) ;

			// The visualizer is given the tool only after the state exists, which closes the loop
			// between the two.
			BattleVisualizer.Init(BattleTool);
			
			ResourceStorage.Instance.UnloadUnused();
			// Batching runs asynchronously; Start returns before Complete, and Complete is raised
			// from the batcher's callback.
			StaticBatcher.Batch(
				GameObjectManager.Instance.GetParent(GoType.Obstacles),
				CompleteTask);
		}

		public void Stop()
		{
		}

		void CompleteTask()
		{
			if (Complete != null)
				Complete(this);
		}
	}
}
