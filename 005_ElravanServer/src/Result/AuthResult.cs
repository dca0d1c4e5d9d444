using JsonFx.Json;

namespace Elravan.Server.Result
{
    /// <summary>
    /// Reply of register and check link: the account's id and key.
    /// </summary>
    public class AuthResult : RequestResult
    {
        [JsonName("userId")]
        public string UserId { get; set; }

        [JsonName("authKey")]
        public string AuthKey { get; set; }
    }
}
