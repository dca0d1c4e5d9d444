/*
 * Slides a points popup from its current anchored position to a target over half a second, then
 * raises Done and removes itself.
 */
using UnityEngine;
using System.Collections;

namespace Rambo.Fx.ClanChestPoints
{
	public class MoveToScreenPos : MonoBehaviour, IClanChestPointsEffect
	{
		public event System.Action Done;

		private RectTransform _rect;
		private Vector3 _targetScreenPos;
		private float _startTime;

		public void Init(Vector3 targetScreenPos)
		{
			_targetScreenPos = targetScreenPos;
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

			while(time < _startTime + 0.5f)
			{
				time = Time.time;
				// Vector2.Lerp clamps its factor to 1, so a late step lands exactly on the target;
				// the target's z is dropped.
				_rect.anchoredPosition = Vector2.Lerp(startPos, _targetScreenPos, (time - _startTime) / 0.5f);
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
