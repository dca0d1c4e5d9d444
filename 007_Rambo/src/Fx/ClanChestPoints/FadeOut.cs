/*
 * Fades a points popup from fully visible to invisible over half a second in 0.04 s steps, then
 * raises Done and removes itself.
 */
using UnityEngine;
using System.Collections;

namespace Rambo.Fx.ClanChestPoints
{
	public class FadeOut : MonoBehaviour, IClanChestPointsEffect
	{
		public event System.Action Done;

		private CanvasGroup _canvasGroup;
		private float _startTime;

		public void Init()
		{
			_canvasGroup = gameObject.GetComponent<CanvasGroup>();
		}

		public void StartEffect()
		{
			_startTime = Time.time;
			StartCoroutine(Fade());
		}

		private IEnumerator Fade()
		{
			_canvasGroup.alpha = 1f;
			var time = Time.time;

			while(time < _startTime + 0.5)
			{
				time = Time.time;
				_canvasGroup.alpha = 1f - (time - _startTime) / 0.5f;
				yield return new WaitForSeconds(0.04f);
			}

			// Forces exactly zero, since the last step may stop short of it or go past it.
			_canvasGroup.alpha =  0f;
			if(Done != null) Done();
			Destroy(this);
		}
	}
}
