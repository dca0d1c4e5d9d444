/*
 * Flamethrower that stays hidden until it has a target. A new target plays Popup once and cancels
 * any pending hide. Losing the target stops the gun's rotation and starts a coroutine that plays
 * Hide after the definition's attackWaitTime, which is given in milliseconds. Outside a fight,
 * Awake shows the Idle animation.
 */
using System.Collections;
using Rambo.Battle.Visualization;
using UnityEngine;

namespace Rambo.Battle.View
{
	public class HiddenFlamethrower : DefenseMapItem
	{
		private IEnumerator _hide;
		private bool _shown;
		private evtedor.battle.MapObjectDef _def;

		public override void Init(LocationEffectManager effectManager, Rambo.Fx.HealthBar healthBar, evtedor.battle.MapObjectDef def, int level, string stateId, bool battle = false)
		{
			base.Init(effectManager, healthBar, def, level, stateId, battle);
			_lookAtController.StopRotation();
			_def = def;
		}

		protected override void Awake()
		{
			base.Awake();
			if (!GameStateTools.IsFight(GameStateManager.GameState))
			{
				_animator.PlayAnimation(AnimationType.Idle, null, false);
			}
		}

		private IEnumerator HideFlamegun()
		{
			// Milliseconds to seconds: 1500 waits 1.5 s.
			yield return new WaitForSeconds((float)_def.attackWaitTime / 1000);
			_shown = false;
			_animator.PlayAnimation(AnimationType.Hide, null, false);
		}

		public override void SetTarget(Transform target)
		{
			_target = target;
			if (target == null)
			{
				_targetCollider = null;
				// Each loss of target replaces any pending hide coroutine with a new one.
				if (_hide != null)
				{
					StopCoroutine(_hide);
				}
				_hide = HideFlamegun();
				StartCoroutine(_hide);
				_lookAtController.StopRotation();
			}
			else
			{
				if (_hide != null)
				{
					StopCoroutine(_hide);
				}

				// _shown keeps Popup from replaying when the target changes while the gun is
				// already up.
				if (!_shown)
				{
					_animator.PlayAnimation(AnimationType.Popup, null, false);
					_shown = true;
				}
				_targetCollider = target.GetComponent<BoxCollider>();
			}
		}

		protected override void OnDestroy()
		{
			_hide = null;
			// Stops the hide coroutine before the base class tears down.
			StopAllCoroutines();
			base.OnDestroy();
		}
	}
}
