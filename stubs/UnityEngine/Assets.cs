// Stand-in of the Unity engine: the asset types (textures, sprites, materials, shaders, meshes, fonts, ScriptableObject, render settings) as plain holders of what is set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
	}

	/// <summary>A texture that keeps its pixels (Color32 per pixel); LoadImage keeps the encoded bytes only.</summary>
	public class Texture2D : Texture
	{
		private Color32[] _pixels;

		private Texture2D()
			: this(1, 1)
		{
		}

		public Texture2D(int width, int height)
			: this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			base.width = width;
			base.height = height;
			format = textureFormat;
			_pixels = new Color32[Math.Max(0, width * height)];
		}

		public TextureFormat format { get; private set; }

		public void SetPixel(int x, int y, Color color)
		{
			// Coordinates outside the texture are dropped here, while Unity clamps or repeats them
			// by the texture's wrapMode.
			if (x >= 0 && y >= 0 && x < width && y < height)
				_pixels[y * width + x] = color;
		}

		public void SetPixels(Color[] colors)
		{
			// An array of the wrong size is copied as far as both reach; Unity rejects one with
			// fewer than width times height colors.
			for (var i = 0; i < _pixels.Length && i < colors.Length; i++)
				_pixels[i] = colors[i];
		}

		/// <summary>Fills the block at (x, y) of blockWidth by blockHeight, row by row from the colors; pixels outside the texture are skipped.</summary>
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (var row = 0; row < blockHeight; row++)
				for (var col = 0; col < blockWidth; col++)
				{
					var i = row * blockWidth + col;
					if (i < colors.Length)
						SetPixel(x + col, y + row, colors[i]);
				}
		}

		public void SetPixels32(Color32[] colors)
		{
			for (var i = 0; i < _pixels.Length && i < colors.Length; i++)
				_pixels[i] = colors[i];
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps)
		{
		}

		public bool Resize(int width, int height)
		{
			base.width = width;
			base.height = height;
			_pixels = new Color32[Math.Max(0, width * height)];
			return true;
		}

		/// <summary>The size is read from a PNG header; the pixels are not decoded.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0)
				return false;
			// Data that is not PNG keeps the old size and still gives true, where Unity decodes
			// JPG as well and gives false on data it cannot read.
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
				Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
			return true;
		}

		internal override Object CloneAsset()
		{
			var copy = (Texture2D)base.CloneAsset();
			copy._pixels = (Color32[])_pixels.Clone();
			return copy;
		}
	}

	public class RenderTexture : Texture
	{
		private RenderTexture()
			: this(256, 256, 0)
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
			base.width = width;
			base.height = height;
			this.depth = depth;
		}

		public int depth { get; set; }
		public bool Create() { return true; }
		public void Release() { }
		public static RenderTexture active { get; set; }
	}

	public sealed class Sprite : Object
	{
		private Sprite()
		{
			rect = new Rect(0f, 0f, 0f, 0f);
			pivot = Vector2.zero;
		}

		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public Vector4 border { get; private set; }
		/// <summary>
		/// The bounds are centered on the origin whatever the pivot; Unity offsets them by it, so a
		/// sprite pivoted at a corner has its center half its size away.
		/// </summary>
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// pivot keeps the fraction passed in, whereas Unity's Sprite.pivot reports pixels:
			// (0.5, 0.5) on a 64 by 32 rect reads (32, 16) there.
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
		}
	}

	/// <summary>Shaders are found by name; SetGlobal* values are kept.</summary>
	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, object> _globals = new Dictionary<string, object>();
		private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

		private Shader()
		{
		}

		public int maximumLOD { get; set; } = int.MaxValue;

		public static Shader Find(string name)
		{
			// Any name gives a shader here, even one that exists nowhere; Unity's Shader.Find
			// returns null for an unknown name.
			return new Shader { name = name };
		}

		public static void SetGlobalFloat(string name, float value) { _globals[name] = value; }
		public static void SetGlobalColor(string name, Color value) { _globals[name] = value; }
		public static void SetGlobalTexture(string name, Texture value) { _globals[name] = value; }
		public static void SetGlobalMatrix(string name, Matrix4x4 value) { _globals[name] = value; }
		public static void EnableKeyword(string keyword) { _globals["keyword:" + keyword] = true; }
		public static void DisableKeyword(string keyword) { _globals.Remove("keyword:" + keyword); }
	}

	/// <summary>A material keeps the properties set on it; a property counts as present once set.</summary>
	public class Material : Object
	{
		private Dictionary<string, object> _properties = new Dictionary<string, object>();
		private HashSet<string> _keywords = new HashSet<string>();

		private Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			_properties = new Dictionary<string, object>(source._properties);
			_keywords = new HashSet<string>(source._keywords);
			name = source.name;
		}

		public Shader shader { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public bool HasProperty(string name) { return _properties.ContainsKey(name); }

		public void SetFloat(string name, float value) { _properties[name] = value; }
		public void SetInt(string name, int value) { _properties[name] = (float)value; }
		public void SetColor(string name, Color value) { _properties[name] = value; }
		public void SetTexture(string name, Texture value) { _properties[name] = value; }

		public int GetInt(string name) { return (int)Get(name, 0f); }
		public Color GetColor(string name) { return Get(name, new Color(0f, 0f, 0f, 0f)); }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }

		public void EnableKeyword(string keyword) { _keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { _keywords.Remove(keyword); }

		private T Get<T>(string name, T fallback)
		{
			object v;
			return _properties.TryGetValue(name, out v) && v is T ? (T)v : fallback;
		}

		internal override Object CloneAsset()
		{
			var copy = (Material)base.CloneAsset();
			copy._properties = new Dictionary<string, object>(_properties);
			copy._keywords = new HashSet<string>(_keywords);
			return copy;
		}
	}

	public sealed class MaterialPropertyBlock
	{
		private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

		public bool isEmpty { get { return _properties.Count == 0; } }
		public void SetFloat(string name, float value) { _properties[name] = value; }
		public void SetColor(string name, Color value) { _properties[name] = value; }
		public void SetTexture(string name, Texture value) { _properties[name] = value; }
		public void Clear() { _properties.Clear(); }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Vector2[] uv3 { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		/// <summary>
		/// Setting triangles leaves bounds unchanged here; Unity recalculates the bounds when
		/// triangles are assigned.
		/// </summary>
		public int[] triangles { get; set; } = new int[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Bounds bounds { get; set; }
		public int vertexCount { get { return vertices.Length; } }

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			uv2 = new Vector2[0];
			uv3 = new Vector2[0];
			colors = new Color[0];
			colors32 = new Color32[0];
			triangles = new int[0];
			normals = new Vector3[0];
		}
	}

	public sealed class Font : Object
	{
		public int fontSize { get; set; } = 16;
		public bool dynamic { get { return true; } }
		public Material material { get; set; }
	}

	/// <summary>A script's data asset; CreateInstance makes a blank one, Awake and OnEnable are called as in the engine.</summary>
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(string className)
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				foreach (var type in SafeTypes(assembly))
					if (type.Name == className && typeof(ScriptableObject).IsAssignableFrom(type))
						return CreateInstance(type);
			return null;
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			CallMessage(so, "Awake");
			CallMessage(so, "OnEnable");
			return so;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		private static Type[] SafeTypes(System.Reflection.Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (System.Reflection.ReflectionTypeLoadException e)
			{
				return Array.FindAll(e.Types, t => t != null);
			}
		}

		private static void CallMessage(ScriptableObject so, string name)
		{
			for (var t = so.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
			{
				var mi = t.GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (mi == null)
					continue;
				try
				{
					mi.Invoke(so, null);
				}
				catch (System.Reflection.TargetInvocationException e)
				{
					Debug.LogException(e.InnerException ?? e);
				}
				return;
			}
		}
	}

	/// <summary>Static batching: the stand-in has no meshes to merge, so Combine leaves the objects as they are.</summary>
	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot)
		{
		}
	}

	/// <summary>Fog and ambient settings of the scene, kept as set.</summary>
	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}
}
