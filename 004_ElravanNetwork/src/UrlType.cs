namespace Elravan.Network
{
    /// <summary>
    /// Endpoint kinds resolved to URLs by IHttpRequestHelper.GetUrl.
    /// </summary>
    public enum UrlType
    {
        Batch,
        Cdn,
        Init,
        Register,
        CreateLink,
        CheckLink,
        GetLinks,
        PlayerInfo,
        PrivateInfo,
        Rating,
        Manifest,
        AssetsManifest,
        Status,
        SwitchRoom,
        Update,
        Payment,
        LinkUsers,
        GetReplay,
        Definitions,
        Locale,
        GetClans,
        GetClansTop,
        ClanInfo,
        ServerCommand,
        CheckVersion,
        NpcChainsTop,
        ClanLog,
        ZdeskFieldOptions,
        DeleteUserMessage,
        GetClanHHPoints,
        GetClanHHState,
        EventMatchmaking,
        FilteredPublicData
    }
}
