/*
 * Plays a points popup that fades in at one position, moves to another and fades out, chaining the
 * three effects through the base queue.
 */
using UnityEngine;
using Rambo.Services.ViewServices;

namespace Rambo.Fx.ClanChestPoints
{
	public class MoveToScreenPosEffect : ClanChestPointsEffectBase
	{
		public MoveToScreenPosEffect(int points) : base(points)
		{
		}
		
		public void Start(IGuiManager guiManager, Vector3 startScreenPos, Vector3 endScreenPos)
		{
			CreateEffect(guiManager)
				.Then((_) => 
				{
					// The start value becomes the anchored position as given, with z dropped.
					_effect.RectTransform().anchoredPosition = startScreenPos;
					
					var fadeInEffect = _effect.gameObject.AddComponent<FadeIn>();
					fadeInEffect.Init();
					_effectQueue.Enqueue(fadeInEffect);

					var moveEffect = _effect.gameObject.AddComponent<MoveToScreenPos>();
					moveEffect.Init(endScreenPos);
					_effectQueue.Enqueue(moveEffect);

					var fadeOutEffect = _effect.gameObject.AddComponent<FadeOut>();
					fadeOutEffect.Init();
					_effectQueue.Enqueue(fadeOutEffect);

					PlayEffect();
				});
		}
	}
}
