/*
 * Preloads the transport, unit and hero prefabs listed by a preceding ExtractPreloadDataTask,
 * gathering their sounds and projectile types. Complete fires once every asset callback has
 * arrived. Start resolves unit and hero defs to prefab ids, queues one loader per entry and
 * requests all assets. Each callback logs null assets, removes its loader and updates Progress.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Resources;
using evtedor.battle;
using Rambo.Common;
using Rambo.Common.Tasks;
using Rambo.Initialization;
using UnityEngine;

namespace Rambo.Battle.Initialization
{
	public class LoadUnitPrefabsTask : ILoadingTask
	{
		private readonly IBattleDataProvider _battleDataProvider;
		/// <summary>
		/// Must have finished before Start, since its Transports, UnitDefIds and HeroDefIds lists
		/// decide what is loaded.
		/// </summary>
		private readonly ExtractPreloadDataTask _preloadDataTask;
		private int _loadersCount;
		/// <summary>
		/// Unlike the map task, this is a plain list with no dedup by prefab id; each entry is
		/// removed when its asset arrives.
		/// </summary>
		private readonly List<IResource<GameObject>> _loaders = new List<IResource<GameObject>>();
		private readonly HashSet<LocationProjectileType> _projectiles = new HashSet<LocationProjectileType>(new LocationProjectileTypeEqualityComparer());

		public LoadUnitPrefabsTask(IBattleDataProvider battleDataProvider, ExtractPreloadDataTask preloadDataTask) { _battleDataProvider = battleDataProvider; _preloadDataTask = preloadDataTask; }
		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		public int Weight { get { return 20; } }
		public float Progress { get; private set; }
		public string LoadingText { get { return null; } }
		public bool SendLoadingEvent { get; private set; }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "LUP"; } }
		public IEnumerable<LocationProjectileType> Projectiles { get { return _projectiles; } }

		public void Start()
		{
			// Transport entries are already prefab ids, while unit and hero entries are def ids
			// resolved to a prefab below; hero defs come from the heroes table but are cast to
			// UnitDef.
			foreach (string transportId in _preloadDataTask.Transports)
			{
				_loaders.Add(ResourceStorage.Instance.Get<GameObject>(transportId));
			}
			foreach (string unitDefId in _preloadDataTask.UnitDefIds)
			{
				var unitDef = _battleDataProvider.Defs.units.get(unitDefId) as UnitDef;
				_loaders.Add(ResourceStorage.Instance.Get<GameObject>(unitDef.prefab));
			}
			foreach (string heroDefId in _preloadDataTask.HeroDefIds)
			{
				var heroDef = _battleDataProvider.Defs.heroes.get(heroDefId) as UnitDef;
				_loaders.Add(ResourceStorage.Instance.Get<GameObject>(heroDef.prefab));
			}
			_loadersCount = _loaders.Count;
			if (_loadersCount > 0)
			{
				// Callbacks remove from _loaders, so the enumeration runs over a copy.
				IList<IResource<GameObject>> list = new List<IResource<GameObject>>(_loaders);
				foreach (IResource<GameObject> loader in list)
				{
					loader.GetAsset(go =>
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
						}
						else
						{
							// A missing prefab is logged but still removed, so one bad asset does
							// not block completion.
							Tracer.LogError("prefab is null for " + loader.ResourceName, TagType.LOADING);
						}

						if (_loaders.Contains(loader))
						{
							_loaders.Remove(loader);
						}
						// Example: 5 loaders with 2 pending gives 1 - 2/5 = 0.6.
						Progress = 1f - _loaders.Count / (float)_loadersCount;
						if (_loaders.Count == 0 && Complete != null)
						{
							Complete(this);
						}
					});
				}
			}
			else if (Complete != null)
			{
				// Nothing to load, so the task completes at once.
				Complete(this);
			}
		}

		/// <summary>
		/// Same sound gathering as for map items, but reads UnitView's BattleAudio instead of
		/// ViewData.
		/// </summary>
		private void CollectSounds(GameObject gameObject)
		{
			var skinMeshAnimator = gameObject.GetComponent<Rambo.Battle.Visualization.SkinMeshAnimator>();
			if (skinMeshAnimator != null)
			{
				HashSet<string> battleSounds = skinMeshAnimator.GetSoundsList();
				Elravan.Audio.RamboAudioBundleLoader.Instance.CollectBattleSounds(battleSounds);
			}

			var viewData = gameObject.GetComponent<View.UnitView>();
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
		}

		/// <summary>
		/// Disposes only loaders whose assets have not arrived yet.
		/// </summary>
		public void Stop()
		{
			foreach (var loader in _loaders)
			{
				loader.Dispose();
			}
			_loaders.Clear();
		}
	}
}
