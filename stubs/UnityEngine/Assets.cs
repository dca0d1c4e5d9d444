// Stand-in of the Unity engine: the asset types (textures, sprites, materials, shaders, meshes, fonts, clips, ScriptableObject) as plain holders of what is set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
		Mirror = 2,
		MirrorOnce = 3
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Depth = 1,
		Default = 7
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
	}

	/// <summary>A texture that keeps its pixels (Color32 per pixel); LoadImage keeps the encoded bytes only.</summary>
	public class Texture2D : Texture
	{
		private Color32[] _pixels;
		private byte[] _encoded;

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

		public static Texture2D whiteTexture
		{
			get
			{
				var t = new Texture2D(4, 4);
				t.SetPixels32(Fill(new Color32(255, 255, 255, 255), 16));
				return t;
			}
		}

		public static Texture2D blackTexture
		{
			get { return new Texture2D(4, 4); }
		}

		private static Color32[] Fill(Color32 c, int n)
		{
			var a = new Color32[n];
			for (var i = 0; i < n; i++)
				a[i] = c;
			return a;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
				_pixels[y * width + x] = color;
		}

		public Color GetPixel(int x, int y)
		{
			return x >= 0 && y >= 0 && x < width && y < height ? (Color)_pixels[y * width + x] : Color.clear;
		}

		public void SetPixels(Color[] colors)
		{
			for (var i = 0; i < _pixels.Length && i < colors.Length; i++)
				_pixels[i] = colors[i];
		}

		public void SetPixels32(Color32[] colors)
		{
			for (var i = 0; i < _pixels.Length && i < colors.Length; i++)
				_pixels[i] = colors[i];
		}

		public Color[] GetPixels()
		{
			var result = new Color[_pixels.Length];
			for (var i = 0; i < result.Length; i++)
				result[i] = _pixels[i];
			return result;
		}

		public Color32[] GetPixels32()
		{
			return (Color32[])_pixels.Clone();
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

		/// <summary>Keeps the encoded image; the size is read from a PNG header when there is one.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0)
				return false;
			_encoded = data;
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
				Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
			return true;
		}

		public byte[] EncodeToPNG()
		{
			return _encoded ?? new byte[0];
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

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
			: this(width, height, depth)
		{
		}

		public int depth { get; set; }
		public bool IsCreated() { return true; }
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
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }
		public Rect textureRect { get { return rect; } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			var s = Create(texture, rect, pivot, pixelsPerUnit);
			s.border = border;
			return s;
		}
	}

	public enum SpriteMeshType
	{
		FullRect = 0,
		Tight = 1
	}

	/// <summary>Shaders are found by name; SetGlobal* values are kept.</summary>
	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, object> _globals = new Dictionary<string, object>();
		private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

		private Shader()
		{
		}

		public static int globalMaximumLOD { get; set; } = int.MaxValue;
		public int maximumLOD { get; set; } = int.MaxValue;
		public bool isSupported { get { return true; } }

		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}

		public static int PropertyToID(string name)
		{
			lock (_ids)
			{
				int id;
				if (!_ids.TryGetValue(name, out id))
					_ids[name] = id = _ids.Count + 1;
				return id;
			}
		}

		public static void SetGlobalFloat(string name, float value) { _globals[name] = value; }
		public static void SetGlobalFloat(int nameID, float value) { _globals["#" + nameID] = value; }
		public static void SetGlobalInt(string name, int value) { _globals[name] = value; }
		public static void SetGlobalColor(string name, Color value) { _globals[name] = value; }
		public static void SetGlobalColor(int nameID, Color value) { _globals["#" + nameID] = value; }
		public static void SetGlobalVector(string name, Vector4 value) { _globals[name] = value; }
		public static void SetGlobalTexture(string name, Texture value) { _globals[name] = value; }
		public static void SetGlobalTexture(int nameID, Texture value) { _globals["#" + nameID] = value; }
		public static void SetGlobalMatrix(string name, Matrix4x4 value) { _globals[name] = value; }
		public static void SetGlobalMatrix(int nameID, Matrix4x4 value) { _globals["#" + nameID] = value; }
		public static void EnableKeyword(string keyword) { _globals["keyword:" + keyword] = true; }
		public static void DisableKeyword(string keyword) { _globals.Remove("keyword:" + keyword); }

		public static float GetGlobalFloat(string name)
		{
			object v;
			return _globals.TryGetValue(name, out v) && v is float ? (float)v : 0f;
		}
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
			renderQueue = source.renderQueue;
			name = source.name;
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;
		public int passCount { get { return 1; } }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;

		public string[] shaderKeywords
		{
			get { return new List<string>(_keywords).ToArray(); }
			set { _keywords = new HashSet<string>(value ?? new string[0]); }
		}

		public bool HasProperty(string name) { return _properties.ContainsKey(name); }
		public bool HasProperty(int nameID) { return _properties.ContainsKey("#" + nameID); }

		public void SetFloat(string name, float value) { _properties[name] = value; }
		public void SetFloat(int nameID, float value) { _properties["#" + nameID] = value; }
		public void SetInt(string name, int value) { _properties[name] = (float)value; }
		public void SetColor(string name, Color value) { _properties[name] = value; }
		public void SetColor(int nameID, Color value) { _properties["#" + nameID] = value; }
		public void SetVector(string name, Vector4 value) { _properties[name] = value; }
		public void SetTexture(string name, Texture value) { _properties[name] = value; }
		public void SetTexture(int nameID, Texture value) { _properties["#" + nameID] = value; }
		public void SetMatrix(string name, Matrix4x4 value) { _properties[name] = value; }

		public float GetFloat(string name) { return Get(name, 0f); }
		public float GetFloat(int nameID) { return Get("#" + nameID, 0f); }
		public int GetInt(string name) { return (int)Get(name, 0f); }
		public Color GetColor(string name) { return Get(name, new Color(0f, 0f, 0f, 0f)); }
		public Color GetColor(int nameID) { return Get("#" + nameID, new Color(0f, 0f, 0f, 0f)); }
		public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public Texture GetTexture(int nameID) { return Get<Texture>("#" + nameID, null); }

		public void EnableKeyword(string keyword) { _keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { _keywords.Remove(keyword); }
		public bool IsKeywordEnabled(string keyword) { return _keywords.Contains(keyword); }

		public void CopyPropertiesFromMaterial(Material mat)
		{
			_properties = new Dictionary<string, object>(mat._properties);
			_keywords = new HashSet<string>(mat._keywords);
		}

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
		public void SetFloat(int nameID, float value) { _properties["#" + nameID] = value; }
		public void SetColor(string name, Color value) { _properties[name] = value; }
		public void SetColor(int nameID, Color value) { _properties["#" + nameID] = value; }
		public void SetVector(string name, Vector4 value) { _properties[name] = value; }
		public void SetTexture(string name, Texture value) { _properties[name] = value; }
		public void Clear() { _properties.Clear(); }

		public float GetFloat(string name)
		{
			object v;
			return _properties.TryGetValue(name, out v) && v is float ? (float)v : 0f;
		}
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Vector2[] uv3 { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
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

		public void RecalculateBounds()
		{
			if (vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			var b = new Bounds(vertices[0], Vector3.zero);
			foreach (var v in vertices)
				b.Encapsulate(v);
			bounds = b;
		}

		public void RecalculateNormals()
		{
		}

		public void MarkDynamic()
		{
		}
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public sealed class Font : Object
	{
		public int fontSize { get; set; } = 16;
		public bool dynamic { get { return true; } }
		public int lineHeight { get { return fontSize; } }
		public Material material { get; set; }

		public bool HasCharacter(char c)
		{
			return true;
		}

		public void RequestCharactersInTexture(string characters)
		{
		}

		public void RequestCharactersInTexture(string characters, int size, FontStyle style)
		{
		}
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

	/// <summary>Fog and ambient settings of the scene, kept as set.</summary>
	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.gray;
		public static float fogDensity { get; set; } = 0.01f;
		public static Color ambientLight { get; set; } = Color.gray;
	}
}
