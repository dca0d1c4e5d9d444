using JsonFx.Json;

namespace Elravan.Rambo
{
    /// <summary>
    /// A bundle's options.json: with SpriteAtlas, the bundle is a sprite atlas and all its
    /// sprites load together.
    /// </summary>
    public class BundleOptions
    {
        [JsonName("spriteAtlas")]
        public bool SpriteAtlas { get; set; }
    }
}
