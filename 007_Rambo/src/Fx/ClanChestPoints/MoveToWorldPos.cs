/*
 * Moves a points popup toward a world position over 0.3 s, then raises Done and removes itself.
 */
using UnityEngine;
using System.Collections;
using Rambo.Common;

namespace Rambo.Fx.ClanChestPoints
{
	public class MoveToWorldPos : MonoBehaviour, IClanChestPointsEffect
	{
		public event System.Action Done;

		private RectTransform _rect;
		private Vector3 _targetWorldPos;
		private float _startTime;

		public void Init(Vector3 targetWorldPos)
		{
			_targetWorldPos = targetWorldPos;
			_rect = gameObject.RectTransform();
		}

		public void StartEffect()
		{
			_startTime = Time.time;
			StartCoroutine(Move());
		}

		private IEnumerator Move()
		{
			var time         = Time.time;
			Vector2 startPos = _rect.anchoredPosition;

			while(time < _startTime + 0.3f)
			{
				time = Time.time;
				// The target is projected through the active camera again on every step, so the
				// popup follows the point if the camera moves. The lerp always starts from where
				// the popup was when the effect began.
				var targetScreenPos = CameraManager.Instance.ActiveCamera.WorldToScreenPoint(_targetWorldPos);
				_rect.anchoredPosition = Vector2.Lerp(startPos, targetScreenPos, (time - _startTime) / 0.3f);
				yield return new WaitForSeconds(0.02f);
			}
			
			if(Done != null)
			{
				Done();
			}
			
			Destroy(this);
		}
	}
}
