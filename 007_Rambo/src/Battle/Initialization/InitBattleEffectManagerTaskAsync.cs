/*
 * Prepares the battle's visual effect manager by giving the shared location effect loader the
 * battle's definitions, preload results and loaded prefabs. Effects are placed under the battle
 * container. A projectile-type substitution table is used when given; otherwise one is computed
 * from the logic and the battle's initial state when the loader is created.
 */
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Common;
using Rambo.Battle.Initialization;
using Rambo.Initialization;
using Rambo.SharedLogic;

namespace Rambo.Battle.Initialization
{
	/// <summary>
	/// The passed tasks are stored here and handed to the loader; their results are expected to be
	/// ready by the time it uses them.
	/// </summary>
	public class InitBattleEffectManagerTaskAsync : InitLocationEffectManagerTaskAsync
	{
		private readonly ISharedLogic _logic;
		private readonly IBattleDataProvider _battleDataProvider;
		private readonly ExtractPreloadDataTask _extractDefsTask;
		private readonly LoadUnitPrefabsTask _loadUnitPrefabsTask;
		private readonly LoadMapItemPrefabsTask _loadMapItemPrefabsTask;
		private readonly lanvetor.rambo.defData.DefData _defs;
		private readonly Dictionary<LocationProjectileType, LocationProjectileType> _projectileTypesSubstitution;

		public InitBattleEffectManagerTaskAsync(
			ISharedLogic logic,
			IBattleDataProvider dataProvider,
			ExtractPreloadDataTask extractDefsTask,
			LoadUnitPrefabsTask loadUnitPrefabsTask,
			LoadMapItemPrefabsTask loadMapItemPrefabsTask,
			lanvetor.rambo.defData.DefData defs,
			Dictionary<LocationProjectileType, LocationProjectileType> projectileTypesSubstitution = null)
		{
			_logic = logic;
			_battleDataProvider = dataProvider;
			_extractDefsTask = extractDefsTask;
			_loadUnitPrefabsTask = loadUnitPrefabsTask;
			_loadMapItemPrefabsTask = loadMapItemPrefabsTask;
			_defs = defs;
			_projectileTypesSubstitution = projectileTypesSubstitution;
		}

		protected override GoType EffectsContainer
		{
			get { return GoType.Battle; }
		}

		protected override LocationEffectsLoader CreateLoader()
		{
			// The computed table is not stored, so each CreateLoader call without a supplied table
			// computes it again.
			var projectileTypesSubstitution = _projectileTypesSubstitution ??
			                                  LocationEffectManager.GetProjectileTypesSubstitutions(_logic, _battleDataProvider.InitState);

			return new BattleLocationEffectsLoader(
				_defs,
				_extractDefsTask,
				_loadUnitPrefabsTask,
				_loadMapItemPrefabsTask,
				projectileTypesSubstitution);
		}
	}
}
