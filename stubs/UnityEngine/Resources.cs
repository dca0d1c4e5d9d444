// Stand-in of the Unity engine: Resources and TextAsset (text assets read from the client's resource folder; prefabs and art that are not written load as blank placeholders, a prefab with the content of its .prefab.json, PrefabContent.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] _bytes;

		public TextAsset()
			: this("")
		{
		}

		public TextAsset(string text)
		{
			_bytes = Encoding.UTF8.GetBytes(text ?? "");
		}

		internal TextAsset(byte[] bytes)
		{
			_bytes = bytes;
		}

		public string text
		{
			get
			{
				var offset = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(_bytes, offset, _bytes.Length - offset);
			}
		}

		public byte[] bytes
		{
			get { return _bytes; }
		}

		public override string ToString()
		{
			return text;
		}
	}

	/// <summary>
	/// Setting: UNITY_RESOURCES_PATH, the folder of the client's resources (the engine's Resources folders). By
	/// default the first 007_Rambo/Resources found upward from the working folder or from the program's folder.
	/// A text asset is a file there whose name without extension is the path; a missing one loads as null, as in
	/// the engine. Everything else (prefabs, materials, sprites, ...) is not written and loads as a blank placeholder;
	/// a prefab's placeholder holds what its content file gives (path + ".prefab.json", see PrefabContent).
	/// </summary>
	public static class Resources
	{
		private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

		internal static string Folder
		{
			get
			{
				var configured = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
				if (!string.IsNullOrEmpty(configured))
					return configured;
				foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
					{
						var candidate = Path.Combine(dir.FullName, "007_Rambo", "Resources");
						if (Directory.Exists(candidate))
							return candidate;
					}
				return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
			}
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
				return null;
			var type = systemTypeInstance;
			var key = type.FullName + ":" + path;
			lock (_loaded)
			{
				Object cached;
				if (_loaded.TryGetValue(key, out cached) && cached)
					return cached;
				var asset = Make(path, type);
				if (asset != null)
					_loaded[key] = asset;
				return asset;
			}
		}

		private static Object Make(string path, Type type)
		{
			var name = Path.GetFileName(path);
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				var file = FindText(path);
				if (file != null)
					return new TextAsset(File.ReadAllBytes(file)) { name = name };
				if (type == typeof(TextAsset))
					return null;
				type = typeof(GameObject);
			}
			if (type == typeof(GameObject))
			{
				var prefab = new GameObject(name, null, true, 0);
				PrefabContent.Apply(prefab, path);
				return prefab;
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				var prefab = (GameObject)Load(path, typeof(GameObject));
				return prefab == null ? null : prefab.GetComponent(type);
			}
			if (typeof(Object).IsAssignableFrom(type))
				return Runtime.BlankAsset(type, name);
			return null;
		}

		private static string FindText(string path)
		{
			var full = Path.Combine(Folder, path.Replace('/', Path.DirectorySeparatorChar));
			var dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
				return null;
			foreach (var ext in TextExtensions)
				if (File.Exists(full + ext))
					return full + ext;
			return null;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			lock (_loaded)
			{
				var keys = new List<string>();
				foreach (var pair in _loaded)
					if (ReferenceEquals(pair.Value, assetToUnload))
						keys.Add(pair.Key);
				foreach (var k in keys)
					_loaded.Remove(k);
			}
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation(() => true, null);
		}
	}
}
