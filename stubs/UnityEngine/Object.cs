// Stand-in of the Unity engine: Object, the base of every engine object (names, ids, cloning, destruction, the destroyed-object == null rule), and MissingReferenceException.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public class Object
	{
		private static int _lastInstanceId;

		private int _instanceId = Interlocked.Increment(ref _lastInstanceId);
		private string _name = "";

		/// <summary>Set once the object is destroyed; from then on it compares equal to null.</summary>
		internal bool _destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value ?? ""; }
		}

		public int GetInstanceID()
		{
			return _instanceId;
		}

		internal bool IsAlive
		{
			get { return !_destroyed; }
		}

		/// <summary>A copy of this asset with a new id (assets that hold tables override it to copy them).</summary>
		internal virtual Object CloneAsset()
		{
			var copy = (Object)MemberwiseClone();
			copy._instanceId = Interlocked.Increment(ref _lastInstanceId);
			copy._destroyed = false;
			return copy;
		}

		/// <summary>Called when the object is destroyed (components and game objects tear down here).</summary>
		internal virtual void DestroyNow()
		{
			_destroyed = true;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			var o = other as Object;
			if (o == null && other != null)
				return false;
			return this == o;
		}

		public override int GetHashCode()
		{
			return _instanceId;
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o._destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			var xNull = IsNull(x);
			var yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original)
		{
			return Runtime.Clone(original, null, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Runtime.Clone(original, parent, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return Runtime.Clone(original, parent, instantiateInWorldSpace, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Runtime.Clone(original, null, true, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return Runtime.Clone(original, parent, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Runtime.Clone(original, null, false, null, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Runtime.Clone(original, parent, false, null, null);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Runtime.Clone(original, parent, worldPositionStays, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Runtime.Clone(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Runtime.Clone(original, parent, true, position, rotation);
		}

		// ---- Destroy ----

		/// <summary>Destroys the object at the end of the frame (or t seconds later).</summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			Runtime.ScheduleDestroy(obj, t);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target))
				return;
			Runtime.DontDestroyOnLoad(target);
		}

		// ---- Find ----

		/// <summary>The first active object of the type in the loaded scenes; a placeholder when the scene lacks one.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			return Runtime.FindObjectOfType(type);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = Runtime.FindObjectsOfType(typeof(T));
			var result = new T[found.Count];
			for (var i = 0; i < result.Length; i++)
				result[i] = (T)found[i];
			return result;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Runtime.FindObjectsOfType(type).ToArray();
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message)
			: base(message)
		{
		}
	}
}
