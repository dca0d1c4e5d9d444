/*
 * Moves a projectile from its start point to its end point in exactly the hit delay, either in a
 * straight line or along a parabola through a raised midpoint, and calls OnHit on arrival. When a
 * tail size is configured, Launch emits one particle on the attached ProjectileParticleSystem and
 * keeps the id it returns. Update then pushes the projectile's position for that id each frame.
 * Init must run before Launch, and Update does nothing until Launch.
 */
using Assets.Rambo.Utils;
using EditorShared;
using UnityEngine;
using Rambo.Battle.View;

namespace Rambo.Battle {
	public class ProjectileObject : ProjectileBase
	{
		[SerializeField] ConditionalFloat _parabolicHeight;
		[SerializeField] ConditionalFloat _tailSize;

		private float _speed;
		private float _curDistance;
		private float _maxDistance;
		private Vector4 _parabolicAbc;
		private Vector3 _dir;
		private bool _done;

		private Color32 _uniqueParticleColor;

		public override void Init( Vector3 startPos, Vector3 endPos, int hitDelay ) {
			base.Init(startPos, endPos, hitDelay);

			_dir = (endPos - _startPos).normalized;
			_maxDistance = (endPos - _startPos).magnitude;
			// Speed in units per second from a delay in milliseconds: 10 units over 500 ms gives
			// 1000 * 10 / 500 = 20.
			_speed = 1000f * _maxDistance / hitDelay;
			_done = false;
		}

		public override void Launch() {
			base.Launch();

			_curDistance = 0;

			if ( _parabolicHeight.Condition ) {
				// The apex sits above the midpoint at a height proportional to the distance: 10
				// units with a height factor of 0.3 puts it 3 units up.
				var top = _startPos + _dir * ( _maxDistance / 2f );
				top.y += _maxDistance * _parabolicHeight.Value;
				_parabolicAbc = ParabolicUtils.GetParabolicAbc(_startPos, top, _endPos);
			}

			if ( _tailSize.Condition ) {
				var emitParams = new ParticleSystem.EmitParams {
					startLifetime = _hitDelay,
					startSize = _tailSize.Value,
					position = _startPos,
					velocity = Vector3.zero,
					startColor = Color.white
				};

				if (_particleSystem != null)
				{
					// The tail particle lives as long as the flight, and the returned color is the
					// id used to move it later.
					_uniqueParticleColor = _particleSystem.Emit(emitParams);
				}
				else
				{
					Elravan.Log.Tracer.LogError("Particle system is undefined. Invoke SetParticles() before.", Elravan.Log.TagType.Battle);
				}
			}

			transform.forward = _dir;
		}

		public void Update()
		{
			if (_done || !_launched)
			{
				return;
			}

			// Progress as a fraction of the flight: 0.25 s into a 0.5 s delay gives 0.5, so the
			// projectile is halfway.
			var curTime = (Time.time - _shotTime) / _hitDelay;
			_done = curTime >= 1f;

			// Clamping to 1 places the final frame exactly on the end point before OnHit.
			curTime = _done ? 1 : curTime;
			_curDistance = curTime * _maxDistance;

			Vector3 curPos;
			Vector3 nextPos = Vector3.zero;
			if ( _parabolicHeight.Condition ) {
				curPos = ParabolicUtils.GetParabolicPosByLength(_startPos, _endPos, _parabolicAbc, _curDistance);
				// Sampling a point one frame's travel ahead gives the heading along the curve.
				nextPos = ParabolicUtils.GetParabolicPosByLength(_startPos, _endPos, _parabolicAbc, _curDistance + Time.smoothDeltaTime * _speed);
				transform.forward = (nextPos - curPos).normalized;
			} else {
				curPos = _startPos + _dir * _curDistance;
			}
			transform.position = curPos;

			if (_particleSystem != null && _tailSize.Condition)
			{
				_particleSystem.SetParticlePosition(_uniqueParticleColor, transform.position);
			}

			if ( _done ) {
				OnHit();
			}
		}
	}
}
