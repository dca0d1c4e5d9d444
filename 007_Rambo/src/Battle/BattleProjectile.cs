/*
 * Builds a bundle of projectile prefab components and sound names from a soft link, looking up
 * each prefab by name in the preloaded resource storage. Create is the only way to get an
 * instance. A prefab that is not found leaves its property null rather than failing.
 */
using Elravan.Common;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Battle.Fx;
using System;
using UnityEngine;

namespace Rambo.Battle
{
	public class BattleProjectile
	{
		private BattleProjectile() { }

		public ProjectileBase Projectile { get; private set; }
		public ProjectileParticleSystem ProjectileParticles { get; private set; }
		public LocationEffect GroundCollision { get; private set; }
		public LocationEffect UnitCollision { get; private set; }
		public LocationEffect BuildingCollision { get; private set; }

		public string ShotSound { get; private set; }
		public string HitSound { get; private set; }

		public static BattleProjectile Create(BattleProjectileSoftLink projectileLink)
		{
			if (projectileLink != null)
			{
				var projectile = GetComponent<ProjectileBase>(projectileLink.Projectile);
				var projectileParticles = GetComponent<ProjectileParticleSystem>(projectileLink.ProjectileParticles);
				var groundCollision = GetComponent<LocationEffect>(projectileLink.GroundCollision);
				var unitCollision = GetComponent<LocationEffect>(projectileLink.UnitCollision);
				var buildingCollision = GetComponent<LocationEffect>(projectileLink.BuildingCollision);

        // Fails only when none of the five prefabs resolved. A partly resolved link still yields
        // an object, with the unresolved parts null.
        if (projectile == null && projectileParticles == null && groundCollision == null
					&& unitCollision == null && buildingCollision == null)
				{
					Tracer.LogError(string.Format("battle particle {0} was not preloaded", projectileLink.Type), TagType.BattleResource);
					return null;
				}

				return new BattleProjectile
				{
					Projectile = projectile,
					ProjectileParticles = projectileParticles,
					GroundCollision = groundCollision,
					UnitCollision = unitCollision,
					BuildingCollision = buildingCollision,
					ShotSound = projectileLink.ShotSound,
					HitSound = projectileLink.HitSound
        };
			}
			// A null link also yields null, without logging.
			return null;
		}

		private static T GetAsset<T>(string resourceName) where T : UnityEngine.Object
		{
			var resContainer = ResourceStorage.Instance.Get<T>(resourceName);
			if (resContainer != null)
			{
				return resContainer.Asset;
			}
			return null;
		}

		/// <summary>
		/// Resolves the named GameObject asset, then its component of type T. Returns null if
		/// either the asset or the component is not found.
		/// </summary>
		private static T GetComponent<T>(string resourceName) where T : Component
		{
			var go = GetAsset<GameObject>(resourceName);
			if (go != null)
			{
				return go.GetComponent<T>();
			}
			return null;
		}
	}
}
