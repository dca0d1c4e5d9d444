/*
 * Plays a points popup that appears over one world point, fades in, flies to another world point
 * and fades out, chaining the three effects through the base queue.
 */
using UnityEngine;
using Rambo.Services.ViewServices;

namespace Rambo.Fx.ClanChestPoints
{
	public class MoveToWorldPosEffect : ClanChestPointsEffectBase
	{
		public MoveToWorldPosEffect(int points) : base(points)
		{
		}
		
		public void Start(IGuiManager guiManager, Vector3 startPos, Vector3 endPos)
		{
			CreateEffect(guiManager)
				.Then((_) => 
				{
					// The world start is projected to screen coordinates once, when the popup is
					// created.
					_effect.RectTransform().anchoredPosition = Rambo.Common.CameraManager.Instance.ActiveCamera.WorldToScreenPoint(startPos);
					
					var fadeInEffect = _effect.gameObject.AddComponent<FadeIn>();
					fadeInEffect.Init();
					_effectQueue.Enqueue(fadeInEffect);

					var moveEffect = _effect.gameObject.AddComponent<MoveToWorldPos>();
					moveEffect.Init(endPos);
					_effectQueue.Enqueue(moveEffect);

					var fadeOutEffect = _effect.gameObject.AddComponent<FadeOut>();
					fadeOutEffect.Init();
					_effectQueue.Enqueue(fadeOutEffect);

					PlayEffect();
				});
		}
	}
}
