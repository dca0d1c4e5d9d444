/*
 * Connects the ad providers enabled in the game definitions with the ad placements the game asks
 * for, and decides which content option of a placement can be shown right now. OnContainerSet
 * publishes the singleton and runs Init, which creates and subscribes the providers, groups
 * content options into priority-sorted placements, hands each option to its provider and starts
 * wait timers for options still cooling down. An option is usable only when its provider reports
 * it ready and the shared logic says its wait time has passed. Showing goes through a task, a
 * shared-logic command and then the provider, with batch auto-sending held off until the provider
 * reports the ad closed. Provider callbacks and the shared logic's reward event are turned into
 * the public availability, reward and closed events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using lanvetor.rambo.defData;
using Elravan.Common;
using Elravan.Log;
using Rambo.Initialization.Tasks;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using lanvetor.rambo.gameData;
using lanvetor.rambo.prizeReward;
using Elravan.Locale;
using Rambo.Services.ViewServices;

namespace Rambo.Ads
{
    public class AdsManager : ServiceBase, IAdsManager
    {
        /// <summary>
        /// Handle returned by DisableBatchAutoSending while an ad is on screen; it is disposed when
        /// the ad closes, when another ad starts, or when this service is disposed.
        /// </summary>
        private IDisposable _autoBatchBlocker;
        
        /// <summary>
        /// Member names must match the placementType strings in the ad content definitions, because
        /// lookups use ToString() and Enum.Parse on them.
        /// </summary>
        public enum AdPlacements
        {
            WinWithCasualty,
            WinNoCasualty,
            LoseWithCasualty,
            LoseNoCasualty,
            Boat,
            Offerwall,
            HireSpeedup,
            BuildingSpeedup,
            SquadsSpeedup,
            MainScreenOfferwall,
        }

        /// <summary>
        /// Groups the content options that share one placementType; after Init the list is sorted
        /// by ascending priority.
        /// </summary>
        private class Placement
        {
            public string Name = string.Empty;
            public List<AdContentOptionDef> options = new List<AdContentOptionDef>();
        }

        private static AdsManager _instance;
        /// <summary>
        /// Set in OnContainerSet, so it stays null until the container has been assigned, and the
        /// most recently set instance wins.
        /// </summary>
        public static AdsManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Raised with a placementType string and whether that placement became usable; Trig111
        /// raises it with a null placement.
        /// </summary>
        public event Action<string, bool> OnAdAvailableEvent;
        public event Action<VideoRewardReceivedData> OnRewardEvent;
        public event Action OnAdClosedEvent;

        /// <summary>
        /// Keyed by placementType, which is expected to equal an AdPlacements member name.
        /// </summary>
        private Dictionary<string, Placement> _placements;
        /// <summary>
        /// Keyed by content option id; a later definition with the same id replaces the earlier
        /// one.
        /// </summary>
        private Dictionary<string, AdContentOptionDef> _adContentOptions;
        /// <summary>
        /// At most one wait timer per content option id; entries are removed in OnAdWaitTimerTick
        /// once the wait has run out.
        /// </summary>
        private Dictionary<string, Timer> _timers;
        /// <summary>
        /// Resolved through UseMany on every access, so each provider lookup below enumerates the
        /// registered providers again.
        /// </summary>
        private IEnumerable<IAdProvider> _providers { get { return UseMany<IAdProvider>(); } }

        public AdsManager() : base()
        {
            
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // Init needs the container, which is why it runs here rather than in the constructor.
            _instance = this;
            Init();
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            if (_autoBatchBlocker != null)
            {
                _autoBatchBlocker.Dispose();
            }

            Use<ISharedLogic>().VideoRewardReceived -= DoRewardEvent;
        }

        private void Init()
        {
            Tracer.Log("ads init", TagType.Ads);
            // RegisterReward also calls DoRewardEvent, so OnRewardEvent can fire from either
            // source.
            Use<ISharedLogic>().VideoRewardReceived += DoRewardEvent;
            _placements = new Dictionary<string, Placement>();
            _adContentOptions = new Dictionary<string, AdContentOptionDef>();
            _timers = new Dictionary<string, Timer>();

            // Each entry is a provider name with an enabled flag; a provider is created only if it
            // is enabled, the checker accepts it and CreateProvider knows its name.
            foreach (KeyValuePair<string, bool> provider in Use<IDataCenter>().Defs.ads.providers)
            {
                if (!provider.Value)
                {
                    continue;
                }

                if (!Use<IAdsProviderChecker>().IsProviderAvailable(provider.Key))
                {
                    continue;
                }

                Tracer.Log(string.Format("try create porvider:{0}", provider.Key), TagType.Ads);
                IAdProvider providerService = CreateProvider(provider.Key);
                if (providerService == null)
                {
                    continue;
                }

                Tracer.Log(string.Format("porvider created:{0}", provider.Key), TagType.Ads);
                // Subscribing before Init lets events raised during the provider's own Init reach
                // this manager.
                providerService.AdAvailableEvent += OnAdAvailable;
                providerService.AdClosedEvent += OnAdClosed;
                providerService.RewardEvent += OnReward;
                providerService.Init();
            }

            // Options are added to their placement even when no provider was created for them;
            // such options stay listed but never pass the availability checks.
            foreach (AdContentOptionDef adContent in Use<IDataCenter>().Defs.ads.adContentOptions)
            {
                if (!_placements.ContainsKey(adContent.placementType))
                    _placements[adContent.placementType] = new Placement();
                _placements[adContent.placementType].options.Add(adContent);
                var provider = _providers.FirstOrDefault(a => a.Provider == adContent.adProvider);
                if (provider != null)
                {
                    provider.AddContentOption(adContent);
                }

                _adContentOptions[adContent.id] = adContent;
                StartAdWaitTimer(adContent);
            }
            
            foreach (var placement in _placements)
            {
                // Ascending order: priorities 3, 1, 2 become 1, 2, 3, and ShowVideoAdInner tries
                // options in that order and uses the first usable one.
                placement.Value.options.Sort((x, y) => x.priority - y.priority);
            }

        }

        /// <summary>
        /// Maps a configured provider name to the service resolved from the container; an unknown
        /// name returns null and Init skips it.
        /// </summary>
        private IAdProvider CreateProvider(string name)
        {
            switch (name)
            {
                case "testVideoAd":
                    return Use<Test.ITestVideoAdManager>();
                case "testAdOfferwall":
                    return Use<Test.ITestOfferwallManager>();
                case "ironSourceAdVideo":
                    return Use<IronSource.IIronSourceVideoAdService>();
                case "ironSourceOfferwall":
                    return Use<IronSource.IIronSourceOfferwallService>();
                case "fyberOfferwall":
                    return Use<Fyber.IFyberOfferwallManager>();
                case "tapResearchOfferwall":
                    return Use<TapResearch.ITRManager>();
            }

            return null;
        }

        public bool IsAdAvailable(AdPlacements placement)
        {
            var ads = GetAvailablePlacements(placement);
            return ads != null && ads.Count > 0;
        }

        /// <summary>
        /// Returns null only when the data center cannot be resolved; an unregistered placement
        /// gives an empty list, otherwise the usable options in priority order.
        /// </summary>
        public List<AdContentOptionDef> GetAvailablePlacements(AdPlacements placement)
        {
            List<AdContentOptionDef> placementOptions = null;
            if (Use<IDataCenter>() == null)
            {
                return placementOptions;
            }

            var placementName = placement.ToString();

            Tracer.Log("Cont " + placementName + " " + _placements.ContainsKey(placementName), TagType.Analytics);

            placementOptions = new List<AdContentOptionDef>();
            if (_placements.ContainsKey(placementName))
            {
                foreach (var placementOption in _placements[placementName].options)
                {
                    var provider = _providers.FirstOrDefault(a => a.Provider == placementOption.adProvider);
                    // Both checks must pass: the provider must have the content ready and the
                    // shared logic must report the option's wait as over at the current time.
                    if (provider != null && provider.IsAdAvailable(placementOption) && Use<ISharedLogic>().Queries.IsAdAvailable(placementOption.id, Use<ISharedLogic>().TimeProvider.GetTime()))
                    {
                        Tracer.Log(string.Format("AD placment can be used:{0} by {1} ", placement, provider.Provider), TagType.Ads);
                        placementOptions.Add(placementOption);
                    }

                }
            }
            Tracer.Log(string.Format("AD placment can't be used:\r\n{0}", ReasonCantWatch(placement)), TagType.Ads);
            return placementOptions;
        }

        /// <summary>
        /// Builds diagnostic text for the log with one line per option, naming the first check it
        /// fails in the same order GetAvailablePlacements applies them.
        /// </summary>
        private string ReasonCantWatch(AdPlacements placement)
        {
            if (!_placements.ContainsKey(placement.ToString()))
            {
                return "placment not registred:" + placement;
            }
            var sb = new StringBuilder();
                foreach (var placementOption in _placements[placement.ToString()].options)
                {
                    // An exception for one option is logged and the loop moves on to the next
                    // option.
                    try
                    {
                        var provider = _providers.FirstOrDefault(a => a.Provider == placementOption.adProvider);
                    if (provider == null)
                    {
                        sb.Append(string.Format("provider '{0}' not available for '{1}'\r\n'", placementOption.adProvider, placement.ToString()));
                        continue;
                    }

                    if (!provider.IsAdAvailable(placementOption))
                    {
                        sb.Append(string.Format("provider '{0}' dont ready for'{1}'\r\n'", placementOption.adProvider, placement.ToString()));
                        continue;
                    }

                    if (!Use<ISharedLogic>().Queries.IsAdAvailable(placementOption.id, Use<ISharedLogic>().TimeProvider.GetTime()))
                    {
                        
                        sb.Append(string.Format("Logic dont ready for'{0}'\r\n'", placement.ToString()));
                        sb.Append(string.Format("Time left: {0}\r\n", Use<ISharedLogic>().Queries.AdWaitTimeLeft(placementOption.id, Use<ISharedLogic>().TimeProvider.GetTime())));
                        var rewardedVideoData = Use<ISharedLogic>().Data.self.rewardedVideoData;
                        // -1 marks that no view count is stored for this option, which is distinct
                        // from a stored count of zero.
                        var count = rewardedVideoData != null && rewardedVideoData.videoOffersViewCounts != null && rewardedVideoData.videoOffersViewCounts.ContainsKey(placementOption.id) ? rewardedVideoData.videoOffersViewCounts[placementOption.id] : -1;
                        sb.Append(string.Format("Count: {0}\r\n", count));
                        double spawnTime = rewardedVideoData != null && rewardedVideoData.videoOfferSpawnTimes != null && rewardedVideoData.videoOfferSpawnTimes.ContainsKey(placementOption.id) ? rewardedVideoData.videoOfferSpawnTimes[placementOption.id] : -1;
                        sb.Append(string.Format("TimeSpawn: {0}\r\n", spawnTime));
                        continue;
                    }

                    sb.Append(string.Format("MUST BE USED '{0}' for'{1}'\r\n'", placementOption.adProvider, placement.ToString()));
                }
                        catch (Exception e)
                        {
                            Tracer.LogError(e, TagType.Ads);
                        }
                }
            return sb.ToString();
        }

        /// <summary>
        /// Returns true only when the option has a spawnTime and its remaining wait is above zero,
        /// whether or not a new timer was created; callers read true as "this option is now cooling
        /// down".
        /// </summary>
        private bool StartAdWaitTimer(AdContentOptionDef contentOption)
        {
            if (contentOption != null && contentOption.spawnTime != null)
            {
                var ms = Use<ISharedLogic>().Queries.AdWaitTimeLeft(contentOption.id, Use<ISharedLogic>().TimeProvider.GetTime());
                if (ms > 0)
                {
                    // An existing non-null timer is kept rather than replaced, so repeated calls
                    // do not stack timers for one option.
                    if (!_timers.ContainsKey(contentOption.id) || _timers[contentOption.id] == null)
                    {
                        var aditionalTime = 2f;
                        // Milliseconds become seconds plus a two-second margin, e.g. 30000 ms left
                        // gives a 32-second delay, so the shared logic's wait has ended by the
                        // time the timer fires.
                        float seconds = (float) ms/1000f + aditionalTime;
                        _timers[contentOption.id] = Timer.Create(delay: (float) seconds, callback: OnAdWaitTimerTick);
                    }

                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Shared callback for all wait timers: whichever timer fires, every pending option is
        /// checked, and those whose wait has ended are announced and their timers removed.
        /// </summary>
        private void OnAdWaitTimerTick()
        {
            Tracer.Log("OnAdWaitTimerTick", TagType.Ads);
            List<string> removingTimersKeys = new List<string>();
            foreach (var timer in _timers)
            {
                if (_adContentOptions.ContainsKey(timer.Key))
                {
                    var contentOption = _adContentOptions[timer.Key];
                    if ((int)Use<ISharedLogic>().Queries.AdWaitTimeLeft(contentOption.id, Use<ISharedLogic>().TimeProvider.GetTime()) == 0)
                    {
                        {
                            removingTimersKeys.Add(timer.Key);
                            var provider = _providers.FirstOrDefault(a => a.Provider == contentOption.adProvider);
                            // The placement is announced as available only when its provider
                            // already has content ready; otherwise the announcement comes later
                            // through OnAdAvailable.
                            if(OnAdAvailableEvent != null && provider != null && provider.IsAdAvailable(contentOption))
                            {
                                OnAdAvailableEvent(contentOption.placementType, true);
                            }
                        }
                    }
                }
            }

            // Removal is done in a second loop because removing entries from _timers while
            // enumerating it would throw.
            foreach (var timerKey in removingTimersKeys)
            {
                var timerToDelete = _timers[timerKey];
                Timer.DestroyTimer(ref timerToDelete);
                _timers.Remove(timerKey);
            }
        }

        public void ShowVideoAd(AdPlacements placement, Dictionary<string, int> args = null, string adProvider = null)
        {
            DoShowVideoAd(placement, args, adProvider);
        }

        /// <summary>
        /// The actual show runs in the continuation attached to the task's Execute.
        /// </summary>
        void DoShowVideoAd(AdPlacements placement, Dictionary<string, int> args = null, string adProvider = null)
        {
            MagicTask task = new MagicTask();
            task.Execute().Then(() =>
            {
                ShowVideoAdInner(placement, args, adProvider);
            });
        }

        /// <summary>
        /// Shows at most one ad: the loop stops at the first option in priority order that passes
        /// both checks, optionally limited to options of the given adProvider name.
        /// </summary>
        private void ShowVideoAdInner(AdPlacements placement, Dictionary<string, int> args = null,
            string adProvider = null)
        {
            Tracer.Log("ShowVideoAd", TagType.Analytics);

            var placementName = placement.ToString();
            if (_placements.ContainsKey(placementName))
            {
                foreach (var contentOption in _placements[placementName].options)
                {
                    Tracer.Log(
                        contentOption.adProvider + " " +
                        Use<ISharedLogic>().Queries.IsAdAvailable(contentOption.id, Use<ISharedLogic>().TimeProvider.GetTime()),
                        TagType.Analytics);
                    if (adProvider != null && contentOption.adProvider != adProvider)
                    {
                        continue;
                    }

                    var prov = _providers.FirstOrDefault(a => a.Provider == contentOption.adProvider);
                    Tracer.Log(
                        prov != null && prov.IsAdAvailable(contentOption) &&
                        Use<ISharedLogic>().Queries.IsAdAvailable(contentOption.id, Use<ISharedLogic>().TimeProvider.GetTime()),
                        TagType.Analytics);
                    if (prov != null && prov.IsAdAvailable(contentOption) &&
                        Use<ISharedLogic>().Queries.IsAdAvailable(contentOption.id, Use<ISharedLogic>().TimeProvider.GetTime()))
                    {
                        // Stored so that later steps of this show can read the arguments; it is
                        // never left null.
                        _lastAdArgs = args;
                        if (_lastAdArgs == null)
                        {
                            _lastAdArgs = new Dictionary<string, int>();
                        }

                        string mapItemArgID = null;
                        // The map item argument is an int in args and is passed on as its string
                        // form, or as null when absent.
                        if(args != null && args.ContainsKey(SpeedupRewardAdWrapper.MapItemArgID))
                            mapItemArgID = args[SpeedupRewardAdWrapper.MapItemArgID].ToString();

                        // Deferred so that the batch blocker and the provider's Show happen only
                        // when this action runs.
                        Action start = () =>
                        {
                            if (_autoBatchBlocker != null)
                            {
                                _autoBatchBlocker.Dispose();
                            }

                            // Batch auto-sending stays disabled until OnAdClosed disposes this
                            // handle.
                            _autoBatchBlocker = Use<ISharedLogic>().DisableBatchAutoSending("ad watch");

                            Tracer.Log("StartWatchVideoAd " + contentOption.id + _lastAdArgs.Count, TagType.Analytics);
                            prov.Show(contentOption);
                        };

                        // The Offerwall placement shows immediately; every other placement first
                        // goes through the StartWatchVideoAd command, which is given start as its
                        // callback.
                        if (placement == AdPlacements.Offerwall)
                            start();
                        else
                            Use<ISharedLogic>().Commands.StartWatchVideoAd(contentOption.id, mapItemArgID, start);

                        // The watch-begin statistic is sent as soon as an option is chosen,
                        // without waiting for start to run.
                        if (StatisticSystem.TryCreateEvent(out VideoOfferWatchBeginEvent offerEvent))
                        {
                            offerEvent.ContentId = contentOption.id;
                            offerEvent.AdProvider = contentOption.adProvider;
                            offerEvent.PlacementType = contentOption.placementType;
                            StatisticSystem.StartWachingAdEvent(offerEvent);
                        }

                        break;


                    }
                }
            }
        }

        /// <summary>
        /// Shows a content option by provider name and option id directly, without the shared-logic
        /// wait check, the StartWatchVideoAd command, the batch blocker or the statistic event;
        /// unknown names or ids do nothing.
        /// </summary>
        public void ShowVideoAd(string provider, string contentOption)
        {
            var prov = _providers.FirstOrDefault(a => a.Provider == provider);
            if (prov != null)
            {
                if (prov.ContentOptions.ContainsKey(contentOption))
                {
                    prov.Show(prov.ContentOptions[contentOption]);
                }
            }
        }

        /// <summary>
        /// Handles a provider's report that content became ready or stopped being ready, and turns
        /// it into per-placement OnAdAvailableEvent calls.
        /// </summary>
        private void OnAdAvailable(List<AdContentOptionDef> placements, bool available)
        {
            // Provider reports that arrive before the shared logic has data are ignored.
            if (Use<ISharedLogic>().Data == null)
            {
                return;
            }

            foreach (AdContentOptionDef placement in placements)
            {
                if (placement == null)
                {
                    continue;
                }

                // Options still waiting on the shared logic are skipped; their wait timer
                // announces them when the wait ends.
                if (!Use<ISharedLogic>().Queries.IsAdAvailable(placement.id, Use<ISharedLogic>().TimeProvider.GetTime()))
                {
                    continue;
                }
                
                if (available)
                {
                    if (OnAdAvailableEvent != null)
                    {
                        OnAdAvailableEvent(placement.placementType, true);
                    }
                }
                else
                {
                    // Enum.Parse throws if the placementType is not an AdPlacements member name.
                    AdPlacements item = (AdPlacements)Enum.Parse(typeof(AdPlacements), placement.placementType);
                    // Unavailability is announced only when no other option of the same placement
                    // can still be used, since IsAdAvailable re-checks every option of the
                    // placement.
                    if (!IsAdAvailable(item))
                    {
                        if (OnAdAvailableEvent != null)
                        {
                            OnAdAvailableEvent(placement.placementType, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Provider reward callback; the reward amount passed on is 0, so a reward_text_with_gold
        /// message shows 0 on this path.
        /// </summary>
        private void OnReward(AdContentOptionDef adContentOption)
        {
            Tracer.Log("On Ad Reward " + adContentOption.id + " reward type:" + adContentOption.rewardType, TagType.Ads);
            try
            {
                RegisterReward(0, adContentOption);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("OnReward Exception:" + e.Message + " \nCallstack:" + e.StackTrace);
                // A failure while registering the reward is reported as a close without watching,
                // so no wait timer is started and OnAdClosedEvent still fires.
                OnAdClosed(adContentOption, false);
            }

        }

        private void DoRewardEvent(VideoRewardReceivedData videoRewardReceivedData)
        {
            if (OnRewardEvent != null)
            {
                OnRewardEvent(videoRewardReceivedData);
            }
        }

        /// <summary>
        /// Raises OnRewardEvent with data built by the shared logic for this option, sends the
        /// watch-end statistic, then shows up to two localized warnings depending on which text
        /// keys the option's parameters contain.
        /// </summary>
        public void RegisterReward(int reward, AdContentOptionDef adContentOption)
        {
            var recData = Use<ISharedLogic>().Queries.CreateVideoRewardReceivedData(adContentOption.id);
            DoRewardEvent(recData);

            if (StatisticSystem.TryCreateEvent(out VideoOfferWatchEndEvent offerEvent))
            {
                offerEvent.ContentId = adContentOption.id;
                offerEvent.AdProvider = adContentOption.adProvider;
                offerEvent.PlacementType = adContentOption.placementType;
                StatisticSystem.AdWatchedEvent(offerEvent);
            }

            if (adContentOption.parameters.ContainsKey("reward_text"))
            {
                // reward_text is formatted with the option's reward count and resource;
                // reward_text_with_gold uses the reward argument instead.
                LocalizedString locString = adContentOption.parameters["reward_text"].Localize(adContentOption.rewardCount, adContentOption.rewardResource);
				Use<IGuiManager>().ShowWarning(locString);
            }

            if (adContentOption.parameters.ContainsKey("reward_text_with_gold"))
            {
                LocalizedString locString = adContentOption.parameters["reward_text_with_gold"].Localize(reward);
                Use<IGuiManager>().ShowWarning(locString);
            }
        }

        private void OnAdClosed(AdContentOptionDef adContentOption, bool isWatched)
        {
            Tracer.Log("On Ad Closed", TagType.Ads);
            // Releasing the blocker here re-enables batch auto-sending that was disabled when the
            // ad started.
            if (_autoBatchBlocker != null)
            {
                _autoBatchBlocker.Dispose();
                _autoBatchBlocker = null;
            }
            
            // Only a fully watched ad that put its option into a wait triggers a re-check, and the
            // placement is announced unavailable only if no other option can replace it.
            if (isWatched && StartAdWaitTimer(adContentOption))
            {
                var placement = (AdPlacements) Enum.Parse(typeof (AdPlacements), adContentOption.placementType);
                if(OnAdAvailableEvent != null && !IsAdAvailable(placement))
                {
                    OnAdAvailableEvent(adContentOption.placementType, false);
                }
            }


            // Raised on every close, watched or not.
            if (OnAdClosedEvent != null)
            {
                OnAdClosedEvent();
            }
        }

        public PrizeReward[] GetPrizePack(string adContentId)
        {
            // adContentId does not affect the result; the pack comes from the shared logic's
            // preprocessed state.
            return Use<ISharedLogic>().Queries.GetPreprocessedPrizePack();
        }

        /// <summary>
        /// Returns 0 when the rewarded video data, its count dictionary or the id entry is missing.
        /// </summary>
        private int GetVideoOffersViewCounts(string adContentId)
        {
            return Use<ISharedLogic>().Data.self.rewardedVideoData != null &&
                Use<ISharedLogic>().Data.self.rewardedVideoData.videoOffersViewCounts != null &&
                Use<ISharedLogic>().Data.self.rewardedVideoData.videoOffersViewCounts.ContainsKey(adContentId)
                    ? Use<ISharedLogic>().Data.self.rewardedVideoData.videoOffersViewCounts[adContentId]
                    : 0;
        }

        /// <summary>
        /// A count outside the pack array falls back to index 0, e.g. with 3 packs a count of 5
        /// gives pack 0 and a count of 2 gives pack 2; the array needs at least one entry.
        /// </summary>
        private string GetPrizePackName(string adContentId)
        {
            int count = GetVideoOffersViewCounts(adContentId);

            if (count >= Use<ISharedLogic>().Defs.videoOfferPrizePacks.Length || count < 0)
                count = 0;

            string res = Use<ISharedLogic>().Defs.videoOfferPrizePacks[count];

            return res;
        }

        public void TryPreprocessRewards(string adContentId, Action cb)
        {
            Use<ISharedLogic>().Commands.PreprocessPrizePack(cb);
        }

        /// <summary>
        /// Claims the video reward through the shared logic; once the command calls back, the
        /// option's wait handling runs and cb receives the outcome.
        /// </summary>
        public void ClaimReward(string adContentId, Action<bool> cb)
        {
            Use<ISharedLogic>().Commands.RecieveVideoAdRewardSurprise((overhead) => {
                if (adContentId != null)
                {
                    AdContentOptionDef contentOption;
                    // An unknown id leaves contentOption null, in which case OnClaimed only logs,
                    // because StartAdWaitTimer returns false for null.
                    _adContentOptions.TryGetValue(adContentId, out contentOption);

                    OnClaimed(contentOption);
                }

                if (cb != null)
                {
                    // Success means at least one received amount is positive, e.g. {gold: 0, gems:
                    // 5} gives true, while an empty or null result gives false.
                    bool isSuccess = overhead != null && overhead.Values.Any(amount => amount > 0);
                    cb(isSuccess);
                }
            });
        }

        /// <summary>
        /// Same wait-and-announce logic as a watched close, applied after a claimed reward;
        /// StartAdWaitTimer rejects a null option, so nothing is announced for it.
        /// </summary>
        protected virtual void OnClaimed(AdContentOptionDef adContentOption)
        {
            if (StartAdWaitTimer(adContentOption))
            {
                var placement = (AdPlacements)Enum.Parse(typeof(AdPlacements), adContentOption.placementType);
                if (OnAdAvailableEvent != null && !IsAdAvailable(placement))
                {
                    OnAdAvailableEvent(adContentOption.placementType, false);
                }
            }

            Tracer.Log("reward was claimed", TagType.Ads);
        }

        /// <summary>
        /// Arguments of the last ad that started showing; read by the start action's log line.
        /// </summary>
        private Dictionary<string, int> _lastAdArgs;

        /// <summary>
        /// Raises OnAdAvailableEvent with a null placement and false, so subscribers must accept a
        /// null placement name.
        /// </summary>
        public void Trig111()
        {            
            if (OnAdAvailableEvent != null)
            {
                OnAdAvailableEvent(null, false);
            }
        }
        
    }
}
