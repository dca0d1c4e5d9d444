/*
 * Controls a tutorial NPC through two animators. One plays the "In" and "Out" appear clips; the
 * other plays behaviour clips that cross-fade back, after a timer, to the state recorded at Awake.
 * The durations given to callers are fixed 0.5 s constants and are not read from the clips.
 */
using System.Collections;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
	public class TutorialNpc : MonoBehaviour
	{
		public enum NpcLocation
		{
			Left, Middle, Right,
		}

		[SerializeField] private Animator _animationAppear;
		[SerializeField] private Animator _animationBehaviour;
		[SerializeField] private NpcLocation _npcLocation;

		private const float FadeLength = 0.5f;
		private const float ShowAnimationDuration = 0.5f;
		private const float HideAnimationDuration = 0.5f;

		/// <summary>
		/// Hash of the behaviour animator's state at Awake, used as the state to return to after
		/// any animation.
		/// </summary>
		private int _defaultAnimation;
		
		private const string _inAnimationName = "In";
		private const string _outAnimationName = "Out";

		private IEnumerator _timerAnimationFinish;

		private void Awake()
		{
			if (_animationBehaviour != null)
			{
				_defaultAnimation = _animationBehaviour.GetCurrentAnimatorStateInfo(0).fullPathHash;
			}
		}

		public void PlayAnimation(string name, float duration, float fadeLength)
		{
			if (_animationBehaviour != null)
			{
				_animationBehaviour.CrossFade(name, fadeLength);
				// The previous timer is stopped first, so only the latest call decides when the
				// fade back happens. For example, a 2 s clip at t=0 followed by a 3 s clip at t=1
				// returns to the default at t=4.
				this.StopBehaviourTimer(ref _timerAnimationFinish);
				_timerAnimationFinish = 
					this.StartBehaviourTimer(duration, false, true, OnPlayFinish);
			}
		}

		public void OnPlayFinish()
		{
			if (_animationBehaviour != null)
			{
				_animationBehaviour.CrossFade(_defaultAnimation, FadeLength);
			}
		}

		public void PlayShowAnimation()
		{
			if (_animationAppear != null)
			{
				// Restarts the clip from time 0 on layer 0, even if it is already playing.
				_animationAppear.Play(_inAnimationName, 0, 0);
			}
		}
		
		public void PlayHideAnimation()
		{
			if (_animationAppear != null)
			{
				_animationAppear.Play(_outAnimationName, 0, 0);
			}
		}

		public float GetShowAnimationTime()
		{
			return ShowAnimationDuration;
		}
		
		public float GetHideAnimationTime()
		{
			return HideAnimationDuration;
		}

		public NpcLocation GetNpcLocation()
		{
			return _npcLocation;
		}
	}
}
