/*
 * Builds the global configuration in layers, appended in order. First comes the main config
 * resource, then a platform-dependent resource if one exists, then a config.json from the
 * persistent data path if that file exists and is non-empty. The constructor also points
 * HttpRequest at the config instance before anything is appended.
 */
using System.IO;
using Elravan.Configuration;
using Elravan.Network;
using Elravan.Server;
using Rambo.Configuration;
using UnityEngine;

namespace Rambo
{
	public class ConfigLoader
	{
		public ConfigLoader ()
		{
			var config = Config.Create ();
			HttpRequest.SetHelper (Config.Instance);

			string configPath = ConfigUtils.GetMainConfigResourcePath ();
			TextAsset configTextAsset = UnityEngine.Resources.Load<TextAsset> (configPath);
			// Unlike the platform file, the main resource is not null-checked, so it must exist.
			config.AppendConfig (configTextAsset.text);
			// Each text asset is unloaded right after its text is appended.
			UnityEngine.Resources.UnloadAsset (configTextAsset);

			string orbitConfigPath = ConfigUtils.GetPlatformDependentConfigResourcePath ();
			TextAsset orbitConfigTextAsset = UnityEngine.Resources.Load<TextAsset> (orbitConfigPath);
			if (orbitConfigTextAsset != null) {
				config.AppendConfig (orbitConfigTextAsset.text);
				UnityEngine.Resources.UnloadAsset (orbitConfigTextAsset);
			}

			LoadOverrideConfig ();
		}

		/// <summary>
		/// Static, so the override file can be appended again without rebuilding the rest.
		/// </summary>
		public static void LoadOverrideConfig()
		{
			string text = GetOverrideConfig();
			if (!string.IsNullOrEmpty(text))
			{
				Config.Instance.AppendConfig(text);
			}
		}

		private static string GetOverrideConfig()
		{
			string path = Path.Combine(Application.persistentDataPath, "config.json");
			if (File.Exists(path))
			{
				string text;
				using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
				{
					using (StreamReader streamReader = new StreamReader(fileStream))
					{
						text = streamReader.ReadToEnd();
					}
				}
				return text;
			}
			// Null when no file exists; LoadOverrideConfig then skips the append.
			return null;
		}
	}
}
