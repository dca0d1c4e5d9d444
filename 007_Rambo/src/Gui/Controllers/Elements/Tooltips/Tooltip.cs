/*
 * Base class for tooltip panels that fade in when shown and close when the mouse button is
 * released outside their rectangle. A subclass calls Show, which activates the object and starts a
 * fade-in unless the quality level is Low. Update then steps the CanvasGroup alpha each frame, and
 * deactivates the object once a fade-out reaches zero.
 */
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
	public abstract class Tooltip : MonoBehaviour
	{
		[SerializeField] private CanvasGroup _canvasGroup;

		[SerializeField] private float _fadeSpeed = 10;

		protected RectTransform _rectTransform;
		private bool _canDisable;

		protected AnimationState _fading;

		protected Tooltip()
		{
		}

		protected void Show()
		{
			_rectTransform = transform as RectTransform;
			
			// Remembers whether the tooltip was already open, so the mouse release that opened it
			// does not close it at once; Update sets the flag to true after the first release.
			_canDisable = gameObject.activeSelf;
			gameObject.SetActive(true);


			if (QualitySettings.GetQualityLevel() != (int) QualityLevel.Low)
			{
				_canvasGroup.alpha = 0;
				_fading = AnimationState.FadeIn;
			}
			else
			{
				_fading = AnimationState.None;
			}
		}


		protected virtual void Update()
		{
			if (UnityEngine.Input.GetMouseButtonUp(0))
			{
				var localPos = (Vector2)UnityEngine.Input.mousePosition - (Vector2)transform.localPosition;
				if (_canDisable)
				{
					// The bounds follow the pivot: with sizeDelta 200x100 and pivot 0.5, the
					// tooltip stays open for x in -100..100 and y in -50..50.
					if (localPos.x < -_rectTransform.sizeDelta.x * _rectTransform.pivot.x ||
					    localPos.y < -_rectTransform.sizeDelta.y * _rectTransform.pivot.y ||
					    localPos.x > _rectTransform.sizeDelta.x * (1 - _rectTransform.pivot.x) ||
					    localPos.y > _rectTransform.sizeDelta.y * (1 - _rectTransform.pivot.y))
					{
						if (QualitySettings.GetQualityLevel() != (int) QualityLevel.Low)
						{
							_fading = AnimationState.FadeOut;
						}
						else
						{
							_fading = AnimationState.None;
							gameObject.SetActive(false);
						}
					}
				}

				_canDisable = true;
			}

			if (_fading == AnimationState.FadeIn)
			{
				if (_canvasGroup != null && _canvasGroup.alpha < 1)
				{
					_canvasGroup.alpha += _fadeSpeed * Time.deltaTime;
				}
			}
			else if (_fading == AnimationState.FadeOut)
			{
				if (_canvasGroup != null && _canvasGroup.alpha > 0)
				{
					_canvasGroup.alpha -= _fadeSpeed * Time.deltaTime;
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
		}
	}
}
