using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Rambo.Tests
{
	/// <summary>Gives the engine stand-in a persistentDataPath (PlayerPrefs, config override) of this test run's own.</summary>
	internal static class TestEnvironment
	{
		[ModuleInitializer]
		internal static void Init()
		{
			var path = Path.Combine(Path.GetTempPath(), "rambo-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", path);
		}
	}
}
