/*
 * Holds the client's configuration, read from JSON through the JsonFx names on its properties, and
 * turns it into a table of full request URLs. ApplyData rebuilds that table by joining the active
 * server or CDN base with each relative path. It also derives the manifest version and creates the
 * Build, so GetUrl, IsServerUrl and Platform depend on it having run. Changing the static server
 * or CDN connection state switches between main and reserve bases, reruns ApplyData and reports a
 * proxy statistics event. The class also exposes retry schedules, Adjust settings, a DeltaDNA
 * configuration and time lookups through an injected TimeProvider.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Rambo.Statistic.Events;
using JsonFx.Json;
using Elravan.Adjust;
using Elravan.Common;
using Elravan.Configuration;
using Elravan.Log;
using Elravan.Network;
using Elravan.Rambo.Resources;
using Rambo.Common;
using Rambo.Statistic;
using Rambo.Utils;
using ILogger = Elravan.Log.ILogger;

namespace Rambo.Configuration
{
    public class Config : ConfigBase<Config>, IHttpRequestHelper
    {
        public enum CrashType
        {
            Disabled,
            BeforeInit,
            AfterInit
        }

        [JsonIgnore] private string _version;
        [JsonIgnore] private string _defsVersion;
        /// <summary>
        /// Stays null until SetTimeProvider is called; the time lookups report failure until then.
        /// </summary>
        private TimeProvider _timeProvider;

        /// <summary>
        /// Derived table, not read from JSON: ApplyData clears and refills it, and GetUrl reads it.
        /// </summary>
        [JsonIgnore] private readonly Dictionary<UrlType, string> _urls = new Dictionary<UrlType, string>();

        /// <summary>
        /// Protected, so outside code gets instances only through Create or Instance. OnlineTimeout
        /// starts at 600 before any other value is assigned.
        /// </summary>
        protected Config()
        {
            OnlineTimeout = 600;
        }

        public static Config Instance
        {
            // Creates the instance lazily on first access; later reads return the same object
            // until Create is called again.
            get { return _instance ?? Create(); }
        }

        public static Config Create()
        {
            // Always replaces the shared instance, so a later Instance read returns this new,
            // empty config. The static connection states live outside the instance and carry over.
            _instance = new Config();
            return _instance;
        }

        [JsonIgnore]
        public string ServerVersion { get; set; }

        [JsonName("version")]
        public string Version
        {
            get { return _version; }
            // Private setter that logs the build version each time a value is assigned.
            private set
            {
                _version = value;

                ILogger logger = Logger.Instance;
                logger.Highlight("Build version : " + _version);
            }
        }

        [JsonIgnore]
        public string DefsVersion
        {
            get { return _defsVersion; }
            // Public setter that logs the defs version each time it is assigned.
            set
            {
                _defsVersion = value;

                ILogger logger = Logger.Instance;
                logger.Highlight("Defs version : " + _defsVersion);
            }
        }

        [JsonIgnore]
        public int LocaleVersion { get; set; }

        /// <summary>
        /// Not read from JSON; ApplyData parses it out of ManifestUrl and resets it to 0 first.
        /// </summary>
        [JsonIgnore]
        public int ManifestVersion { get; private set; }

        [JsonName("buildType")]
        public Build.BuildType BuildType { get; private set; }

        /// <summary>
        /// Not read from JSON; ApplyData creates it from BuildType, and Platform reads it.
        /// </summary>
        [JsonIgnore]
        public Build Build { get; private set; }

        [JsonName("resourceLoaderType")]
        public ResourceLoaderType ResourceLoaderType { get; private set; }

        [JsonName("netStatId")]
        public string NetStatId { get; private set; }

        [JsonName("networkLoaderType")]
        public string NetworkLoaderType { get; private set; }

        [JsonName("uiLockTimeout")]
        public int UiLockTimeout { get; private set; }

        [JsonName("requestTimeout")]
        public int RequestTimeout { get; private set; }

        [JsonName("tournamentTimeout")]
        public int TournamentTimeout { get; private set; }

        [JsonName("batchSize")]
        public int BatchSize { get; private set; }

        [JsonName("linkUsersIdCount")]
        public int LinkUsersIdCount { get; private set; }

        [JsonName("batchDelay")]
        public int BatchDelay { get; private set; }

        [JsonName("showDebugInfo")]
        public bool ShowDebugInfo { get; private set; }

        [JsonName("enableNetStat")]
        public bool EnableNetStat { get; private set; }

        /// <summary>
        /// Maps a RequestRetriesType name to its list of delays; GetMaxRetries and GetRetryDelay
        /// cast each entry to double[].
        /// </summary>
        [JsonName("requestAttemptsTime")]
        public Dictionary<string, object> RequestAttemptsTime { get; private set; }

        [JsonName("bundleAttemptsTime")]
        public List<float> BundleAttemptsTime { get; private set; }

        [JsonName("bundleThreadsCount")]
        public List<int> BundleThreadsCount { get; private set; }

        [JsonName("sendBatchTimerInterval")]
        public float SendBatchTimerInterval { get; private set; }

        [JsonName("reloadSleepTime")]
        public int ReloadSleepTime { get; private set; }

        [JsonName("proxyUrl")]
        public string ProxyUrl { get; private set; }

        [JsonName("errorLogUrl")]
        public string ErrorLogUrl { get; private set; }

        [JsonName("bundleRequestTimeout")]
        public int BundleRequestTimeout { get; private set; }

        [JsonName("onlineTimeout")]
        public int OnlineTimeout { get; private set; }

        [JsonName("statisticsDisabled")]
        public bool StatisticsDisabled { get; private set; }

        [JsonName("ddnaApiUrl")]
        public string DeltaDnaApiUrl { get; private set; }

        [JsonName("ddnaEngageUrl")]
        public string DeltaDnaEngageUrl { get; private set; }

        [JsonName("ddnaKey")]
        public string DeltaDnaKey { get; private set; }

        [JsonName("fyberAppId")]
        public string FyberAppId { get; private set; }

        [JsonName("fyberSecurityToken")]
        public string FyberSecurityToken { get; private set; }

        [JsonName("isTester")]
        public bool IsTester { get; private set; }

        [JsonName("applicationId")]
        public string ApplicationId { get; private set; }

        [JsonName("internalStatUrl")]
        public string InternalStatUrl { get; private set; }

        [JsonName("termsUrl")]
        public string TermsUrl { get; private set; }

        [JsonName("privacyUrl")]
        public string PrivacyUrl { get; private set; }

        [JsonName("cookiesUrl")]
        public string CookiesUrl { get; private set; }

        [JsonName("termsManifestUrl ")]
        public string TermsManifestUrl { get; private set; }

        [JsonName("getClans")]
        public string GetClansUrl { get; private set; }

        [JsonName("clansTop")]
        public string GetClansTopUrl { get; private set; }

        [JsonName("clanInfo")]
        public string ClanInfoUrl { get; private set; }

        [JsonName("getClanLogs")]
        public string ClanLogsUrl { get; private set; }

        [JsonName("execute")]
        public string ServerCommandUrl { get; private set; }

        /// <summary>
        /// Main CDN base; ActiveCdnUrl uses CdnUrlReserve instead once CdnConnectionState leaves
        /// None.
        /// </summary>
        [JsonName("cdnUrl")]
        public string CdnUrl { get; private set; }

        [JsonName("cdnUrlReserve")]
        public string CdnUrlReserve { get; private set; }

        [JsonName("updateUrl")]
        public string UpdateUrl { get; private set; }

        [JsonName("manifestPath")]
        public string ManifestUrl { get; private set; }

        [JsonName("assetsManifestPath")]
        public string AssetsManifestUrl { get; private set; }

        [JsonName("defsPath")]
        public string DefsUrl { get; private set; }

        [JsonName("localePath")]
        public string LocaleUrl { get; private set; }

        [JsonName("statusUrl")]
        public string StatusUrl { get; private set; }

        [JsonName("register")]
        public string RegisterUrl { get; private set; }

        [JsonName("checkLink")]
        public string CheckLinkUrl { get; private set; }

        [JsonName("createLink")]
        public string CreateLinkUrl { get; private set; }

        [JsonName("getLinks")]
        public string GetLinksUrl { get; private set; }

        [JsonName("checkVersion")]
        public string CheckVersionUrl { get; private set; }

        [JsonName("npcChainsTop")]
        public string NpcChainsTopUrl { get; private set; }

        [JsonName("getReplay")]
        public string GetReplayUrl { get; private set; }

        [JsonName("linkUsers")]
        public string LinkUsersUrl { get; private set; }

        [JsonName("playerInfo")]
        public string PlayerInfoUrl { get; private set; }

        [JsonName("privateInfo")]
        public string PrivateInfoUrl { get; private set; }

        [JsonName("rating")]
        public string RatingUrl { get; private set; }

        [JsonName("payments")]
        public string PaymentsUrl { get; private set; }

        [JsonName("init")]
        public string InitUrl { get; private set; }

        [JsonName("switch")]
        public string SwitchUrl { get; private set; }

        [JsonName("batch")]
        public string BatchUrl { get; private set; }

        [JsonName("getZdTicketFields")]
        public string ZdeskFieldOptionsUrl { get; private set; }

        [JsonName("deleteUserMessage")]
        public string DeleteUserMessageUrl { get; private set; }

        [JsonName("zdeskUrl")]
        public string ZdeskUrl { get; private set; }

        /// <summary>
        /// Main server base; ActiveBaseUrl uses BaseUrlReserve instead once ServerConnectionState
        /// leaves None.
        /// </summary>
        [JsonName("baseUrl")]
        public string BaseUrl { get; private set; }

        [JsonName("getClansHhPoints")]
        public string GetClanHHPoints { get; private set; }

        [JsonName("hhGroupsStatus")]
        public string GetClanHHState { get; private set; }

        [JsonName("baseUrlReserve")]
        public string BaseUrlReserve { get; private set; }

        [JsonName("eventMatchmakingStatus")]
        public string EventMatchmaking { get; private set; }

        [JsonName("publicData")]
        public string FilteredPublicData { get; private set; }

        /// <summary>
        /// Static, so the chosen server base outlives any instance replaced by Create.
        /// </summary>
        private static ReserveConnectionState _serverConnectionState;

        public ReserveConnectionState ServerConnectionState
        {
            get { return _serverConnectionState; }
            set
            {
                // Setting the same state again does nothing, so URLs are rebuilt and a statistics
                // event is sent only on a real change.
                if (_serverConnectionState == value)
                    return;

                _serverConnectionState = value;
                OnReserveUrlUse(value, ProxyChannelEvent.ProxyReason.Status);
            }
        }

        /// <summary>
        /// Static for the same reason as the server state: it survives Create.
        /// </summary>
        private static ReserveConnectionState _cdnConnectionState;

        public ReserveConnectionState CdnConnectionState
        {
            get { return _cdnConnectionState; }
            set
            {
                if (_cdnConnectionState == value)
                    return;

                _cdnConnectionState = value;
                OnReserveUrlUse(value, ProxyChannelEvent.ProxyReason.Manifest);
            }
        }

        /// <summary>
        /// Shared by both state setters; reasonType tells the server switch (Status) apart from the
        /// CDN switch (Manifest).
        /// </summary>
        void OnReserveUrlUse(ReserveConnectionState value, ProxyChannelEvent.ProxyReason reasonType)
        {
            // URLs are rebuilt first, because ActiveBaseUrl and ActiveCdnUrl now read the new
            // state. This runs even when no statistics event can be created.
            ApplyData();

            ProxyChannelEvent envent;
            // Without an event from the statistics system, only the URL rebuild takes effect.
            if (!StatisticSystem.TryCreateEvent(out envent)) return;

            envent.ReasonType = reasonType;

            // A state with no case here, such as None, leaves Stage as TryCreateEvent produced it.
            switch (value)
            {
                case ReserveConnectionState.TryUseReserve:
                    envent.Stage = ProxyChannelEvent.StageType.ProxyTry;
                    break;
                case ReserveConnectionState.ReserveSuccess:
                    envent.Stage = ProxyChannelEvent.StageType.ProxySuccess;
                    break;
                case ReserveConnectionState.ReserveFailed:
                    envent.Stage = ProxyChannelEvent.StageType.ProxyFails;
                    break;
            }


            StatisticSystem.SendEvent(envent);
        }

        public string ActiveBaseUrl
        {
            // Every state other than None selects the reserve base, including ReserveFailed.
            get { return ServerConnectionState == ReserveConnectionState.None ? BaseUrl : BaseUrlReserve; }
        }

        public string ActiveCdnUrl
        {
            // Same rule as ActiveBaseUrl: only None keeps the main CDN base, and every other state
            // selects CdnUrlReserve.
            get { return CdnConnectionState == ReserveConnectionState.None ? CdnUrl : CdnUrlReserve; }
        }

        [JsonName("forceCrash")]
        public CrashType ForceCrash { get; private set; }

        [JsonName("forceQuality")]
        public ShaderQuality? ForceQuality { get; private set; }

        [JsonName("logMaxFiles")]
        public int LogMaxFiles { get; private set; }

        [JsonName("logMaxFileSizeKb")]
        public int LogMaxFileSize { get; private set; }

        [JsonName("useLocalState")]
        public bool UseLocalState { get; private set; }

        [JsonName("chatHosts")]
        public List<string> ChatHosts { get; private set; }

        [JsonName("chatPort")]
        public int ChatPort { get; private set; }

        [JsonName("autotestsPort")]
        public int AutotestsPort { get; private set; }

        [JsonName("autotestsUrl")]
        public string AutotestsUrl { get; private set; }

        [JsonName("logUrgentMode")]
        public bool LogUrgentMode { get; private set; }

        [JsonName("adPlatformKey")]
        public string AdPlatformKey { get; private set; }

        [JsonName("facebookLoginDisable")]
        public bool FacebookLoginDisable { get; private set; }

        [JsonName("adjust")]
        public Dictionary<string, object> Adjust { get; set; }

        /// <summary>
        /// Reports sandbox mode unless the Adjust section says otherwise. A missing section or a
        /// missing isSandbox key both give true. A present value goes through Convert.ToBoolean, so
        /// "false" or 0 gives false.
        /// </summary>
        public bool IsAdjustSandbox()
        {
            if (Adjust == null)
                return true;

            object sandboxObj;
            if (Adjust.TryGetValue("isSandbox", out sandboxObj))
            {
                return Convert.ToBoolean(sandboxObj);
            }

            return true;
        }

        /// <summary>
        /// Reads the five numeric entries from the Adjust section of the current instance through
        /// Convert.ToInt64. If the section exists but lacks one of the keys, the dictionary indexer
        /// throws KeyNotFoundException. Without a section, it logs an error and returns a fixed
        /// fallback.
        /// </summary>
        public static AdjustSecret GetAdjustSecret()
        {
            if (Instance.Adjust != null)
            {
                return new AdjustSecret
                {
                    Id = Convert.ToInt64(Instance.Adjust["secretId"]),
                    Info1 = Convert.ToInt64(Instance.Adjust["info1"]),
                    Info2 = Convert.ToInt64(Instance.Adjust["info2"]),
                    Info3 = Convert.ToInt64(Instance.Adjust["info3"]),
                    Info4 = Convert.ToInt64(Instance.Adjust["info4"])
                };
            }

            Tracer.LogError("Adjust configudation not found. Fallback to defaults");

            return new AdjustSecret { Id = 1, Info1 = 0, Info2 = 0, Info3 = 0, Info4 = 0 };
        }

        /// <summary>
        /// Tests whether a URL in the table begins with the current active server base. Entries
        /// built from the CDN, or from UpdateUrl, normally give false. The table must already hold
        /// the entry, or GetUrl throws.
        /// </summary>
        public bool IsServerUrl(UrlType url)
        {
            return GetUrl(url).StartsWith(ActiveBaseUrl);
        }

        /// <summary>
        /// Override of the base class hook, also called from OnReserveUrlUse after a state change.
        /// It applies the urgent log mode, then rebuilds the URL table, the manifest version and
        /// the Build in that order.
        /// </summary>
        protected override void ApplyData()
        {
            Tracer.SetUrgentMode(LogUrgentMode);
            // Clearing first is required: Dictionary.Add throws on a key that is already present,
            // and this method runs again on every connection state change.
            _urls.Clear();
            _urls.Add(UrlType.Batch,            ActiveBaseUrl + BatchUrl);
            // The CDN entry is the bare active CDN base, with no path appended.
            _urls.Add(UrlType.CDN,              ActiveCdnUrl );
            _urls.Add(UrlType.Init,             ActiveBaseUrl + InitUrl);
            _urls.Add(UrlType.Register,         ActiveBaseUrl + RegisterUrl);
            _urls.Add(UrlType.CreateLink,       ActiveBaseUrl + CreateLinkUrl);
            _urls.Add(UrlType.CheckLink,        ActiveBaseUrl + CheckLinkUrl);
            _urls.Add(UrlType.GetLinks,         ActiveBaseUrl + GetLinksUrl);
            _urls.Add(UrlType.CheckVersion,     ActiveBaseUrl + CheckVersionUrl);
            _urls.Add(UrlType.PlayerInfo,       ActiveBaseUrl + PlayerInfoUrl);
            _urls.Add(UrlType.PrivateInfo,      ActiveBaseUrl + PrivateInfoUrl);
            _urls.Add(UrlType.Rating,           ActiveBaseUrl + RatingUrl);
            _urls.Add(UrlType.Manifest,         ActiveCdnUrl  + ManifestUrl);
            _urls.Add(UrlType.AssetsManifest,   ActiveCdnUrl  + AssetsManifestUrl);
            _urls.Add(UrlType.Defs,             ActiveCdnUrl  + DefsUrl);
            _urls.Add(UrlType.Locale,           ActiveCdnUrl  + LocaleUrl);
            _urls.Add(UrlType.Status,           ActiveBaseUrl + StatusUrl);
            _urls.Add(UrlType.Switch,           ActiveBaseUrl + SwitchUrl);
            // The update URL is taken as is, with no base prefix, so switching to a reserve base
            // never changes it.
            _urls.Add(UrlType.Update,           UpdateUrl);
            _urls.Add(UrlType.Payments,         ActiveBaseUrl + PaymentsUrl);
            _urls.Add(UrlType.LinkUsers,        ActiveBaseUrl + LinkUsersUrl);
            _urls.Add(UrlType.GetReplay,        ActiveBaseUrl + GetReplayUrl);
            _urls.Add(UrlType.GetClans,         ActiveBaseUrl + GetClansUrl);
            _urls.Add(UrlType.GetClansTop,      ActiveBaseUrl + GetClansTopUrl);
            _urls.Add(UrlType.ClanInfo,         ActiveBaseUrl + ClanInfoUrl);
            _urls.Add(UrlType.ServerCommand,    ActiveBaseUrl + ServerCommandUrl);
            _urls.Add(UrlType.NpcChainsTop,     ActiveBaseUrl + NpcChainsTopUrl);
            _urls.Add(UrlType.ClanLogs,         ActiveBaseUrl + ClanLogsUrl);
            _urls.Add(UrlType.ZdeskFields,      ActiveBaseUrl + ZdeskFieldOptionsUrl);
            _urls.Add(UrlType.GetClanHHPoints,  ActiveBaseUrl + GetClanHHPoints);
            _urls.Add(UrlType.GetClanHHState,   ActiveBaseUrl + GetClanHHState);
            _urls.Add(UrlType.DeleteUserMessage, ActiveBaseUrl + DeleteUserMessageUrl);
            _urls.Add(UrlType.EventMatchmaking,  ActiveBaseUrl + EventMatchmaking);
            _urls.Add(UrlType.FilteredPublicData, ActiveBaseUrl + FilteredPublicData);
           
            // Reset so that a ManifestUrl without a numeric version part leaves 0 rather than an
            // earlier value.
            ManifestVersion = 0;
            
            if (!String.IsNullOrEmpty(ManifestUrl))
            {
                // The version is the part before the last dot. For example, "manifest.12.json"
                // splits into manifest, 12 and json, giving 12. "manifest.json" gives "manifest",
                // which fails to parse, so the version stays 0.
                string[] manifestArr = ManifestUrl.Split('.');
                int ver;
                if (manifestArr.Length >= 2 && int.TryParse(manifestArr[manifestArr.Length-2], out ver))
                {
                    ManifestVersion = ver;
                }
            }

            // Created after the URLs, so Platform and other readers of Build see the BuildType
            // from the latest data.
            Build = Build.Create(BuildType);
        }

        public string GetUrl(UrlType urlType)
        {
            // The dictionary indexer throws KeyNotFoundException for a type that ApplyData did not
            // add, or if ApplyData has not run yet.
            return _urls[urlType];
        }

        public string Platform
        {
            // Reads Build, which stays null until ApplyData has run.
            get { return Build.PlatformType.ToString().ToLowerInvariant(); }
        }

        public string Lang { get; set; }
   
        private static Config _instance = null;

        /// <summary>
        /// The retry count is the number of configured delays. For example, delays [1, 2, 4] give
        /// 3. A missing type name throws KeyNotFoundException, and an entry that is not a double[]
        /// fails the cast.
        /// </summary>
        public int GetMaxRetries(RequestRetriesType requestRetriesType)
        {
            double[] delays = (double[]) RequestAttemptsTime[requestRetriesType.ToString()];
            return delays.Length;
        }

        /// <summary>
        /// Returns the delay for a zero-based retry index from the same list. With [1, 2, 4], retry
        /// 1 gives 2f. An index at or past the list length throws.
        /// </summary>
        public float GetRetryDelay(RequestRetriesType requestRetriesType, int retry)
        {
            double[] delays = (double[]) RequestAttemptsTime[requestRetriesType.ToString()];
            return (float)delays[retry];
        }

        public void SetTimeProvider(TimeProvider timeProvider)
        {
            _timeProvider = timeProvider;
        }


        /// <summary>
        /// Time is only given once a provider is set and reports ServerSynced. Otherwise time is 0
        /// and the result is false. The flag picks the provider's server time or its local time.
        /// </summary>
        private bool TryGetTimeCommon(out long time, bool serverTime)
        {
            if (_timeProvider != null && _timeProvider.ServerSynced)
            {
                if (serverTime)
                {
                    time = _timeProvider.GetServerTime();
                }
                else
                {
                    time = _timeProvider.GetTime();
                }
                return true;
            }
            time = 0;
            return false;
        }

        public bool TryGetTime(out long time)
        {
            return TryGetTimeCommon(out time, false);
        }

        public bool TryGetServerTime(out long time)
        {
            return TryGetTimeCommon(out time, true);
        }

        /// <summary>
        /// Builds a new DeltaDNA configuration from the current instance's version, DeltaDNA key
        /// and URLs, so it should be called after the config is loaded.
        /// </summary>
        public static DeltaDNA.Configuration DeltaDna()
        {
            Config c = Instance;
            DeltaDNA.Configuration cfg = new DeltaDNA.Configuration
            {
                clientVersion = c.Version,
                environmentKey = 0,
                environmentKeyDev = c.DeltaDnaKey,
                collectUrl = c.DeltaDnaApiUrl,
                engageUrl = c.DeltaDnaEngageUrl,
                useApplicationVersion = false
            };
            return cfg;
        }
    }
}
