/*
 * Obstacle preview with no level text and no battle stats that plays its select animation on a
 * temporary copy when tapped. A tap spawns a copy at the same position that cannot be tapped, and
 * hides the original's renderer. The copy plays the animation once its object loads. After the
 * animation's length, a coroutine clears the copy reference, shows the original again and destroys
 * the copy.
 */
using System;
using System.Collections;
using Elravan.Log;
using Rambo.Common;
using Rambo.Models;
using Rambo.Views.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rambo.Views.Preview
{
	public class ObstaclePreview : MapItemPreview<IMapItemModel>
	{
		public event Action OnObjectLoadedAction;

		private ObstaclePreview _tapObstacleCopy;
		public bool IsTapable = true;
		
		public ObstaclePreview() {}

		protected override string GetObjectLevelText()
		{
			return String.Empty;
		}

		protected override MapItemViewBattleStats GetObjectStats()
		{
			return default(MapItemViewBattleStats);
		}

		public override void OnPointerUp(BaseEventData eventData)
		{
			// While a copy is alive, further taps are ignored until its destroy callback clears
			// _tapObstacleCopy.
			if (!IsTapable || _tapObstacleCopy != null)
			{
				return;
			}
			base.OnPointerUp(eventData);
			if (Settings.SelectAnimation == null)
			{
				Tracer.LogWarning("no select animation for obstacle " + _model.DefId);
				return;
			}

			_tapObstacleCopy = DataCenter.MapView.CreateMapItemView(_model) as ObstaclePreview;
			_tapObstacleCopy.transform.position = gameObject.transform.position;
			_tapObstacleCopy.name = "TapObstacleCopy";
			// Keeps the copy from spawning copies of its own when it is tapped.
			_tapObstacleCopy.IsTapable = false;
			_renderHelper.SetActiveRendererObject(false);
			_tapObstacleCopy.OnObjectLoadedAction += () =>
			{
				_tapObstacleCopy.PlaySelectedAnimation();
			};
			_tapObstacleCopy.PlanDestroy(Settings.SelectAnimation.length, () =>
			{
				_tapObstacleCopy = null;
				// The render helper can be gone by the time the delay ends, so it is checked
				// before use.
				if (_renderHelper != null)
				{
					_renderHelper.SetActiveRendererObject(true);
				}
			});
		}

		protected override void OnObjectLoaded(GameObject obj)
		{
			base.OnObjectLoaded(obj);
			if (OnObjectLoadedAction != null)
			{
				OnObjectLoadedAction();
			}
		}

		public void PlanDestroy(float delay, Action onDone)
		{
			StartCoroutine(DestroyTimer(delay, onDone));
		}

		private IEnumerator DestroyTimer(float delay, Action onDone)
		{
			yield return new WaitForSeconds(delay);
			if (onDone != null)
			{
				onDone();
			}
			// onDone runs before Destroy, so the original reappears in the same step as the copy
			// goes.
			Destroy(gameObject);
		}
	}
}
