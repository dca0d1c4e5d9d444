// Stand-in of the Unity engine: AssetBundle (a downloaded bundle holds no real art; loading checks only that there is data).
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

		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
		{
			return new AssetBundleCreateRequest(FromBytes(binary, "memory"));
		}

		/// <summary>The engine's assets are not written: an asset asked of a bundle loads as the engine's placeholder for it.</summary>
		public Object LoadAsset(string name, Type type)
		{
			return Resources.Load(name, type);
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
}
