/*
 * Base for the points popups. CreateEffect loads the popup prefab, instantiates it under the top
 * canvas and sets its points, and subclasses then queue effect components on it. PlayEffect starts
 * each queued effect in turn from the previous one's Done event, and destroys the popup once the
 * queue is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Rambo.Services.ViewServices;
using Elravan.Resources;

namespace Rambo.Fx.ClanChestPoints
{
	public class ClanChestPointsEffectBase
	{
		protected readonly Queue<IClanChestPointsEffect> _effectQueue = new Queue<IClanChestPointsEffect>();
		protected ClanChestPoints _effect;
		private readonly int _points;

		public ClanChestPointsEffectBase(int points)
		{
			_points = points;
		}

		protected RSG.IPromise<GameObject> CreateEffect(IGuiManager guiManager)
		{
			return ResourceStorage.Instance.GetPromise<GameObject>("ClanChestPoints")
				.Then((effectPrefab) => 
				{
					_effect = effectPrefab.InstantiateInParent<ClanChestPoints>(guiManager.TopCanvas.gameObject, false);
					_effect.Set(_points);
				});
		}

		protected void PlayEffect()
		{
			if(_effectQueue.Count <= 0)
			{
				Object.Destroy(_effect.gameObject);
				_effect = null;
				return;
			}

			var e = _effectQueue.Dequeue();
			e.Done += PlayEffect;
			e.StartEffect();
		}
	}
}
