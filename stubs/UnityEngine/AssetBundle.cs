// Stand-in of the Unity engine: AssetBundle (downloaded bundles hold no real art: the assets asked of them are blank placeholders).
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		private readonly byte[] _data;

		private AssetBundle(byte[] data)
		{
			_data = data;
		}

		/// <summary>Any non-empty data counts as a bundle; empty data logs the engine's error and gives null.</summary>
		internal static AssetBundle FromBytes(byte[] data, string source)
		{
			if (data == null || data.Length == 0)
			{
				Debug.LogError("The AssetBundle '" + source + "' can't be loaded because it is not a valid asset bundle.");
				return null;
			}
			return new AssetBundle(data) { name = source };
		}

		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			return FromBytes(binary, "memory");
		}

		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
		{
			return new AssetBundleCreateRequest(FromBytes(binary, "memory"));
		}

		public bool isStreamedSceneAssetBundle
		{
			get { return false; }
		}

		public bool Contains(string name)
		{
			return true;
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return (T)LoadAsset(name, typeof(T));
		}

		public Object LoadAsset(string name)
		{
			return LoadAsset(name, typeof(GameObject));
		}

		public Object LoadAsset(string name, Type type)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var prefab = new GameObject(name, null, true, 0);
				return type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
			}
			return Runtime.BlankAsset(type, name);
		}

		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
		{
			return new AssetBundleRequest(LoadAsset(name, typeof(T)));
		}

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			return new AssetBundleRequest(LoadAsset(name, type));
		}

		public string[] GetAllAssetNames()
		{
			return new string[0];
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			_destroyed = true;
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		private readonly AssetBundle _bundle;

		internal AssetBundleCreateRequest(AssetBundle bundle)
			: base(() => true, null)
		{
			_bundle = bundle;
		}

		public AssetBundle assetBundle
		{
			get { return _bundle; }
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		private readonly Object _asset;

		internal AssetBundleRequest(Object asset)
			: base(() => true, null)
		{
			_asset = asset;
		}

		public Object asset
		{
			get { return _asset; }
		}

		public Object[] allAssets
		{
			get { return _asset != null ? new[] { _asset } : new Object[0]; }
		}
	}
}
