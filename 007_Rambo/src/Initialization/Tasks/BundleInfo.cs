using JsonFx.Json;

namespace Rambo.Initialization.Tasks
{
	/// <summary>
	/// One entry of the bundle manifest: a bundle's name and the hash of its current build. The
	/// manifest task reads the list only to check its format.
	/// </summary>
	public class BundleInfo
	{
		[JsonName("name")]
		public string Name { get; set; }

		[JsonName("hash")]
		public string Hash { get; set; }
	}
}
