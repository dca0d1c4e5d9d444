// Stand-in of the Unity engine: GameObject, a node of the scene holding components (activation, component look-up, placeholders).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal Transform _transform;
		internal bool _activeSelf = true;
		/// <summary>Scene the object lives in; null for an asset (a loaded prefab), which runs no life cycle.</summary>
		internal Runtime.SceneData _scene;
		/// <summary>A blank stand-in for art that is not written: components asked of it are added to it.</summary>
		internal bool _placeholder;
		/// <summary>How deep in a chain of filled placeholders this one was made.</summary>
		internal int _placeholderDepth;
		/// <summary>The prefab content's node of this object (PrefabContent), given to the components added to it.</summary>
		internal Newtonsoft.Json.Linq.JObject _content;
		/// <summary>The object is a prefab's root, whose own components the content names by type.</summary>
		internal bool _contentRoot;

		public GameObject()
			: this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Runtime.Create(this, Runtime.ActiveSceneData, false, 0);
		}

		public GameObject(string name, params Type[] components)
			: this(name)
		{
			foreach (var type in components)
				AddComponent(type);
		}

		internal GameObject(string name, Runtime.SceneData scene, bool placeholder, int depth)
		{
			this.name = name;
			Runtime.Create(this, scene, placeholder, depth);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// This stub keeps any value, while Unity accepts only layers 0 to 31 and logs an error for
		/// anything else.
		/// </summary>
		public int layer { get; set; }

		/// <summary>
		/// This stub accepts any string, while Unity throws when the tag is not defined in its tag
		/// settings.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!_activeSelf)
					return false;
				var parent = _transform != null ? _transform.parent : null;
				return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
			}
		}

		public SceneManagement.Scene scene
		{
			get { return new SceneManagement.Scene(_scene); }
		}

		public void SetActive(bool value)
		{
			if (_destroyed || _activeSelf == value)
				return;
			_activeSelf = value;
			Runtime.UpdateActivation(this);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Runtime.AddComponent(this, componentType);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			var found = Runtime.FindComponent(this, type);
			if (found == null && _placeholder)
				found = Runtime.AddPlaceholderComponent(this, type);
			return found;
		}

		public Component GetComponent(string type)
		{
			foreach (var c in _components)
				if (c.IsAlive && c.GetType().Name == type)
					return c;
			return null;
		}

		public bool TryGetComponent<T>(out T component)
		{
			component = GetComponent<T>();
			return component != null && !(component is Object && (Object)(object)component == null);
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			Runtime.CollectComponents(this, typeof(T), list, false, true);
			return list.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			Runtime.CollectComponents(this, typeof(T), results, false, true);
		}

		public Component[] GetComponents(Type type)
		{
			var list = new List<Component>();
			Runtime.CollectComponents(this, type, list, false, true);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentInChildren(type, false);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			Runtime.CollectComponents(this, type, list, true, includeInactive, true);
			if (list.Count > 0)
				return list[0];
			return _placeholder ? Runtime.AddPlaceholderComponent(this, type) : null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Runtime.CollectComponents(this, typeof(T), list, true, includeInactive);
			return list.ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			Runtime.CollectComponents(this, typeof(T), results, true, includeInactive);
		}

		public void GetComponentsInChildren<T>(List<T> results)
		{
			GetComponentsInChildren(false, results);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var list = new List<Component>();
			Runtime.CollectComponents(this, type, list, true, includeInactive);
			return list.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		public Component GetComponentInParent(Type type)
		{
			for (var t = _transform; !ReferenceEquals(t, null); t = t.parent)
			{
				var go = t.gameObject;
				if (!go.activeInHierarchy)
					continue;
				var found = Runtime.FindComponent(go, type);
				if (found != null)
					return found;
			}
			return _placeholder ? Runtime.AddPlaceholderComponent(this, type) : null;
		}

		// ---- messages ----

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (var c in _components.ToArray())
				if (c is MonoBehaviour && c.IsAlive)
					Runtime.SendMessage((MonoBehaviour)c, methodName, value);
		}

		// ---- find ----

		/// <summary>An active object by name, or by path ("a/b/c") from a root.</summary>
		public static GameObject Find(string name)
		{
			return Runtime.FindGameObject(name);
		}

		internal override void DestroyNow()
		{
			Runtime.DestroyGameObject(this);
		}
	}
}
