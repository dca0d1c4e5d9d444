// Stand-in of the Unity engine: the object registry and life cycle (scenes, Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy, destruction, cloning, placeholders).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal sealed class SceneData
		{
			private static int _lastHandle;

			public readonly int Handle = ++_lastHandle;
			public string Name;
			public int BuildIndex;
			public readonly List<Transform> Roots = new List<Transform>();
		}

		/// <summary>How many levels of placeholders filling placeholders are made before fields stay empty.</summary>
		internal const int MaxPlaceholderDepth = 6;

		internal static SceneData ActiveSceneData = new SceneData { Name = "Main", BuildIndex = 0 };
		internal static SceneData DontDestroyScene = new SceneData { Name = "DontDestroyOnLoad", BuildIndex = -1 };

		private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		private static readonly List<MonoBehaviour> _startQueue = new List<MonoBehaviour>();
		private static readonly List<KeyValuePair<Object, float>> _pendingDestroy = new List<KeyValuePair<Object, float>>();
		private static readonly ConcurrentDictionary<ValueTuple<Type, string, int>, MethodInfo> _messages = new ConcurrentDictionary<ValueTuple<Type, string, int>, MethodInfo>();
		private static readonly ConcurrentDictionary<Type, FieldInfo[]> _serializedFields = new ConcurrentDictionary<Type, FieldInfo[]>();

		// ---- creation ----

		internal static void Create(GameObject go, SceneData scene, bool placeholder, int depth)
		{
			go._scene = scene;
			go._placeholder = placeholder;
			go._placeholderDepth = depth;
			var t = placeholder ? new RectTransform() : new Transform();
			Attach(go, t);
			if (scene != null)
				scene.Roots.Add(t);
		}

		private static void Attach(GameObject go, Transform t)
		{
			t._gameObject = go;
			t._awakeCalled = true;
			go._transform = t;
			go._components.Insert(0, t);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go == null)
				throw new NullReferenceException("The game object is destroyed.");
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
			{
				Debug.LogError("AddComponent asked for " + (type == null ? "null" : type.Name) + ", which is not a component that can be added.");
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(go._transform is RectTransform))
					return UseRectTransform(go);
				return null;
			}
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
					if (required != null && !required.IsAbstract && FindComponent(go, required) == null)
						AddComponent(go, required);

			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			c._gameObject = go;
			go._components.Add(c);
			if (go._content != null)
				PrefabContent.ApplyComponent(c, go);
			// Unity leaves a component's unassigned object and component fields null. Here, a
			// component added to a placeholder object gets placeholder children and blank assets
			// in those fields, nested up to MaxPlaceholderDepth levels.
			if (go._placeholder && go._placeholderDepth < MaxPlaceholderDepth)
				FillPlaceholders(c, go, go._placeholderDepth + 1);
			if (go._scene != null && c is MonoBehaviour)
				_behaviours.Add((MonoBehaviour)c);
			UpdateComponent(c, false);
			return c;
		}

		/// <summary>Adding a RectTransform replaces the plain Transform, keeping parent and children.</summary>
		private static RectTransform UseRectTransform(GameObject go)
		{
			var old = go._transform;
			var rt = new RectTransform();
			rt.CopyFrom(old);
			rt._parent = old._parent;
			rt._children.AddRange(old._children);
			foreach (var child in rt._children)
				child._parent = rt;
			var siblings = ReferenceEquals(old._parent, null) ? (go._scene != null ? go._scene.Roots : null) : old._parent._children;
			if (siblings != null)
			{
				var i = siblings.IndexOf(old);
				if (i >= 0)
					siblings[i] = rt;
			}
			go._components.Remove(old);
			old._destroyed = true;
			Attach(go, rt);
			return rt;
		}

		internal static Component AddPlaceholderComponent(GameObject go, Type type)
		{
			if (type == typeof(RectTransform) || type == typeof(Transform))
				return go._transform;
			// An abstract kind or an interface: the prefab holds some concrete component of it.
			if (type.IsAbstract || type.IsInterface)
				type = ConcreteComponent(type);
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.ContainsGenericParameters)
				return null;
			return AddComponent(go, type);
		}

		// ---- look-up ----

		internal static Component FindComponent(GameObject go, Type type)
		{
			foreach (var c in go._components)
				if (!c._destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		internal static void CollectComponents<T>(GameObject go, Type type, List<T> results, bool recursive, bool includeInactive, bool firstOnly = false)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (var c in go._components)
				if (!c._destroyed && type.IsInstanceOfType(c))
				{
					results.Add((T)(object)c);
					if (firstOnly)
						return;
				}
			if (!recursive)
				return;
			foreach (var child in go._transform._children)
			{
				CollectComponents(child.gameObject, type, results, true, includeInactive, firstOnly);
				if (firstOnly && results.Count > 0)
					return;
			}
		}

		internal static List<GameObject> Subtree(GameObject go, bool includeInactive)
		{
			var list = new List<GameObject>();
			AddSubtree(go, includeInactive, list);
			return list;
		}

		private static void AddSubtree(GameObject go, bool includeInactive, List<GameObject> list)
		{
			if (!includeInactive && !go._activeSelf)
				return;
			list.Add(go);
			foreach (var child in go._transform._children)
				AddSubtree(child.gameObject, includeInactive, list);
		}

		internal static IEnumerable<GameObject> AllGameObjects(bool includeInactive)
		{
			var list = new List<GameObject>();
			foreach (var scene in new[] { ActiveSceneData, DontDestroyScene })
				foreach (var root in scene.Roots.ToArray())
					AddSubtree(root.gameObject, includeInactive, list);
			return list;
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (var go in AllGameObjects(false))
			{
				if (type.IsInstanceOfType(go))
					return go;
				var c = FindComponent(go, type);
				if (c != null)
					return c;
			}
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || typeof(Transform).IsAssignableFrom(type))
				return null;
			// The scene is not written: what the code looks up in it stands there as a placeholder.
			var placeholder = new GameObject(type.Name, ActiveSceneData, true, 0);
			return AddComponent(placeholder, type);
		}

		internal static List<Object> FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (var go in AllGameObjects(false))
			{
				if (type.IsInstanceOfType(go))
					list.Add(go);
				foreach (var c in go._components)
					if (!c._destroyed && type.IsInstanceOfType(c))
						list.Add(c);
			}
			return list;
		}

		internal static GameObject FindGameObject(string name)
		{
			if (name == null)
				return null;
			if (name.Contains("/"))
			{
				var path = name.TrimStart('/');
				var first = path.Split('/')[0];
				var rest = path.Length > first.Length ? path.Substring(first.Length + 1) : "";
				foreach (var scene in new[] { ActiveSceneData, DontDestroyScene })
					foreach (var root in scene.Roots)
						if (root.name == first && root.gameObject.activeInHierarchy)
						{
							var t = rest.Length == 0 ? root : root.Find(rest);
							if (t != null && t.gameObject.activeInHierarchy)
								return t.gameObject;
						}
				return null;
			}
			foreach (var go in AllGameObjects(false))
				if (go.name == name)
					return go;
			return null;
		}

		internal static List<Transform> RootList(Transform t)
		{
			var scene = t.gameObject._scene;
			return scene != null ? scene.Roots : null;
		}

		internal static int RootIndex(Transform t)
		{
			var roots = RootList(t);
			return roots != null ? roots.IndexOf(t) : 0;
		}

		// ---- hierarchy ----

		internal static void Reparent(Transform t, Transform parent)
		{
			var go = t.gameObject;
			if (ReferenceEquals(t._parent, null))
			{
				if (go._scene != null)
					go._scene.Roots.Remove(t);
			}
			else
				t._parent._children.Remove(t);

			t._parent = parent;
			var scene = ReferenceEquals(parent, null) ? go._scene : parent.gameObject._scene;
			if (ReferenceEquals(parent, null))
			{
				if (scene != null)
					scene.Roots.Add(t);
			}
			else
				parent._children.Add(t);
			if (scene != go._scene)
				MoveToScene(go, scene);
			UpdateActivation(go);
		}

		private static void MoveToScene(GameObject go, SceneData scene)
		{
			foreach (var g in Subtree(go, true))
			{
				var wasInScene = g._scene != null;
				g._scene = scene;
				if (!wasInScene && scene != null)
					foreach (var c in g._components)
						if (c is MonoBehaviour && !c._destroyed)
							_behaviours.Add((MonoBehaviour)c);
			}
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go == null || go._scene == null || go._scene == DontDestroyScene)
				return;
			if (!ReferenceEquals(go._transform._parent, null))
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go._scene.Roots.Remove(go._transform);
			DontDestroyScene.Roots.Add(go._transform);
			MoveToScene(go, DontDestroyScene);
		}

		// ---- life cycle ----

		/// <summary>Brings every component below go in line with whether its object is now active.</summary>
		internal static void UpdateActivation(GameObject go)
		{
			foreach (var g in Subtree(go, true))
				foreach (var c in g._components.ToArray())
					UpdateComponent(c, true);
		}

		internal static void UpdateBehaviour(Behaviour b)
		{
			UpdateComponent(b, false);
		}

		private static void UpdateComponent(Component c, bool activationChanged)
		{
			if (c._destroyed)
				return;
			var go = c._gameObject;
			var active = go._scene != null && go.activeInHierarchy;
			if (active && !c._awakeCalled)
			{
				c._awakeCalled = true;
				c.EngineAwake();
				if (c is MonoBehaviour)
					Call((MonoBehaviour)c, "Awake");
				if (c._destroyed || !go.activeInHierarchy)
					return;
			}
			var b = c as Behaviour;
			if (b != null && b._awakeCalled)
			{
				var want = active && b._enabled;
				if (want != b._enabledState)
				{
					b._enabledState = want;
					if (want)
					{
						b.EngineOnEnable();
						var m = b as MonoBehaviour;
						if (m != null)
						{
							Call(m, "OnEnable");
							if (!m._startCalled && !m._startQueued)
							{
								m._startQueued = true;
								_startQueue.Add(m);
							}
						}
					}
					else
					{
						b.EngineOnDisable();
						if (b is MonoBehaviour)
							Call((MonoBehaviour)b, "OnDisable");
					}
				}
			}
			if (activationChanged && !active && c is MonoBehaviour)
				Coroutines.StopAll((MonoBehaviour)c);
		}

		internal static void RunStarts()
		{
			if (_startQueue.Count == 0)
				return;
			var queue = _startQueue.ToArray();
			_startQueue.Clear();
			foreach (var m in queue)
			{
				m._startQueued = false;
				if (m._destroyed || m._startCalled || !m._enabledState)
					continue;
				m._startCalled = true;
				var routine = Call(m, "Start") as IEnumerator;
				if (routine != null)
					Coroutines.Start(m, routine, null);
			}
		}

		/// <summary>Sends a per-frame message (Update, LateUpdate, FixedUpdate) to every started, enabled script.</summary>
		internal static void RunMessage(string message)
		{
			foreach (var m in _behaviours.ToArray())
				if (!m._destroyed && m._enabledState && m._startCalled)
					Call(m, message);
		}

		/// <summary>Sends an application message (OnApplicationPause, OnApplicationQuit, ...) to the scripts of active objects.</summary>
		internal static void Broadcast(string message, object arg)
		{
			foreach (var m in _behaviours.ToArray())
				if (!m._destroyed && m._gameObject.activeInHierarchy)
					SendMessage(m, message, arg);
		}

		internal static void SendToComponents(GameObject go, string message)
		{
			foreach (var c in go._components.ToArray())
				if (c is MonoBehaviour && !c._destroyed && c._awakeCalled)
					Call((MonoBehaviour)c, message);
		}

		internal static void SendToSubtree(GameObject go, string message)
		{
			if (go._scene == null)
				return;
			foreach (var g in Subtree(go, false))
				SendToComponents(g, message);
		}

		// ---- messages by reflection ----

		private static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			var key = ValueTuple.Create(type, name, argCount);
			MethodInfo found;
			if (_messages.TryGetValue(key, out found))
				return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argCount && !mi.ContainsGenericParameters)
					{
						found = mi;
						break;
					}
				if (found != null)
					break;
			}
			_messages[key] = found;
			return found;
		}

		/// <summary>Calls the script's method of that name (no argument); an exception is logged as the engine does.</summary>
		internal static object Call(MonoBehaviour m, string name)
		{
			var mi = FindMethod(m.GetType(), name, 0);
			return mi == null ? null : Invoke(m, mi, null);
		}

		/// <summary>Calls a method by name with no argument or with the one given (StartCoroutine(string), Invoke).</summary>
		internal static object CallMethod(MonoBehaviour m, string name, object arg)
		{
			var mi = arg != null ? FindMethod(m.GetType(), name, 1) : null;
			if (mi != null)
				return Invoke(m, mi, new[] { arg });
			mi = FindMethod(m.GetType(), name, 0);
			if (mi == null)
			{
				Debug.LogError("Trying to Invoke method: " + m.GetType().Name + "." + name + " couldn't be called.");
				return null;
			}
			return Invoke(m, mi, null);
		}

		internal static void SendMessage(MonoBehaviour m, string name, object arg)
		{
			var mi = FindMethod(m.GetType(), name, 1);
			if (mi != null)
			{
				Invoke(m, mi, new[] { arg });
				return;
			}
			mi = FindMethod(m.GetType(), name, 0);
			if (mi != null)
				Invoke(m, mi, null);
		}

		private static object Invoke(MonoBehaviour m, MethodInfo mi, object[] args)
		{
			try
			{
				return mi.Invoke(m, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, m);
				return null;
			}
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
		}

		internal static void RunPendingDestroys()
		{
			if (_pendingDestroy.Count == 0)
				return;
			var due = new List<Object>();
			for (var i = 0; i < _pendingDestroy.Count; i++)
				if (_pendingDestroy[i].Value <= Time.time)
				{
					due.Add(_pendingDestroy[i].Key);
					_pendingDestroy.RemoveAt(i--);
				}
			foreach (var obj in due)
				DestroyObject(obj);
		}

		internal static void DestroyObject(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !obj._destroyed)
				obj.DestroyNow();
		}

		internal static void DestroyComponent(Component c)
		{
			if (c._destroyed)
				return;
			if (c is Transform && !ReferenceEquals(c._gameObject, null) && !c._gameObject._destroyed)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Disable(c);
			TearDown(c);
			c._destroyed = true;
			if (!ReferenceEquals(c._gameObject, null))
				c._gameObject._components.Remove(c);
			if (c is MonoBehaviour)
				_behaviours.Remove((MonoBehaviour)c);
		}

		private static void Disable(Component c)
		{
			var b = c as Behaviour;
			if (b == null || !b._enabledState)
				return;
			b._enabledState = false;
			b.EngineOnDisable();
			if (b is MonoBehaviour)
				Call((MonoBehaviour)b, "OnDisable");
		}

		private static void TearDown(Component c)
		{
			var m = c as MonoBehaviour;
			if (m == null)
				return;
			Coroutines.StopAll(m);
			Invokes.Cancel(m, null);
			if (m._awakeCalled)
				Call(m, "OnDestroy");
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go._destroyed)
				return;
			var all = Subtree(go, true);
			foreach (var g in all)
				foreach (var c in g._components.ToArray())
					Disable(c);
			foreach (var g in all)
				foreach (var c in g._components.ToArray())
					TearDown(c);
			var t = go._transform;
			if (ReferenceEquals(t._parent, null))
			{
				if (go._scene != null)
					go._scene.Roots.Remove(t);
			}
			else
				t._parent._children.Remove(t);
			foreach (var g in all)
			{
				foreach (var c in g._components)
				{
					c._destroyed = true;
					if (c is MonoBehaviour)
						_behaviours.Remove((MonoBehaviour)c);
				}
				g._destroyed = true;
			}
		}

		/// <summary>Destroys every object of the scene (a scene unload), leaving the others.</summary>
		internal static void UnloadScene(SceneData scene)
		{
			foreach (var root in scene.Roots.ToArray())
				DestroyGameObject(root.gameObject);
			scene.Roots.Clear();
		}

		/// <summary>Forgets every object and pending call (the host's fresh start).</summary>
		internal static void Reset()
		{
			UnloadScene(ActiveSceneData);
			UnloadScene(DontDestroyScene);
			_behaviours.Clear();
			_startQueue.Clear();
			_pendingDestroy.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			ActiveSceneData = new SceneData { Name = ActiveSceneData.Name, BuildIndex = ActiveSceneData.BuildIndex };
			DontDestroyScene = new SceneData { Name = "DontDestroyOnLoad", BuildIndex = -1 };
		}

		// ---- cloning (Instantiate) ----

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null) || original._destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			var component = original as Component;
			var go = original as GameObject ?? (component != null ? component.gameObject : null);
			if (go == null)
			{
				var copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<Object, Object>();
			var root = CloneTree(go, map);
			root.name = go.name + "(Clone)";
			// Only serialized fields are copied. Settings that stub components keep in
			// auto-properties stay at their initial values in the clone, such as a camera's depth
			// or cullingMask, a canvas's sortingOrder or worldCamera, and a renderer's
			// sortingOrder. Unity's Instantiate copies every setting of a built-in component.
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopySerialized(pair.Key, pair.Value, map, 0);

			var scene = ReferenceEquals(parent, null) ? ActiveSceneData : parent.gameObject._scene;
			var rt = root._transform;
			if (!ReferenceEquals(parent, null))
			{
				rt._parent = parent;
				parent._children.Add(rt);
			}
			else if (scene != null)
				scene.Roots.Add(rt);
			if (position.HasValue)
				rt.position = position.Value;
			if (rotation.HasValue)
				rt.rotation = rotation.Value;
			if (!position.HasValue && worldSpace && !ReferenceEquals(parent, null))
			{
				rt.position = go._transform.position;
				rt.rotation = go._transform.rotation;
			}
			MoveToScene(root, scene);
			UpdateActivation(root);
			return component != null ? map[component] : root;
		}

		private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, null, src._placeholder, src._placeholderDepth);
			if (src._transform is RectTransform && !(go._transform is RectTransform))
				UseRectTransform(go);
			go._transform.CopyFrom(src._transform);
			go._activeSelf = src._activeSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			go._content = src._content;
			go._contentRoot = src._contentRoot;
			map[src] = go;
			map[src._transform] = go._transform;
			foreach (var c in src._components)
			{
				if (c._destroyed || c is Transform)
					continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy._gameObject = go;
				var b = copy as Behaviour;
				if (b != null)
					b._enabled = ((Behaviour)c)._enabled;
				go._components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src._transform._children)
			{
				var cc = CloneTree(child.gameObject, map);
				cc._transform._parent = go._transform;
				go._transform._children.Add(cc._transform);
			}
			return go;
		}

		/// <summary>The fields the engine would store for the type: public or [SerializeField], not static, not [NonSerialized].</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			return _serializedFields.GetOrAdd(type, t =>
			{
				var list = new List<FieldInfo>();
				for (var bt = t; bt != null && bt != typeof(object) && bt != typeof(Object) && bt != typeof(Component) && bt != typeof(Behaviour) && bt != typeof(MonoBehaviour); bt = bt.BaseType)
					foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(NonSerializedAttribute), false))
							continue;
						if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
							list.Add(f);
					}
				return list.ToArray();
			});
		}

		private static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.IsSerializable && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		/// <summary>A serializable class's new instance as the engine's serializer makes it: by its constructor without parameters, else with none run.</summary>
		internal static object NewSerialized(Type type)
		{
			return type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
		}

		private static void CopySerialized(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in SerializedFields(from.GetType()))
			{
				object value;
				if (TryCopyValue(f.FieldType, f.GetValue(from), map, depth, out value))
					f.SetValue(to, value);
			}
		}

		private static bool TryCopyValue(Type type, object value, Dictionary<Object, Object> map, int depth, out object copy)
		{
			copy = null;
			if (value == null)
				return true;
			var obj = value as Object;
			if (obj != null)
			{
				Object mapped;
				copy = map.TryGetValue(obj, out mapped) ? mapped : obj;
				return true;
			}
			// A struct value is copied whole, including its fields that Unity would not serialize
			// and structs not marked serializable, which Unity's Instantiate leaves at their
			// defaults.
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
			{
				copy = value;
				return true;
			}
			if (type.IsArray)
			{
				var src = (Array)value;
				var et = type.GetElementType();
				var dst = Array.CreateInstance(et, src.Length);
				for (var i = 0; i < src.Length; i++)
				{
					object e;
					if (TryCopyValue(et, src.GetValue(i), map, depth + 1, out e))
						dst.SetValue(e, i);
				}
				copy = dst;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var et = type.GetGenericArguments()[0];
				var dst = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value)
				{
					object e;
					dst.Add(TryCopyValue(et, item, map, depth + 1, out e) ? e : null);
				}
				copy = dst;
				return true;
			}
			if (depth < 8 && (IsSerializableClass(value.GetType()) || (value.GetType().IsClass && value.GetType().IsSerializable && !(value is Delegate))))
			{
				copy = NewSerialized(value.GetType());
				CopySerialized(value, copy, map, depth + 1);
				return true;
			}
			return false;
		}

		// ---- placeholders ----

		/// <summary>
		/// Fills the serialized fields the component left empty, as the scene or prefab would have: objects and
		/// components with blank placeholders (children of go), assets with blank assets, arrays and lists with
		/// empty ones (a list keyed by an enum with an entry for each value, in place of an empty one the code
		/// starts with), strings with "" and serializable classes with new instances. The engine's own components
		/// get their parts the same way (a toggle's graphic, an input field's text, a scroll view's content).
		/// </summary>
		internal static void FillPlaceholders(Component c, GameObject go, int depth)
		{
			FillFields(c, go, depth, 0);
		}

		internal static void FillFields(object target, GameObject go, int depth, int nesting)
		{
			foreach (var f in SerializedFields(target.GetType()))
			{
				var current = f.GetValue(target);
				// A serializable class the code made itself (an initializer) still has the prefab's parts filled.
				if (current != null && !(current is ICollection) && nesting < 4 && IsSerializableClass(current.GetType()))
				{
					FillFields(current, go, depth, nesting + 1);
					continue;
				}
				if (current != null && !(current is Object && (Object)current == null) && !(current is ICollection && ((ICollection)current).Count == 0))
					continue;
				var value = Blank(f.FieldType, f.Name, go, depth, nesting);
				if (current != null && !(value is ICollection && ((ICollection)value).Count > 0))
					continue;
				if (value != null)
					f.SetValue(target, value);
			}
		}

		private static object Blank(Type type, string name, GameObject go, int depth, int nesting)
		{
			if (type == typeof(string))
				return "";
			if (type == typeof(GameObject))
				return PlaceholderChild(name, go, depth);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract)
					type = ConcreteComponent(type);
				if (type == null || type.IsInterface || type.ContainsGenericParameters)
					return null;
				var child = PlaceholderChild(name, go, depth);
				return typeof(Transform).IsAssignableFrom(type) ? (object)(type.IsInstanceOfType(child._transform) ? child._transform : null) : AddComponent(child, type);
			}
			// A reference of no declared kind (a callback's target) stays empty: only the prefab says what it is.
			if (typeof(Object).IsAssignableFrom(type))
				return type == typeof(Object) ? null : BlankAsset(type, name);
			if (type.IsArray)
			{
				var entries = KeyedEntries(type.GetElementType(), go, depth, nesting);
				var array = Array.CreateInstance(type.GetElementType(), entries.Count);
				for (var i = 0; i < entries.Count; i++)
					array.SetValue(entries[i], i);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var entry in KeyedEntries(type.GetGenericArguments()[0], go, depth, nesting))
					list.Add(entry);
				return list;
			}
			if (nesting < 4 && IsSerializableClass(type))
			{
				var value = Activator.CreateInstance(type, true);
				FillFields(value, go, depth, nesting + 1);
				return value;
			}
			return null;
		}

		/// <summary>
		/// The entries of a list whose entry names a value of an enum (its first enum field): one for each value, as
		/// the prefab's list keyed by that enum holds, the rest of each entry blank. Any other list, and one of the
		/// engine's own classes (an event's persistent calls), is empty.
		/// </summary>
		private static List<object> KeyedEntries(Type type, GameObject go, int depth, int nesting)
		{
			var entries = new List<object>();
			if (nesting >= 4 || type.Assembly == typeof(Runtime).Assembly || !(IsSerializableClass(type) || (type.IsValueType && !type.IsPrimitive && !type.IsEnum && type.IsSerializable)))
				return entries;
			var key = SerializedFields(type).FirstOrDefault(f => f.FieldType.IsEnum);
			if (key == null)
				return entries;
			foreach (var value in Enum.GetValues(key.FieldType))
			{
				var entry = Activator.CreateInstance(type, true);
				key.SetValue(entry, value);
				FillFields(entry, go, depth, nesting + 1);
				entries.Add(entry);
			}
			return entries;
		}

		/// <summary>The prefab holds some concrete kind of an abstract component or an interface: the first component, by name, of its assembly.</summary>
		private static Type ConcreteComponent(Type type)
		{
			Type found;
			lock (Concrete)
				if (!Concrete.TryGetValue(type, out found))
					Concrete[type] = found = type.Assembly.GetTypes()
						.Where(t => !t.IsAbstract && !t.ContainsGenericParameters && typeof(Component).IsAssignableFrom(t) && type.IsAssignableFrom(t))
						.OrderBy(t => t.FullName, StringComparer.Ordinal).FirstOrDefault();
			return found;
		}

		private static readonly Dictionary<Type, Type> Concrete = new Dictionary<Type, Type>();

		internal static GameObject PlaceholderChild(string name, GameObject parent, int depth)
		{
			var child = new GameObject(name, parent._scene, true, depth);
			var t = child._transform;
			if (parent._scene != null)
				parent._scene.Roots.Remove(t);
			t._parent = parent._transform;
			parent._transform._children.Add(t);
			return child;
		}

		/// <summary>A blank asset of the type (art that is not written), or null if the type can't be made.</summary>
		internal static Object BlankAsset(Type type, string name)
		{
			if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
				return null;
			Object asset;
			if (typeof(ScriptableObject).IsAssignableFrom(type))
				asset = ScriptableObject.CreateInstance(type);
			else if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				asset = (Object)Activator.CreateInstance(type, true);
			else
				return null;
			if (asset != null)
				asset.name = name;
			return asset;
		}
	}
}
