using JsonFx.Json;

namespace Elravan.Server
{
    /// <summary>
    /// The "error" of a server reply. The server writes the names in camelCase, e.g. "hashMismatch".
    /// </summary>
    public enum ServerError
    {
        None,
        [JsonName("unknownError")]
        UnknownError,
        [JsonName("internalError")]
        InternalError,
        [JsonName("hashMismatch")]
        HashMismatch,
        [JsonName("clanLocked")]
        ClanLocked,
        [JsonName("duplicatedCommandId")]
        DuplicatedCommandId,
        [JsonName("longDeliveryTime")]
        LongDeliveryTime,
        [JsonName("linkValidationError")]
        LinkValidationError
    }
}
