/*
 * Plays an animation on the serialized skinned mesh animator when it has that animation.
 * OnAnimationEndCallback fires at most once, because every subscriber is cleared after the first
 * call.
 */
using System;
using UnityEngine;
using Rambo.Battle.Visualization;

namespace Rambo.Views
{
	public class SimpleAnimatedView : MonoBehaviour {

		[SerializeField]
		SkinMeshAnimator _animator;

		public event Action OnAnimationEndCallback;

		public SimpleAnimatedView () {
		}

		public void PlayAnimation(AnimationType type, bool useRandomStart = false)
		{
			if(_animator.HasAnimation (type)) {
				_animator.PlayAnimation (type, (animation) =>
					InvokeCallbackOnce(ref OnAnimationEndCallback), false, !GameStateTools.IsLocation(GameStateManager.GameState));
			}
		}

		void InvokeCallbackOnce(ref Action cb)
		{
			if (cb != null) {
				cb ();
				cb = null;
			}
		}
	}
}
