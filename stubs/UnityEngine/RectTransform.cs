// Stand-in of the Unity engine: RectTransform (anchors, pivot, size and their real layout math) and RectTransformUtility.
using System;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
		private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
		private Vector2 _anchoredPosition = Vector2.zero;
		private Vector2 _sizeDelta = new Vector2(100f, 100f);
		private Vector2 _pivot = new Vector2(0.5f, 0.5f);

		private Rect ParentRect
		{
			get
			{
				var p = _parent as RectTransform;
				return ReferenceEquals(p, null) ? new Rect(0f, 0f, 0f, 0f) : p.rect;
			}
		}

		private Vector2 AnchorReference
		{
			get
			{
				var pr = ParentRect;
				var a = new Vector2(_anchorMin.x + (_anchorMax.x - _anchorMin.x) * _pivot.x, _anchorMin.y + (_anchorMax.y - _anchorMin.y) * _pivot.y);
				return new Vector2(pr.x + pr.width * a.x, pr.y + pr.height * a.y);
			}
		}

		public Rect rect
		{
			get
			{
				var pr = ParentRect;
				var w = pr.width * (_anchorMax.x - _anchorMin.x) + _sizeDelta.x;
				var h = pr.height * (_anchorMax.y - _anchorMin.y) + _sizeDelta.y;
				return new Rect(-_pivot.x * w, -_pivot.y * h, w, h);
			}
		}

		public override Vector3 localPosition
		{
			get
			{
				var a = AnchorReference;
				return new Vector3(a.x + _anchoredPosition.x, a.y + _anchoredPosition.y, _localPosition.z);
			}
			set
			{
				var a = AnchorReference;
				_anchoredPosition = new Vector2(value.x - a.x, value.y - a.y);
				_localPosition = new Vector3(0f, 0f, value.z);
			}
		}

		public Vector2 anchorMin
		{
			get { return _anchorMin; }
			set { _anchorMin = value; Changed(); }
		}

		public Vector2 anchorMax
		{
			get { return _anchorMax; }
			set { _anchorMax = value; Changed(); }
		}

		public Vector2 anchoredPosition
		{
			get { return _anchoredPosition; }
			set { _anchoredPosition = value; }
		}

		public Vector2 sizeDelta
		{
			get { return _sizeDelta; }
			set { _sizeDelta = value; Changed(); }
		}

		public Vector2 pivot
		{
			get { return _pivot; }
			set { _pivot = value; Changed(); }
		}

		public Vector2 offsetMin
		{
			get { return _anchoredPosition - Vector2.Scale(_sizeDelta, _pivot); }
			set
			{
				var offset = value - offsetMin;
				_sizeDelta -= offset;
				_anchoredPosition += Vector2.Scale(offset, Vector2.one - _pivot);
				Changed();
			}
		}

		public Vector2 offsetMax
		{
			get { return _anchoredPosition + Vector2.Scale(_sizeDelta, Vector2.one - _pivot); }
			set
			{
				var offset = value - offsetMax;
				_sizeDelta += offset;
				_anchoredPosition += Vector2.Scale(offset, _pivot);
				Changed();
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			var i = (int)axis;
			var pr = ParentRect;
			var parentSize = i == 0 ? pr.width : pr.height;
			var s = _sizeDelta;
			s[i] = size - parentSize * (_anchorMax[i] - _anchorMin[i]);
			sizeDelta = s;
		}

		/// <summary>
		/// Private in this stub, while Unity's RectTransform makes GetLocalCorners public.
		/// </summary>
		private void GetLocalCorners(Vector3[] fourCornersArray)
		{
			if (fourCornersArray == null || fourCornersArray.Length < 4)
			{
				Debug.LogError("Calling GetLocalCorners with an array that is null or has less than 4 elements.");
				return;
			}
			var r = rect;
			fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
			fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
			fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
			fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
		}

		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			GetLocalCorners(fourCornersArray);
			if (fourCornersArray == null || fourCornersArray.Length < 4)
				return;
			for (var i = 0; i < 4; i++)
				fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
		}

		private void Changed()
		{
			if (!ReferenceEquals(_gameObject, null) && _gameObject.activeInHierarchy)
				Runtime.SendToComponents(_gameObject, "OnRectTransformDimensionsChange");
		}

		internal override void CopyFrom(Transform other)
		{
			base.CopyFrom(other);
			var r = other as RectTransform;
			if (r == null)
				return;
			_anchorMin = r._anchorMin;
			_anchorMax = r._anchorMax;
			_anchoredPosition = r._anchoredPosition;
			_sizeDelta = r._sizeDelta;
			_pivot = r._pivot;
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			if (rect == null)
				return false;
			// With a camera, this stub takes the point at depth zero from the camera, which for a
			// perspective camera is always the camera's own position. Unity instead meets the
			// camera's ray with the rectangle's plane. This stub also returns true whenever rect
			// is not null, where Unity gives false when that ray misses the plane.
			Vector3 world = screenPoint;
			if (cam != null)
				world = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			return RectangleContainsScreenPoint(rect, screenPoint, null);
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 local;
			return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local) && rect.rect.Contains(local);
		}
	}
}
