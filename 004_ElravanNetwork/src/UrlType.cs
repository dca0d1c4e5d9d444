namespace Elravan.Network
{
    /// <summary>
    /// Endpoint kinds resolved to URLs by IHttpRequestHelper.GetUrl.
    /// </summary>
    /// <remarks>
    /// Callers name some endpoints in more than one way; each such second name is declared with
    /// the value of the first, so a URL registered under one name is found under the other.
    /// </remarks>
    public enum UrlType
    {
        Batch,
        Common = Batch,
        Cdn,
        CDN = Cdn,
        Resources = Cdn,
        Init,
        Register,
        CreateLink,
        CheckLink,
        Link = CheckLink,
        GetLinks,
        PlayerInfo,
        UsersInfo = PlayerInfo,
        PrivateInfo,
        GetUserData = PrivateInfo,
        Rating,
        LoadRating = Rating,
        Manifest,
        MANIFEST = Manifest,
        AssetsManifest,
        Assets = AssetsManifest,
        Status,
        SwitchRoom,
        Switch = SwitchRoom,
        Update,
        Payment,
        Payments = Payment,
        LinkUsers,
        StateLink = LinkUsers,
        GetReplay,
        HOME = GetReplay,
        Definitions,
        Defs = Definitions,
        DEFINITIONS = Definitions,
        Locale,
        LOCALE = Locale,
        GetClans,
        ClanList = GetClans,
        GetClansTop,
        ClansTop = GetClansTop,
        ClanInfo,
        ServerCommand,
        CheckVersion,
        NpcChainsTop,
        NpcChainTop = NpcChainsTop,
        ClanLog,
        ClanLogs = ClanLog,
        ZdeskFieldOptions,
        ZdeskFields = ZdeskFieldOptions,
        DeleteUserMessage,
        DeletePersonalNotification = DeleteUserMessage,
        GetClanHHPoints,
        ClanHeadhunting = GetClanHHPoints,
        GetClanHHState,
        ClanHeadhuntingState = GetClanHHState,
        EventMatchmaking,
        EventSearchGame = EventMatchmaking,
        FilteredPublicData,
        PublicDataFiltered = FilteredPublicData,
        TournamentRating,
        UpdateStateRequest = TournamentRating,
        /// <summary>
        /// Reported to the processing listener when commands are sent; no URL of its own.
        /// </summary>
        ExecuteCommand,
        /// <summary>
        /// A replay whose address the request builds itself.
        /// </summary>
        LoadReplayUrl
    }
}
