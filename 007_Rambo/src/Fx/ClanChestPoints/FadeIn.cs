/*
 * Fades a points popup in while growing it and drifting it upward, then raises Done and removes
 * itself.
 */
using UnityEngine;
using System.Collections;

namespace Rambo.Fx.ClanChestPoints
{
	public class FadeIn : MonoBehaviour, IClanChestPointsEffect
	{
		public event System.Action Done;

		private CanvasGroup _canvasGroup;
		private RectTransform _rect;
		private float _startTime;
		/// <summary>
		/// Seconds between coroutine steps; updates are spaced by this wait rather than run every
		/// frame.
		/// </summary>
		private float _updateFrequency = 0.04f;
		private float _scaleMagnitude = 0.3f;
		private float _fadeTime = 0.5f;
		private float _moveTime = 0.5f;
		private float _movePxAmount = 45f;

		public void Init()
		{
			_canvasGroup = gameObject.GetComponent<CanvasGroup>();
			_rect = gameObject.RectTransform();
		}

		public void StartEffect()
		{
			_startTime = Time.time;
			StartCoroutine(Fade());
			StartCoroutine(Move());
		}

		private IEnumerator Fade()
		{
			_canvasGroup.alpha = 0f;
			var time = Time.time;

			while(time < _startTime + _fadeTime)
			{
				time = Time.time;
				_canvasGroup.alpha = (time - _startTime) / _fadeTime;
				// Scale grows linearly toward 1.3 over half a second, e.g. 0.25 s in gives 1.15.
				_rect.localScale = Vector3.one * (1f + ((time - _startTime) / 0.5f) * _scaleMagnitude);
				yield return new WaitForSeconds(_updateFrequency);
			}

			_canvasGroup.alpha =  1f;
		}

		private IEnumerator Move()
		{
			var time = Time.time;

			while(time < _startTime + _moveTime)
			{
				var now = Time.time;
				// The move uses the time elapsed since the last step, so the upward speed stays 45
				// pixels per second whatever the step spacing, about 22.5 pixels over 0.5 s.
				var dT = now - time;
				time = now;

				_rect.anchoredPosition = new Vector2(_rect.anchoredPosition.x, _rect.anchoredPosition.y + (dT * _movePxAmount));
				yield return new WaitForSeconds(_updateFrequency);
			}

			// Only Move raises Done; Fade runs alongside it over the same half second.
			if(Done != null)
			{
				Done();
			}
			Destroy(this);
		}
	}
}
