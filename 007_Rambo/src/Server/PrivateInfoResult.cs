/*
 * Player info extended with one more integer, read from the "real" key.
 */
using JsonFx.Json;

namespace Rambo.Server
{
    public class PrivateInfoResult : PlayerInfoResult
    {
        [JsonName("real")]
        public int Real { get; set; }
    }
}
