/*
 * Declares what requests need from their host: a URL for each request kind, client details, a
 * retry limit with a delay for each attempt, and a time lookup.
 */
using System;


namespace Elravan.Server {
  public interface IHttpRequestHelper {
    string GetUrl(UrlType urlType);

    string Platform { get; }
    string Version  { get; }
    string Lang     { get; }

    int MaxRetries { get; }

    float GetRetryDelay(int retry);
    bool TryGetTime(out long time);
  }


  public enum UrlType {
    /// <summary>
    /// Later members count up from zero, so inserting or reordering them changes their numeric
    /// values.
    /// </summary>
    Batch = 0,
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

    TournamentRating,

    GetClans,
    GetClansTop,

    ClanInfo,

    ServerCommand,

    CheckVersion,
  }
}
