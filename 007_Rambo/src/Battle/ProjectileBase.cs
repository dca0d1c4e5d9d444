/*
 * Base behaviour for pooled battle projectiles. Init stores the start point, end point and hit
 * delay and shows the object, and Launch records the shot time, but only after Init has run.
 * Subclasses call OnHit when the flight ends, which returns the object to its pool or destroys it,
 * depending on the serialized _reuse flag.
 */
using Rambo.Common.Pool;
using Elravan.Log;
using UnityEngine;

namespace Rambo.Battle {
	public class ProjectileBase : PoolableMonoBehaviour
	{
		[SerializeField] bool _reuse;

		protected Vector3 _startPos;
		protected Vector3 _endPos;
		protected float _hitDelay;
		protected bool _inited;
		protected bool _launched;
		protected float _shotTime;
		protected ProjectileParticleSystem _particleSystem;

		private bool _isDisposed;

		public bool Reuse
		{
			get { return _reuse; }
		}

		public bool IsParticlesInited => _particleSystem != null;

		public void SetParticles(ProjectileParticleSystem prtclSystem) {
			_particleSystem = prtclSystem;
		}

		virtual public void Init( Vector3 startPos, Vector3 endPos, int hitDelay ) {
			_startPos = startPos;
			_endPos = endPos;
			// For example, 500 becomes 0.5, the same unit as Time.time, which subclasses compare
			// against.
			_hitDelay = hitDelay / 1000f; // ms to s
			_inited = true;
			gameObject.SetActive( true );
		}

		virtual public void Launch() {
			if ( !_inited ) {
				Tracer.LogWarning("Call ProjectileBase Launch before Init", Elravan.Log.TagType.Battle);
				return;
			}

			_launched = true;
			_shotTime = Time.time;
		}

		override public void Deinit() {
			gameObject.SetActive(false);
		}

		protected void OnHit() {
			if ( Reuse ) {
				ReturnToPool();
			} else {
				Destroy( gameObject );
			}
		}

		/// <summary>
		/// Destroys the particle system object paired with this projectile and drops the reference,
		/// so IsParticlesInited turns false.
		/// </summary>
		protected override void OnDispose() {
			if (_particleSystem != null) {
				_particleSystem.transform.SetParent(null);
				Destroy(_particleSystem.gameObject);
				_particleSystem = null;
			}
		}
	}
}
