/*
 * Describes one projectile type with string references to its projectile, particles, three
 * collision effects and two sounds, all exposed read-only. GetResources gathers the visual
 * references in a fixed order: projectile, particles, ground, unit, building. Sound names are
 * never included. _foldout is hidden from the inspector and is not read here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Battle {
	[System.Serializable]
	public class BattleProjectileSoftLink {
		[SerializeField]
		private LocationProjectileType _type;
		[SerializeField]
		string _projectile;
		[SerializeField]
		string _particles;
		[SerializeField]
		string _groundCollision;
		[SerializeField]
		string _unitCollision;
		[SerializeField]
		string _buildingCollision;
		[SerializeField]
		string _shotSound;
		[SerializeField]
		string _hitSound;
		[SerializeField]
		[HideInInspector]
		bool _foldout;
		public LocationProjectileType Type {
			get { return _type; }
		}
		public string Projectile {
			get { return _projectile; }
		}
		public string ProjectileParticles {
			get { return _particles; }
		}
		public string GroundCollision {
			get {
				return _groundCollision;
			}
		}

		public string UnitCollision {
			get {
				return _unitCollision;
			}
		}

		public string BuildingCollision {
			get {
				return _buildingCollision;
			}
		}
		public string ShotSound {
			get {
				return _shotSound;
			}
		}

		public string HitSound {
			get {
				return _hitSound;
			}
		}

		/// <summary>
		/// Null and empty strings are skipped and duplicates are kept, so a link with only a
		/// projectile and a unit collision yields two entries.
		/// </summary>
		public IEnumerable<string> GetResources() {
			List<string> result = new List<string>();

			if (!string.IsNullOrEmpty(_projectile)) {
				result.Add(_projectile);
			}

			if (!string.IsNullOrEmpty(_particles)) {
				result.Add(_particles);
			}

			if (!string.IsNullOrEmpty(_groundCollision)) {
				result.Add(_groundCollision);
			}

			if (!string.IsNullOrEmpty(_unitCollision)) {
				result.Add(_unitCollision);
			}

			if (!string.IsNullOrEmpty(_buildingCollision)) {
				result.Add(_buildingCollision);
			}

			return result;
		}
	}
}
