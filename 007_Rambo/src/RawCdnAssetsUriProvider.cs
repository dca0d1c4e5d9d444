/*
 * Builds CDN URLs for assets by writing the manifest version into the file name just before the
 * extension, so each version gets its own URL.
 */
using System.Collections.Generic;
using Elravan.Log;

namespace Rambo
{
	public class RawCdnAssetsUriProvider
	{
		private readonly Dictionary<string, int> _assetVersionMap;
		private readonly string _cdnUrl;

		public RawCdnAssetsUriProvider(string cdnUrl, Dictionary<string, int> assetVersionMap)
		{
			_cdnUrl = cdnUrl;
			_assetVersionMap = assetVersionMap;
		}

		/// <summary>
		/// A path missing from the manifest logs a warning and gives -1, which GetAssetUri treats
		/// as "no URI".
		/// </summary>
		public int GetAssetVersion(string assetPath)
		{
			if (_assetVersionMap.ContainsKey(assetPath))
				return _assetVersionMap[assetPath];
			Tracer.LogWarning(string.Format("No asset {0} in manifest", assetPath),
				TagType.Assets);
			return -1;
		}

		public string GetAssetUri(string assetPath)
		{
			var assetVersion = GetAssetVersion(assetPath);
		
			if (assetVersion == -1)
				return null;

			// Scans the whole path from its end for the last dot, so a dot in a directory name
			// also counts if the file has none. For example, "ui/icon.png" at version 7 becomes
			// "ui/icon.7.png", then cdnUrl + "/" + that. A path with no dot returns null.
			var indexAfterLastDot = -1;
			for (var i = assetPath.Length - 1; i >= 0; i--)
			{
				if (assetPath[i] != '.')
					continue;
				indexAfterLastDot = i + 1;
				break;
			}

			if (indexAfterLastDot == -1)
				return null;

			var versionedAssetPath = assetPath.Insert(indexAfterLastDot, string.Format("{0}.", assetVersion));

			var url = new System.Text.StringBuilder(_cdnUrl)
				.Append('/')
				.Append(versionedAssetPath)
				.ToString();

			return url;
		}
	}
}
