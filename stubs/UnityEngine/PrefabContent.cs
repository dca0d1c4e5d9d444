// Stand-in of the Unity engine: a prefab's content, the serialized values its views read that no declared type gives.
//
// One file a prefab: 007_Rambo/Resources/<the prefab's resource path>.prefab.json, holding one node, the prefab's root object.
// A node: { "<ComponentType>": { "<field>": <value>, ... }, ..., "children": [ <node>, ... ] } (a child node also has "name", and
// "position": [ x, y, z ] where it stands in its parent).
// "active": false in a node: the object starts inactive, as after SetActive(false); Instantiate'd copies keep it.
// A component it names (short or full type name) is on the placeholder from the start, before Awake; one asked of it later
// (GetComponent adds it) gets its fields then; Instantiate'd copies keep them. All else stays a blank placeholder.
// A field's value, by the field's type (a serialized field: public or [SerializeField], of the type or its bases):
//   number, bool, string, enum (its name)   as is             array or list        [ <value>, ... ]
//   [Serializable] class or struct          { "<field>": <value>, ... }, the fields not named blank as on a placeholder
//   GameObject, component or Object         <node>: a child object of that name (the field's name when none) with the components
//                                           it names; the field takes the one of its type (added when none named is)
//                                           "<ComponentType>": the prefab's own component of that type (a callback's target): the
//                                           nearest object up from the field's that names it, else the root's
//                                           "<name>" or "<name>/<name>": a child (made blank) of that name or path, with the
//                                           component of the field's type
//                                           { "prefab": "<resource path>" }: another prefab (a template the code copies), with
//                                           its own content file if any; { "instance": "<resource path>", "name": .. }: a child
//                                           that is a copy of it (a nested prefab)
//   sprite, clip or other asset             "<name>" or { "name": "<name>", "<field>": <value> }: a blank one
// A button's onClick (any UnityEvent) set in the editor: "Button": { "m_OnClick": { "m_PersistentCalls": [ { "m_Target":
// "<ComponentType>", "m_MethodName": "<method>" } ] } }; its Invoke calls them before the listeners the code adds. A call with an
// argument of its own: "m_Mode": "Int" (Float, String, Bool), "m_Arguments": { "m_IntArgument": 1 } (m_FloatArgument, ...).
// Animator "_clips": [ { "name": "<state>", "_length": 1, "_events": [ { "functionName": "<method>" } ] } ]: the first clip
// plays when the object comes alive; a clip's events are sent to the object's scripts when it plays to its end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	internal static class PrefabContent
	{
		private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

		/// <summary>Gives the placeholder made for the resource path the content of its file, if there is one.</summary>
		internal static void Apply(GameObject go, string path)
		{
			var file = Path.Combine(Resources.Folder, path.Replace('/', Path.DirectorySeparatorChar) + ".prefab.json");
			if (!File.Exists(file))
				return;
			go._contentRoot = true;
			ApplyNode(go, JObject.Parse(File.ReadAllText(file)));
		}

		private static void ApplyNode(GameObject go, JObject node)
		{
			go._content = node;
			foreach (var p in node.Properties())
				if (p.Name == "children")
					foreach (JObject child in (JArray)p.Value)
						ApplyNode(Child(go, (string)child["name"]), child);
				else if (p.Name == "position")
					go.transform.localPosition = new Vector3((float)p.Value[0], (float)p.Value[1], (float)p.Value[2]);
				else if (p.Name == "active")
					go.SetActive((bool)p.Value);
				else if (p.Name != "name")
				{
					var type = ComponentType(p.Name);
					if (type == null)
						Debug.LogError("Prefab content of " + go.name + ": no component type " + p.Name);
					else
						go.GetComponent(type);
				}
		}

		/// <summary>Sets the fields the object's node gives for the component just added to it.</summary>
		internal static void ApplyComponent(Component c, GameObject go)
		{
			var fields = (go._content[c.GetType().Name] ?? go._content[c.GetType().FullName]) as JObject;
			if (fields != null)
				SetFields(c, fields, go);
		}

		private static void SetFields(object target, JObject fields, GameObject go)
		{
			foreach (var p in fields.Properties())
			{
				var f = Runtime.SerializedFields(target.GetType()).FirstOrDefault(x => x.Name == p.Name);
				if (f == null)
				{
					if (!(target is Object && p.Name == "name"))
						Debug.LogError("Prefab content of " + go.name + ": " + target.GetType().Name + " has no serialized field " + p.Name);
					continue;
				}
				f.SetValue(target, Value(f.FieldType, p.Value, f.Name, go));
			}
		}

		private static object Value(Type type, JToken token, string name, GameObject go)
		{
			if (token.Type == JTokenType.Null)
				return null;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object))
				return Reference(type, token, name, go);
			if (typeof(Object).IsAssignableFrom(type))
			{
				var asset = Runtime.BlankAsset(type, token.Type == JTokenType.String ? (string)token : (string)token["name"] ?? name);
				if (token is JObject)
					SetFields(asset, (JObject)token, go);
				return asset;
			}
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				var et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				var items = ((JArray)token).Select(t => Value(et, t, name, go)).ToList();
				var list = type.IsArray ? Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(type);
				for (var i = 0; i < items.Count; i++)
					if (type.IsArray)
						list[i] = items[i];
					else
						list.Add(items[i]);
				return list;
			}
			if (token is JObject && !type.IsPrimitive)
			{
				var value = Runtime.NewSerialized(type);
				SetFields(value, (JObject)token, go);
				if (!type.IsValueType)
					Runtime.FillFields(value, go, go._placeholderDepth + 1, 1);
				return value;
			}
			return token.ToObject(type);
		}

		/// <summary>An object or component the field refers to: a child of go, the prefab's own component, or another prefab.</summary>
		private static object Reference(Type type, JToken token, string name, GameObject go)
		{
			GameObject target;
			Type listed = null;
			if (token.Type == JTokenType.String)
			{
				var named = ComponentType((string)token);
				if (named != null && type.IsAssignableFrom(named))
					return Owner(go, named).GetComponent(named);
				target = Child(go, (string)token);
			}
			else if (token["prefab"] != null)
				target = Resources.Load<GameObject>((string)token["prefab"]);
			else if (token["instance"] != null)
			{
				target = Object.Instantiate(Resources.Load<GameObject>((string)token["instance"]), go.transform);
				target.name = (string)token["name"] ?? name;
			}
			else
			{
				target = Child(go, (string)token["name"] ?? name);
				ApplyNode(target, (JObject)token);
				listed = ((JObject)token).Properties().Select(p => ComponentType(p.Name)).FirstOrDefault(t => t != null);
			}
			if (type == typeof(GameObject) || (type == typeof(Object) && listed == null))
				return target;
			if (typeof(Transform).IsAssignableFrom(type))
				return target.transform;
			return target.GetComponent(type == typeof(Object) ? listed : type);
		}

		/// <summary>The child of that name or path ("a/b") the content made, or a new blank one.</summary>
		private static GameObject Child(GameObject go, string path)
		{
			foreach (var name in path.Split('/'))
			{
				var found = go._transform._children.FirstOrDefault(t => t.gameObject._content != null && t.name == name);
				if (found != null)
					go = found.gameObject;
				else
				{
					go = Runtime.PlaceholderChild(name, go, go._placeholderDepth + 1);
					go._content = new JObject();
				}
			}
			return go;
		}

		/// <summary>The object, go or one above it, whose node names the component type (a part's own component), else the prefab's root.</summary>
		private static GameObject Owner(GameObject go, Type type)
		{
			while (!go._contentRoot && go._content[type.Name] == null && go._content[type.FullName] == null && !ReferenceEquals(go._transform._parent, null))
				go = go._transform._parent.gameObject;
			return go;
		}

		private static Type ComponentType(string name)
		{
			lock (_types)
			{
				Type found;
				if (!_types.TryGetValue(name, out found))
					_types[name] = found = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
					{
						try { return a.GetTypes(); }
						catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
					}).FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
				return found;
			}
		}
	}
}
