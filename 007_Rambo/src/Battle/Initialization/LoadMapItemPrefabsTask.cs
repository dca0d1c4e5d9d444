/*
 * Preloads every prefab needed by the battle's initial map objects and reports completion through
 * Complete. Start walks the init-state objects. For each distinct def, level and state it works
 * out a main prefab, an optional extra prefab and an optional destroyed prefab, and registers one
 * loader per prefab id in _loaders. Each asset callback runs OnLoaded, which gathers sounds and
 * projectile types, may queue a unit prefab for sniper towers, and removes its loader. The task
 * completes when _loaders is empty, so Projectiles is only fully populated once Complete has
 * fired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Resources;
using evtedor.battle;
using Rambo.Battle.View;
using Rambo.Common;
using Rambo.Common.Tasks;
using Rambo.Initialization;
using Rambo.Models;
using UnityEngine;

namespace Rambo.Battle.Initialization
{
	public class LoadMapItemPrefabsTask : ILoadingTask
	{
		private readonly IBattleDataProvider _battleDataProvider;
		/// <summary>
		/// Progress denominator; AddLoader raises it, so a sniper tower unit added mid-load widens
		/// the range.
		/// </summary>
		private int _loadersCount;
		/// <summary>
		/// Pending loaders keyed by prefab id, so a prefab shared by several objects or states is
		/// requested once; entries are removed as their assets arrive.
		/// </summary>
		private readonly Dictionary<string, IResource<GameObject>> _loaders = new Dictionary<string, IResource<GameObject>>();
		/// <summary>
		/// Projectile types seen on loaded prefabs; duplicates collapse according to
		/// LocationProjectileTypeEqualityComparer rather than default equality.
		/// </summary>
		private readonly HashSet<LocationProjectileType> _projectiles = new HashSet<LocationProjectileType>(new LocationProjectileTypeEqualityComparer());

        public LoadMapItemPrefabsTask(IBattleDataProvider battleDataProvider)
        {
			_battleDataProvider = battleDataProvider;
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		public int Weight { get { return 20; } }
		public float Progress { get; private set; }
		public string LoadingText { get { return null; } }
		public bool SendLoadingEvent { get; private set; }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "LMIP"; } }
		public IEnumerable<LocationProjectileType> Projectiles { get { return _projectiles; } }
		/// <summary>
		/// Prefab ids nested by object def, then level, then state, as built in Start.
		/// </summary>
		public Dictionary<string, Dictionary<int, Dictionary<string, MapItemPrefabs>>> MapItemPrefabs { get; private set; }
		public IEnumerable<string> BattleTypes { get; private set; }

		public void Start()
		{
			var mapItemPrefabs = new Dictionary<string, Dictionary<int, Dictionary<string, MapItemPrefabs>>>();
			var battleTypes = new List<string>();
			// Objects sharing a def, level and state are resolved only once; the nested
			// dictionaries are created on first sight so the state check can run.
			for (var i = 0; i < _battleDataProvider.InitState.objects.length; i++)
			{
				var mapObject = (ObjectState)_battleDataProvider.InitState.objects[i];
				if (!mapItemPrefabs.ContainsKey(mapObject.def))
				{
					mapItemPrefabs[mapObject.def] = new Dictionary<int, Dictionary<string, MapItemPrefabs>>();
				}
				if (!mapItemPrefabs[mapObject.def].ContainsKey(mapObject.level))
				{
					mapItemPrefabs[mapObject.def][mapObject.level] = new Dictionary<string, MapItemPrefabs>();
				}
				if (mapItemPrefabs[mapObject.def][mapObject.level].ContainsKey(mapObject.state))
				{
					continue;
				}
				var mapObjectDef = _battleDataProvider.Defs.objects.get(mapObject.def) as MapObjectDef;
				if (!battleTypes.Contains(mapObjectDef.battleType))
				{
					battleTypes.Add(mapObjectDef.battleType);
				}
				var mapObjectLevelDef = mapObjectDef.levels.get(mapObject.level) as MapObjectLevelDef;
				string prefabId, extraPrefabId;
				// Levels with a states table pick the prefab per object state; otherwise the
				// level's single prefab is used and there is no extra prefab.
				if (mapObjectLevelDef.states != null)
				{
					prefabId = (mapObjectLevelDef.states.get(mapObject.state) as MapObjectStateDef).prefab;
					extraPrefabId = (mapObjectLevelDef.states.get(mapObject.state) as MapObjectStateDef).extraPrefab;
				}
				else
				{
					prefabId = mapObjectLevelDef.prefab;
					extraPrefabId = null;
				}

				var mapId = _battleDataProvider.InitState.mapId;
				var mapDef = _battleDataProvider.Defs.maps.get(mapId) as MapDef;
				// Obstacle prefabs vary by terrain, so the id is rewritten from the current map's
				// terrain type before it is loaded and stored.
				if (mapObjectDef.battleType == "Obstacle")
				{
					prefabId = ObstacleModel.GetModifiedPrefabId(prefabId, mapDef.terrainType);
				}

				AddLoader(prefabId);
				if (extraPrefabId != null)
				{
					AddLoader(extraPrefabId);
				}
				if (mapObjectDef.destroyedPrefab != null)
				{
					AddLoader(mapObjectDef.destroyedPrefab);
				}
				// Add rather than the indexer is fine here because the state was checked absent
				// above.
				mapItemPrefabs[mapObject.def][mapObject.level].Add(mapObject.state, new MapItemPrefabs(prefabId, extraPrefabId, mapObjectDef.destroyedPrefab));
			}
			MapItemPrefabs = mapItemPrefabs;
			BattleTypes = battleTypes;
			// Replaces the running count kept by AddLoader with the number of distinct prefabs
			// collected.
			_loadersCount = _loaders.Count;
			if (_loadersCount > 0)
			{
				// Iterates a copy because OnLoaded removes from, and may add to, _loaders, which
				// would break enumeration of the live dictionary if a callback ran synchronously.
				IList<IResource<GameObject>> list = new List<IResource<GameObject>>(_loaders.Values);
				foreach (IResource<GameObject> loader in list)
				{
					loader.GetAsset(go => OnLoaded(go, loader));
				}
			}
			else if (Complete != null)
			{
				// With no map objects nothing is loaded, so Complete fires immediately.
				Complete(this);
			}
		}

		/// <summary>
		/// Disposes only loaders still pending; finished ones were already removed in OnLoaded.
		/// </summary>
		public void Stop()
		{
			foreach (var l in _loaders.Values)
			{
				l.Dispose();
			}
			_loaders.Clear();
		}

		/// <summary>
		/// Returns the existing loader for a known id so the same prefab is never requested twice.
		/// </summary>
		private IResource<GameObject> AddLoader(string prefabId)
		{
			if (_loaders.ContainsKey(prefabId))
			{
				return _loaders[prefabId];
			}
			var loader = ResourceStorage.Instance.Get<GameObject>(prefabId);
			_loaders.Add(prefabId, loader);
			_loadersCount++;
			return loader;
		}

		/// <summary>
		/// Shared handler for map prefabs and sniper tower units: a null asset is only logged, and
		/// its loader still counts as done so the task cannot stall.
		/// </summary>
		private void OnLoaded(GameObject go, IResource<GameObject> loader)
		{
			if (go != null)
			{
				CollectSounds(go);
				var attackVisualizers = go.GetComponents<AttackVisualizer>();
				if (attackVisualizers != null)
				{
					foreach (var attackVisualizer in attackVisualizers)
					{
						_projectiles.Add(attackVisualizer.ProjectileType);
					}
				}
				var mapItem = go.GetComponent<MapItem>();
				if (mapItem != null)
				{
					var sniperTower = mapItem as SniperTower;
					if (sniperTower != null)
					{
						// The unit loader is added before the current loader is removed below, so
						// _loaders never empties and Complete cannot fire before the tower's unit
						// has loaded.
						if (!_loaders.ContainsKey(sniperTower.BattleUnitPrefabId))
						{
							IResource<GameObject> unitLoader = AddLoader(sniperTower.BattleUnitPrefabId);
							unitLoader.GetAsset(towerUnit => OnLoaded(towerUnit, unitLoader));
						}
					}
				}
			}
			else
			{
				Tracer.LogError("prefab is null for " + loader.ResourceName, TagType.LOADING);
			}

			if (_loaders.ContainsValue(loader))
			{
				_loaders.Remove(_loaders.First(kvp => kvp.Value == loader).Key);
			}
			// Example: 4 loaders with 3 still pending gives 1 - 3/4 = 0.25.
			Progress = 1f - _loaders.Count / (float)_loadersCount;
			if (_loaders.Count == 0 && Complete != null)
			{
				Complete(this);
			}
		}

		/// <summary>
		/// Passes sound names from ViewData, AudioData and SkinMeshAnimator components to the audio
		/// bundle loader; each is checked independently, so a prefab with several contributes all
		/// of them.
		/// </summary>
		private void CollectSounds(GameObject gameObject)
		{
			var viewData = gameObject.GetComponent<ViewData>();
			if (viewData != null)
			{
				HashSet<string> battleSounds = viewData.BattleAudio.GetSoundsList();
				Elravan.Audio.RamboAudioBundleLoader.Instance.CollectBattleSounds(battleSounds);
			}

			var taskViewData = gameObject.GetComponent<AudioData>();
			if (taskViewData != null)
			{
				HashSet<string> battleSounds = taskViewData.GetSoundsList();
				Elravan.Audio.RamboAudioBundleLoader.Instance.CollectBattleSounds(battleSounds);
			}

			var skinMeshAnimator = gameObject.GetComponent<Rambo.Battle.Visualization.SkinMeshAnimator>();
			if (skinMeshAnimator != null)
			{
				HashSet<string> battleSounds = skinMeshAnimator.GetSoundsList();
				Elravan.Audio.RamboAudioBundleLoader.Instance.CollectBattleSounds(battleSounds);
			}
		}
	}
}
