/*
 * Defensive map object that shoots at a target and turns its gun while idle. A RotateGun coroutine
 * chain runs from Start. After a delay it aims at a random point between the deploy edges if they
 * were set, or else turns by a random angle in either direction. It then waits while a target is
 * present and schedules itself again after a random delay. Update keeps aiming at the current
 * target. Both skip rotation while _freeze is set or the object is being built or upgraded.
 */
using System;
using System.Collections;
using Elravan.Resources;
using Rambo.Fx;
using JetBrains.Annotations;
using Rambo.Battle.Visualization;
using UnityEngine;

namespace Rambo.Battle.View
{
	public class DefenseMapItem : MapItem
	{
		[SerializeField] protected float _minRotateDelay = 6f;
		[SerializeField] protected float _maxRotateDelay = 10f;

		[SerializeField] protected float _minRotateAngle = 20f;
		[SerializeField] protected float _maxRotateAngle = 50f;

		[SerializeField] protected AttackVisualizer _attackVisualizer;
		[SerializeField] protected LookAtControllerBase _lookAtController;
		[SerializeField] protected AnimatorBase _animator;

		protected Transform _target;
		protected Collider _targetCollider;

		private bool _isUpgrading;

		protected Vector3? _leftEdge = null;
		protected Vector3? _rightEdge = null;

		protected bool IsRotationLocked => _freeze != null || _isUpgrading;

		private void Start()
		{
			StartCoroutine(RotateGun(0f));
		}

		public void SetDeployEdges(Vector3 leftEdge, Vector3 rightEdge)
		{
			_leftEdge = leftEdge;
			_rightEdge = rightEdge;
		}

		public override void Init(LocationEffectManager effectManager, HealthBar healthBar, evtedor.battle.MapObjectDef def, int level, string stateId, bool battle = false)
		{
			base.Init(effectManager, healthBar, def, level, stateId, battle);
			if (_attackVisualizer != null)
				_attackVisualizer.Init(effectManager);

			// The building and upgrade states lock rotation until Init runs again with another
			// state.
			_isUpgrading = stateId == "building" || stateId == "upgrade";
		}

		/// <summary>
		/// Losing the target clears the collider and stops the animation; a new target's
		/// BoxCollider becomes the aim for MakeShot.
		/// </summary>
		public override void SetTarget([CanBeNull] Transform target)
		{
			_target = target;
			if (target == null)
			{
				_targetCollider = null;
				if (_animator != null)
					_animator.StopAnimation();
			}
			else
				_targetCollider = target.GetComponent<BoxCollider>();
		}

		public virtual void MakeShot(GameObject target, LocationEffectDamageType type, int hitDelay)
		{
			if (_animator != null)
				_animator.PlayAnimation(AnimationType.Fire);

			if (_targetCollider != null && _attackVisualizer != null)
			{
				// Casts a ray from the effect position toward the collider's centre to find where
				// the shot meets its surface; when the ray misses, no shot is shown.
				var direction = (_targetCollider.bounds.center - _attackVisualizer.EffectPos).normalized;
				var ray = new Ray(_attackVisualizer.EffectPos, direction);

				RaycastHit hitInfo;
				if (_targetCollider.Raycast(ray, out hitInfo, Mathf.Infinity))
				{
					MakeShot(hitInfo.point, type, hitDelay);
				}
			}
			else
				Elravan.Log.Tracer.LogWarning("Can't find target collider on BeginAttack for object : " + gameObject.name,
					Elravan.Log.TagType.Battle);
		}

		public virtual void MakeShot(Vector3 pos, LocationEffectDamageType type, int hitDelay)
		{
			if (_animator != null)
				_animator.PlayAnimation(AnimationType.Fire);

			if (_attackVisualizer != null)
				_attackVisualizer.VisualizeShot(pos, hitDelay, type);
		}

		protected virtual IEnumerator RotateGun(float delay)
		{
			yield return new WaitForSeconds(delay);

			if (_lookAtController != null && !IsRotationLocked)
			{
				if (_leftEdge.HasValue && _rightEdge.HasValue)
				{
					var deltaEdges = _leftEdge.Value - _rightEdge.Value;
					// Picks a uniformly random point on the segment from the right edge to the
					// left edge.
					var pos = _rightEdge.Value + deltaEdges.normalized * UnityEngine.Random.Range(0f, deltaEdges.magnitude);
					_lookAtController.LookAt(pos);
				}
				else
				{
					var deltaY = UnityEngine.Random.Range(_minRotateAngle, _maxRotateAngle);
					// Range with integer bounds excludes the upper bound, so this yields 0 or 1,
					// which maps to -1 or +1 to pick the turning direction.
					var dir = UnityEngine.Random.Range(0, 2) * 2 - 1;
					_lookAtController.Rotate(dir * deltaY);
				}
			}

			// Rotate without target.
			while (_target != null)
				yield return null;
			// Each call starts the next one before it ends, so a single chain runs for the
			// object's lifetime.
			StartCoroutine(RotateGun(UnityEngine.Random.Range(_minRotateDelay, _maxRotateDelay)));
		}

		public virtual void Update()
		{
			if (_target == null)
				return;

			if (_lookAtController != null && !IsRotationLocked)
				_lookAtController.LookAt(_target.position);
		}
	}
}
