// Stand-in of the Unity engine: Transform, the position of a game object and its place among parent and children (real math).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		internal Vector3 _localPosition = Vector3.zero;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = Vector3.one;

		// ---- hierarchy ----

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				var t = this;
				while (!ReferenceEquals(t._parent, null))
					t = t._parent;
				return t;
			}
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= _children.Count)
				throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
			return _children[index];
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, null) && ReferenceEquals(_parent, null))
				return;
			if (!ReferenceEquals(p, null) && (p._destroyed || p == this || p.IsChildOf(this)))
			{
				Debug.LogError("Cannot set the parent of " + name + " to itself or one of its children.");
				return;
			}
			var worldPosition = position;
			var worldRotation = rotation;
			var worldScale = lossyScale;
			Runtime.Reparent(this, p);
			if (worldPositionStays)
			{
				rotation = worldRotation;
				var ps = ReferenceEquals(_parent, null) ? Vector3.one : _parent.lossyScale;
				_localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
				position = worldPosition;
			}
			Runtime.SendToSubtree(gameObject, "OnTransformParentChanged");
		}

		private static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		/// <summary>
		/// Internal here, unlike Unity's public IsChildOf; as in Unity, a transform counts as a
		/// child of itself, because the loop starts at this.
		/// </summary>
		internal bool IsChildOf(Transform p)
		{
			for (var t = this; !ReferenceEquals(t, null); t = t._parent)
				if (ReferenceEquals(t, p))
					return true;
			return false;
		}

		public void DetachChildren()
		{
			foreach (var child in _children.ToArray())
				child.SetParent(null, true);
		}

		/// <summary>A child by name, or by path "a/b/c" below this transform.</summary>
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (var child in t._children)
					if (child.name == part)
					{
						next = child;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public int GetSiblingIndex()
		{
			return ReferenceEquals(_parent, null) ? Runtime.RootIndex(this) : _parent._children.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			var siblings = ReferenceEquals(_parent, null) ? Runtime.RootList(this) : _parent._children;
			if (siblings == null)
				return;
			siblings.Remove(this);
			if (index < 0)
				index = 0;
			if (index > siblings.Count)
				index = siblings.Count;
			siblings.Insert(index, this);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}

		// ---- local values ----

		public virtual Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		// ---- world values ----

		public Vector3 position
		{
			get { return ReferenceEquals(_parent, null) ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = ReferenceEquals(_parent, null) ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(_parent, null) ? _localRotation : _parent.rotation * _localRotation; }
			set { localRotation = ReferenceEquals(_parent, null) ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return ReferenceEquals(_parent, null) ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		/// <summary>
		/// Internal in this stub, while Unity exposes localToWorldMatrix publicly.
		/// </summary>
		internal Matrix4x4 localToWorldMatrix
		{
			get
			{
				var local = Matrix4x4.TRS(localPosition, _localRotation, _localScale);
				return ReferenceEquals(_parent, null) ? local : _parent.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				var s = lossyScale;
				var inverseRotation = Quaternion.Inverse(rotation);
				var inverseScale = new Vector3(Div(1f, s.x), Div(1f, s.y), Div(1f, s.z));
				return Matrix4x4.TRS(Vector3.zero, Quaternion.identity, inverseScale)
					* Matrix4x4.TRS(Vector3.zero, inverseRotation, Vector3.one)
					* Matrix4x4.TRS(-position, Quaternion.identity, Vector3.one);
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = _localRotation * Vector3.Scale(_localScale, p) + localPosition;
			return ReferenceEquals(_parent, null) ? v : _parent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = ReferenceEquals(_parent, null) ? p : _parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(_localRotation) * (v - localPosition);
			return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.World)
				position += translation;
			else
				position += TransformDirection(translation);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			Translate(new Vector3(x, y, z), relativeTo);
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
				localRotation = _localRotation * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			var q = Quaternion.AngleAxis(angle, relativeTo == Space.Self ? TransformDirection(axis) : axis);
			rotation = q * rotation;
		}

		public void LookAt(Transform target)
		{
			if (target != null)
				LookAt(target.position, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var d = worldPosition - position;
			if (d.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation(d, worldUp);
		}

		internal virtual void CopyFrom(Transform other)
		{
			_localPosition = other._localPosition;
			_localRotation = other._localRotation;
			_localScale = other._localScale;
		}
	}
}
