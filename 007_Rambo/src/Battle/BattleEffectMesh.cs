/*
 * Plays one or two mesh animations as a location effect and tracks whether the effect is running.
 * Init subscribes to the main animator's completion and OnDestroy unsubscribes. Start restarts an
 * effect that is already running. The flag is cleared by Stop or when the main animation finishes,
 * and in that second case the object can also be deactivated.
 */
using haxe.root;
using Elravan.Log;
using Rambo.Battle.Fx;
using Rambo.Battle.Visualization;
using UnityEngine;

namespace Rambo.Battle {
	public class BattleEffectMesh : Fx.LocationEffect {
		[SerializeField]
		protected EffectMeshAnimator _meshAnimator;
		[SerializeField]
		protected EffectMeshAnimator _extraMeshAnimator;
		[SerializeField]
		private bool _disableOnDone;
		private bool _effectEnabled = false;

		public override void Init(evtedor.battle.State state, Array args, evtedor.battle.IFxDataProvider fxDataProvider) {
			base.Init(state, args, fxDataProvider);
			if (_meshAnimator != null) {
				_meshAnimator.OnDone += OnAnimDone;
			}
		}

		/// <summary>
		/// If no main animator is set, it logs and returns before activating the object, so the
		/// effect never becomes enabled. The extra animator is optional.
		/// </summary>
		public override void StartEffect() {
			base.StartEffect();
			if (_effectEnabled) {
				StopEffect();
			}
			if (_meshAnimator == null) {
				Tracer.LogError("BattleEffectMesh has no ShootMeshAnimator Component");
				return;
			}
			base.gameObject.SetActive(true);
			_effectEnabled = true;
			_meshAnimator.BeginAnimation();
			if (_extraMeshAnimator != null) {
				_extraMeshAnimator.BeginAnimation();
			}
		}

		/// <summary>
		/// Once the main animation has finished on its own the flag is already false, so a later
		/// Stop only logs a warning.
		/// </summary>
		public override void StopEffect() {
			base.StopEffect();
			if (!_effectEnabled) {
				Tracer.LogWarning("BattleEffectMesh.StopEffect called before BattleEffectMesh.StartEffect for : " + this.name);
				return;
			}
			_meshAnimator.EndAnimation();
			if (_extraMeshAnimator != null) {
				_extraMeshAnimator.EndAnimation();
			}
			_effectEnabled = false;
		}

		public void OnDestroy() {
			if (_meshAnimator != null) {
				_meshAnimator.OnDone -= OnAnimDone;
			}
		}

		private void OnAnimDone() {
			_effectEnabled = false;
			if (_disableOnDone) {
				gameObject.SetActive(false);
			}
		}
	}
}
