/*
 * Lists the error codes a server reply can carry, each paired with the exact camelCase name the
 * JSON reader matches.
 */
using JsonFx.Json;

namespace Elravan.Server
{
    /// <summary>
    /// The "error" of a server reply. The server writes the names in camelCase, e.g. "hashMismatch".
    /// </summary>
    public enum ServerError
    {
        /// <summary>
        /// None is the default value 0 and has no JSON name. NoError is the same value under a
        /// second name, so the two compare equal.
        /// </summary>
        None,
        NoError = None,
        /// <summary>
        /// Values follow declaration order from 0, so inserting a member renumbers every member
        /// after it.
        /// </summary>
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
        LinkValidationError,
        [JsonName("dataError")]
        DataError,
        [JsonName("batchError")]
        BatchError,
        [JsonName("accountRemoved")]
        AccountRemoved,
        [JsonName("wrongSessionId")]
        WrongSessionId,
        [JsonName("underAttack")]
        UnderAttack,
        [JsonName("invalidIapReceipt")]
        InvalidIapReceipt,
        [JsonName("invalidClanInformation")]
        InvalidClanInformation,
        [JsonName("invalidAuthorization")]
        InvalidAuthorization,
        [JsonName("outdatedClientWarning")]
        OutdatedClientWarning,
        [JsonName("applyParam1Failed")]
        ApplyParam1Failed,
        /// <summary>
        /// The JSON name keeps the underscore exactly as written here.
        /// </summary>
        [JsonName("httpError_RangeExceed")]
        HttpError_RangeExceed
    }
}
