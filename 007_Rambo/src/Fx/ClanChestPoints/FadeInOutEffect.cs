/*
 * Shows a points popup at a screen position, fading it in and then out in place.
 */
using UnityEngine;
using Rambo.Common;
using Rambo.Services.ViewServices;

namespace Rambo.Fx.ClanChestPoints
{
	public class FadeInOutEffect : ClanChestPointsEffectBase
	{
		public FadeInOutEffect(int points) : base(points)
		{
		}
		
		public void Start(IGuiManager guiManager, Vector3 startScreenPos)
		{
			CreateEffect(guiManager)
				.Then((_) => 
				{
					RectTransform effectRectTransform = _effect.RectTransform();
					// Anchoring both corners to the canvas centre makes the anchored position
					// measured from that centre.
					var pivotCenter = new Vector2(0.5f, 0.5f);
					_effect.RectTransform().anchorMax = pivotCenter;
					effectRectTransform.anchorMin = pivotCenter;

					Vector2 startLocalPos;
					// Converts the screen position into the top canvas's local space through the
					// UI camera.
					RectTransformUtility.ScreenPointToLocalPointInRectangle(guiManager.TopCanvas.RectTransform(), startScreenPos, CameraManager.Instance.UiCamera, out startLocalPos);
					_effect.RectTransform().anchoredPosition = startLocalPos;
					
					var fadeInEffect = _effect.gameObject.AddComponent<FadeIn>();
					fadeInEffect.Init();
					_effectQueue.Enqueue(fadeInEffect);
					
					var fadeOutEffect = _effect.gameObject.AddComponent<FadeOut>();
					fadeOutEffect.Init();
					_effectQueue.Enqueue(fadeOutEffect);

					// Starts the queue; FadeOut begins when FadeIn raises Done.
					PlayEffect();
				});
		}
	}
}
