using JsonFx.Json;

namespace Elravan.Resources
{
    /// <summary>
    /// One bundle of the CDN manifest: its name (also its file under the CDN URL), version,
    /// download size and the names of its resources.
    /// </summary>
    public class BundleInfo
    {
        [JsonName("name")]
        public string Name { get; set; }

        [JsonName("version")]
        public int Version { get; set; }

        [JsonName("size")]
        public long Size { get; set; }

        [JsonName("resources")]
        public string[] Resources { get; set; }
    }
}
