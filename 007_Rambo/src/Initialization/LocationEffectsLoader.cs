/*
 * Collects effect prefabs for a location and loads them, reporting progress to a listener. The
 * public LoadEffects builds a LoadConfiguration around the manager, lets the subclass fill it
 * through SetupLoaderConfiguration, and then requests every gathered resource. Each loaded prefab
 * that carries a LocationEffect has its sounds passed to the audio bundle loader. The listener
 * gets progress after each callback and Completed once all callbacks have arrived.
 */
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Battle;
using Rambo.Battle.Fx;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Initialization
{
	public abstract class LocationEffectsLoader
	{
		protected LocationEffectsLoader(DefData defs)
		{
			Defs = defs;
		}

		#region Public of protected things

		protected DefData Defs { get; private set; }

		protected abstract void SetupLoaderConfiguration(LoadConfiguration configuration);

		#endregion Public of protected things

		#region Additional calsses

		/// <summary>
		/// Accumulates the resources to load. Duplicate entries are not filtered, so each one is
		/// requested and counted separately.
		/// </summary>
		protected class LoadConfiguration
		{
			private readonly LocationEffectManager _manager;
			private readonly IList<IResource<GameObject>> _loaders = new List<IResource<GameObject>>();

			public LoadConfiguration(LocationEffectManager manager)
			{
				_manager = manager;
			}

			/// <summary>
			/// Optional map applied in AddProjectile before lookup; it is one level only, so a
			/// substituted type is not looked up in the map again.
			/// </summary>
			public Dictionary<LocationProjectileType, LocationProjectileType> ProjectileTypesSubstitution { get; set; }

			/// <summary>
			/// Adds every resource in the bundle that contains the effect's prefab, not just the
			/// prefab itself; an effect with a null or empty prefab name adds nothing.
			/// </summary>
			public void AddEffect(LocationEffectType effectType)
			{
				var effectPrefabName = _manager.GetEffectPrefab(effectType);
				if (string.IsNullOrEmpty(effectPrefabName))
					return;

				var bundleName = ResourceStorage.Instance.GetBundleByResourceName(effectPrefabName);
				var resourcesList = ResourceStorage.Instance.GetBundleResourcesList(bundleName);
				foreach (var resource in resourcesList)
				{
					_loaders.Add(ResourceStorage.Instance.Get<GameObject>(resource));
				}
			}

			/// <summary>
			/// Swaps the type through the substitution map when it has an entry, then queues each
			/// prefab the manager lists for it; a null prefab set adds nothing.
			/// </summary>
			public void AddProjectile(LocationProjectileType projectile)
			{
				var resultType = (ProjectileTypesSubstitution != null && ProjectileTypesSubstitution.ContainsKey(projectile))
						? ProjectileTypesSubstitution[projectile]
						: projectile;

				var effects = _manager.GetProjectilePrefabs(resultType);
				if (effects != null)
				{
					foreach (var effect in effects.GetResources())
					{
						_loaders.Add(ResourceStorage.Instance.Get<GameObject>(effect));
					}
				}
			}

			/// <summary>
			/// Sends the manager's sound list straight to the audio loader; nothing is added to the
			/// loaders.
			/// </summary>
			public void CollectBattleSounds()
			{
				var sounds = _manager.GetSoundsList();
				Elravan.Audio.RamboAudioBundleLoader.Instance.CollectBattleSounds(sounds);
			}

			public ICollection<IResource<GameObject>> GetLoaders()
			{
				return _loaders;
			}
		}

		#endregion Additional calsses

		#region Loading logic

		/// <summary>
		/// Requests every loader's asset and counts callbacks down. With no loaders, Completed
		/// fires at once and ProgressChanged is never called.
		/// </summary>
		private static void LoadEffects(ICollection<IResource<GameObject>> loaders, ILoadingListener listener)
		{
			var loadersCount = loaders.Count;
			if (loadersCount == 0)
			{
				listener.Completed();
				return;
			}

			var counter = loadersCount;

			loaders.ForEach(loader => loader.GetAsset(go =>
			{
				if (go != null)
				{
					var locationEffect = go.GetComponent<LocationEffect>();
					if (locationEffect != null)
					{
						Elravan.Audio.RamboAudioBundleLoader.Instance.CollectBattleSounds(locationEffect.GetSoundsList());
					}
				}
				else
				{
					// A missing prefab is still counted below, so completion is reached even when
					// some loads fail.
					Tracer.LogError("prefab is null for " + loader.ResourceName);
				}

				counter--;
				// Progress is the finished fraction: with 4 loaders, the first callback leaves
				// counter at 3 and reports 1 - 3/4 = 0.25.
				listener.ProgressChanged(1 - (counter / (float)loadersCount));
				if (counter == 0)
				{
					listener.Completed();
				}
			}));
		}

		/// <summary>
		/// The configuration is built fresh each call, so resources gathered by earlier calls are
		/// not reused.
		/// </summary>
		public void LoadEffects(LocationEffectManager manager, ILoadingListener listener)
		{
			var config = new LoadConfiguration(manager);
			SetupLoaderConfiguration(config);
			LoadEffects(config.GetLoaders(), listener);
		}

		#endregion Loading logic
	}
}
