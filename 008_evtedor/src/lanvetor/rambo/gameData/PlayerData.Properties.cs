/*
 * Exposes the player's game state as read-only properties, each paired with a field-like XChanged
 * event whose handler takes the same type the property returns. Every public getter reads through
 * a protected _get_ method; from informers onward those methods are written beside their
 * properties and just return the matching underscore field. Nothing here assigns a field or raises
 * an event. Because the events are field-like, only code inside PlayerData can invoke them, while
 * outside code can only add or remove handlers with += and -=. Collections use
 * DispatchingDictionary, some nested up to three levels deep.
 */
using System;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.gameData
{
	public partial class PlayerData : IDispatcher
	{
		/// <summary>
		/// The handler type is Action&lt;string&gt;, so a listener may receive null. The property
		/// has no setter and reads through _get_userId, so whatever that method returns is what
		/// every caller sees.
		/// </summary>
		public event System.Action<string> userIdChanged;
		public string userId { get { return _get_userId (); } }

		/// <summary>
		/// DispatchingDictionary takes three type arguments. Across this file the third is the
		/// nullable form (int?, double?, bool?) when the value is a value type, and the value type
		/// itself otherwise, so ResearchItem appears twice here. Keep this pattern when adding a
		/// member.
		/// </summary>
		public event System.Action<DispatchingDictionary<string, ResearchItem, ResearchItem> > unitsChanged;
		public DispatchingDictionary<string, ResearchItem, ResearchItem> units { get { return _get_units (); } }

		/// <summary>
		/// The event signature carries a whole dictionary rather than a key or a single entry, so a
		/// handler that needs to know which entry changed has to compare entries itself. Values are
		/// double, so the third argument is double? under the rule noted at units.
		/// </summary>
		public event System.Action<DispatchingDictionary<string, double, double?> > unitMutatorsChanged;
		public DispatchingDictionary<string, double, double?> unitMutators { get { return _get_unitMutators (); } }

		/// <summary>
		/// Both the property and the event use double?, so null can reach a caller. Arithmetic with
		/// a null double? yields null, and reading .Value on it throws InvalidOperationException,
		/// so check HasValue or use ?? before computing with it.
		/// </summary>
		public event System.Action<double?> tzOffsetChanged;
		public double? tzOffset { get { return _get_tzOffset (); } }

		public event System.Action<DispatchingDictionary<string, bool, bool?> > tutorialStagesDoneChanged;
		public DispatchingDictionary<string, bool, bool?> tutorialStagesDone { get { return _get_tutorialStagesDone (); } }

		/// <summary>
		/// Unlike most collections here, the queue is a plain string[] rather than a
		/// DispatchingDictionary, so entries are addressed by index and keep their order. The event
		/// signature hands over an entire array.
		/// </summary>
		public event System.Action<string[] > tutorialStageQueueChanged;
		public string[] tutorialStageQueue { get { return _get_tutorialStageQueue (); } }

		public event System.Action<string> tutorialStageChanged;
		public string tutorialStage { get { return _get_tutorialStage (); } }

		/// <summary>
		/// Another string-to-int dictionary with int? as the third argument, the same closed type
		/// as resourcesRate, levels, chests and several others. Because these members share one
		/// type, wiring a handler to the wrong one still compiles.
		/// </summary>
		public event System.Action<DispatchingDictionary<string, int, int?> > tutorialSessionListenersChanged;
		public DispatchingDictionary<string, int, int?> tutorialSessionListeners { get { return _get_tutorialSessionListeners (); } }

		public event System.Action<string> tutorialCapturedCellIdChanged;
		public string tutorialCapturedCellId { get { return _get_tutorialCapturedCellId (); } }

		/// <summary>
		/// For int? counters such as this one, null and 0 are different values. A test like cnt
		/// &gt; 0 is false for both null and 0, while cnt == 0 is false for null; cnt ?? 0 treats
		/// both the same.
		/// </summary>
		public event System.Action<int?> tutorialBattleCntChanged;
		public int? tutorialBattleCnt { get { return _get_tutorialBattleCnt (); } }

		/// <summary>
		/// This session number is int? and can be null, unlike sessionNumber, which is a plain int.
		/// </summary>
		public event System.Action<int?> tutorDoneSessionNumberChanged;
		public int? tutorDoneSessionNumber { get { return _get_tutorDoneSessionNumber (); } }

		public event System.Action<DispatchingDictionary<string, TroopTemplate, TroopTemplate> > troopsTemplatesChanged;
		public DispatchingDictionary<string, TroopTemplate, TroopTemplate> troopsTemplates { get { return _get_troopsTemplates (); } }

		public event System.Action<Tournament> tournamentChanged;
		public Tournament tournament { get { return _get_tournament (); } }

		public event System.Action<ProductSaleType> tempIapSaleChanged;
		public ProductSaleType tempIapSale { get { return _get_tempIapSale (); } }

		/// <summary>
		/// The outer string key selects an inner DispatchingDictionary&lt;string, OfferData,
		/// OfferData&gt;, so reaching one OfferData takes two string keys: outer, then inner. The
		/// inner dictionary type is repeated as the outer third argument.
		/// </summary>
		public event System.Action<DispatchingDictionary<string, DispatchingDictionary<string, OfferData, OfferData>, DispatchingDictionary<string, OfferData, OfferData>> > tempIapOffersChanged;
		public DispatchingDictionary<string, DispatchingDictionary<string, OfferData, OfferData>, DispatchingDictionary<string, OfferData, OfferData>> tempIapOffers { get { return _get_tempIapOffers (); } }

		public event System.Action<DispatchingDictionary<string, SubscriptionData, SubscriptionData> > subscriptionsChanged;
		public DispatchingDictionary<string, SubscriptionData, SubscriptionData> subscriptions { get { return _get_subscriptions (); } }

		public event System.Action<DispatchingDictionary<string, Statue, Statue> > statuesChanged;
		public DispatchingDictionary<string, Statue, Statue> statues { get { return _get_statues (); } }

		/// <summary>
		/// This dictionary uses int keys, as do registeredSubscriptionPayments, pendingPayments,
		/// npcChainRewards, heroes and battleReports. Code that passes a string id to any of them
		/// will not compile.
		/// </summary>
		public event System.Action<DispatchingDictionary<int, Squad, Squad> > squadsChanged;
		public DispatchingDictionary<int, Squad, Squad> squads { get { return _get_squads (); } }

		/// <summary>
		/// This member is a non-nullable double, so handlers on sessionStartTimeChanged always
		/// receive a number. previousSessionStartTime and accurateSessionStartTime are double? and
		/// can be null.
		/// </summary>
		public event System.Action<double> sessionStartTimeChanged;
		public double sessionStartTime { get { return _get_sessionStartTime (); } }

		/// <summary>
		/// Non-nullable int, so handlers receive a number. Compare tutorDoneSessionNumber, which is
		/// int?.
		/// </summary>
		public event System.Action<int> sessionNumberChanged;
		public int sessionNumber { get { return _get_sessionNumber (); } }

		public event System.Action<ActivitiesSchedulerData> scheduledActivitiesChanged;
		public ActivitiesSchedulerData scheduledActivities { get { return _get_scheduledActivities (); } }

		public event System.Action<DispatchingDictionary<string, SaleData, SaleData> > salesChanged;
		public DispatchingDictionary<string, SaleData, SaleData> sales { get { return _get_sales (); } }

		public event System.Action<int?> sacrificedHeroesCountChanged;
		public int? sacrificedHeroesCount { get { return _get_sacrificedHeroesCount (); } }

		public event System.Action<RewardedVideoData> rewardedVideoDataChanged;
		public RewardedVideoData rewardedVideoData { get { return _get_rewardedVideoData (); } }

		public event System.Action<RestorableResourcesData> restorableResourcesChanged;
		public RestorableResourcesData restorableResources { get { return _get_restorableResources (); } }

		/// <summary>
		/// resourcesRate, resourceSalePickupRes, resourceLimits and reputation all share
		/// DispatchingDictionary&lt;string, int, int?&gt;, so subscribing to the wrong one of these
		/// events still compiles. Check the member name when wiring a handler.
		/// </summary>
		public event System.Action<DispatchingDictionary<string, int, int?> > resourcesRateChanged;
		public DispatchingDictionary<string, int, int?> resourcesRate { get { return _get_resourcesRate (); } }

		public event System.Action<DispatchingDictionary<string, int, int?> > resourceSalePickupResChanged;
		public DispatchingDictionary<string, int, int?> resourceSalePickupRes { get { return _get_resourceSalePickupRes (); } }

		/// <summary>
		/// Like gemSaleCooldown, this cooldown is double? and may be null. Any check against it has
		/// to decide how null is treated before comparing.
		/// </summary>
		public event System.Action<double?> resourceSaleCooldownChanged;
		public double? resourceSaleCooldown { get { return _get_resourceSaleCooldown (); } }

		public event System.Action<ResourceSaleData> resourceSaleChanged;
		public ResourceSaleData resourceSale { get { return _get_resourceSale (); } }

		public event System.Action<DispatchingDictionary<string, int, int?> > resourceLimitsChanged;
		public DispatchingDictionary<string, int, int?> resourceLimits { get { return _get_resourceLimits (); } }

		public event System.Action<DispatchingDictionary<string, int, int?> > reputationChanged;
		public DispatchingDictionary<string, int, int?> reputation { get { return _get_reputation (); } }

		public event System.Action<DispatchingDictionary<int, SubscriptionPaymentData, SubscriptionPaymentData> > registeredSubscriptionPaymentsChanged;
		public DispatchingDictionary<int, SubscriptionPaymentData, SubscriptionPaymentData> registeredSubscriptionPayments { get { return _get_registeredSubscriptionPayments (); } }

		/// <summary>
		/// registerDate is a non-nullable double, while recentIapPurchasedTime just below is
		/// double? and may be null.
		/// </summary>
		public event System.Action<double> registerDateChanged;
		public double registerDate { get { return _get_registerDate (); } }

		public event System.Action<double?> recentIapPurchasedTimeChanged;
		public double? recentIapPurchasedTime { get { return _get_recentIapPurchasedTime (); } }

		public event System.Action<int?> realSpentChanged;
		public int? realSpent { get { return _get_realSpent (); } }

		/// <summary>
		/// A single non-nullable double seed. chestRandomSeeds holds separate double seeds per
		/// string key under its own event.
		/// </summary>
		public event System.Action<double> randomSeedChanged;
		public double randomSeed { get { return _get_randomSeed (); } }

		public event System.Action<string> primaryMapChanged;
		public string primaryMap { get { return _get_primaryMap (); } }

		public event System.Action<string> primaryLocationChanged;
		public string primaryLocation { get { return _get_primaryLocation (); } }

		public event System.Action<double?> previousSessionStartTimeChanged;
		public double? previousSessionStartTime { get { return _get_previousSessionStartTime (); } }

		/// <summary>
		/// The type Player is separate from PlayerData; this is one member among many, not the
		/// containing object.
		/// </summary>
		public event System.Action<Player> playerChanged;
		public Player player { get { return _get_player (); } }

		public event System.Action<PiggyBankData> piggyBankChanged;
		public PiggyBankData piggyBank { get { return _get_piggyBank (); } }

		/// <summary>
		/// bool? has three states. if (x) does not compile for bool?, and !x on null gives null; x
		/// == true treats null as false, while x != false treats null as true. Pick the comparison
		/// that gives null the meaning you need.
		/// </summary>
		public event System.Action<bool?> pendingSubscriptionPaymentChanged;
		public bool? pendingSubscriptionPayment { get { return _get_pendingSubscriptionPayment (); } }

		/// <summary>
		/// pendingPayments is keyed by int, while the flag pendingSubscriptionPayment above is a
		/// separate bool? member with its own event.
		/// </summary>
		public event System.Action<DispatchingDictionary<int, PendingPaymentData, PendingPaymentData> > pendingPaymentsChanged;
		public DispatchingDictionary<int, PendingPaymentData, PendingPaymentData> pendingPayments { get { return _get_pendingPayments (); } }

		public event System.Action<PlayerData_options> optionsChanged;
		public PlayerData_options options { get { return _get_options (); } }

		/// <summary>
		/// Another plain array in the event signature. Replacing the array and changing one of its
		/// elements are different operations, and only code inside PlayerData can raise
		/// openChestResultsChanged.
		/// </summary>
		public event System.Action<OpenChestResultInfo[]> openChestResultsChanged;
		public OpenChestResultInfo[] openChestResults { get { return _get_openChestResults (); } }

		public event System.Action<OffersData> offersChanged;
		public OffersData offers { get { return _get_offers (); } }

		public event System.Action<DispatchingDictionary<string, ChainEvent, ChainEvent> > npcChainsChanged;
		public DispatchingDictionary<string, ChainEvent, ChainEvent> npcChains { get { return _get_npcChains (); } }

		public event System.Action<DispatchingDictionary<string, NpcChainScore, NpcChainScore> > npcChainScoresChanged;
		public DispatchingDictionary<string, NpcChainScore, NpcChainScore> npcChainScores { get { return _get_npcChainScores (); } }

		/// <summary>
		/// npcChainRewards is keyed by int, while npcChains and npcChainScores use string keys.
		/// Their keys cannot be shared without conversion.
		/// </summary>
		public event System.Action<DispatchingDictionary<int, NpcChainEventReward, NpcChainEventReward> > npcChainRewardsChanged;
		public DispatchingDictionary<int, NpcChainEventReward, NpcChainEventReward> npcChainRewards { get { return _get_npcChainRewards (); } }

		public event System.Action<int?> moneySpentIapPurchasedChanged;
		public int? moneySpentIapPurchased { get { return _get_moneySpentIapPurchased (); } }

		public event System.Action<MissionsData> missionsChanged;
		public MissionsData missions { get { return _get_missions (); } }

		public event System.Action<DispatchingDictionary<string, MiniGameData, MiniGameData> > miniGamesChanged;
		public DispatchingDictionary<string, MiniGameData, MiniGameData> miniGames { get { return _get_miniGames (); } }

		public event System.Action<DispatchingDictionary<string, ResearchItem, ResearchItem> > minesChanged;
		public DispatchingDictionary<string, ResearchItem, ResearchItem> mines { get { return _get_mines (); } }

		/// <summary>
		/// maxIapPurchasedData and maxIapPurchased are separate members, each with its own event
		/// and type. A handler on one is a distinct subscription from the other.
		/// </summary>
		public event System.Action<IapPurchasedPriceData> maxIapPurchasedDataChanged;
		public IapPurchasedPriceData maxIapPurchasedData { get { return _get_maxIapPurchasedData (); } }

		public event System.Action<string> maxIapPurchasedChanged;
		public string maxIapPurchased { get { return _get_maxIapPurchased (); } }

		public event System.Action<PlayerData_matchmakingCooldownedIds> matchmakingCooldownedIdsChanged;
		public PlayerData_matchmakingCooldownedIds matchmakingCooldownedIds { get { return _get_matchmakingCooldownedIds (); } }

		public event System.Action<LayoutData> mapLayoutsChanged;
		public LayoutData mapLayouts { get { return _get_mapLayouts (); } }

		public event System.Action<LotteryDataDef> lotteryDataChanged;
		public LotteryDataDef lotteryData { get { return _get_lotteryData (); } }

		public event System.Action<DispatchingDictionary<string, int, int?> > levelsChanged;
		public DispatchingDictionary<string, int, int?> levels { get { return _get_levels (); } }

		public event System.Action<int?> lastHeroIdChanged;
		public int? lastHeroId { get { return _get_lastHeroId (); } }

		public event System.Action<double?> lastEventActivityChanged;
		public double? lastEventActivity { get { return _get_lastEventActivity (); } }

		public event System.Action<int?> lastClanWarIdChanged;
		public int? lastClanWarId { get { return _get_lastClanWarId (); } }

		public event System.Action<BattleResult> lastBattleResultChanged;
		public BattleResult lastBattleResult { get { return _get_lastBattleResult (); } }

		/// <summary>
		/// Another bool?, where null is distinct from false. See pendingSubscriptionPayment for how
		/// comparisons treat null.
		/// </summary>
		public event System.Action<bool?> isTermsOfUseAcceptedChanged;
		public bool? isTermsOfUseAccepted { get { return _get_isTermsOfUseAccepted (); } }

		public event System.Action<InformersData> informersChanged;
		public InformersData informers { get { return _get_informers (); } }
		/// <summary>
		/// From here on, each protected accessor returns its underscore field directly, so reading
		/// the public property does no other work. These accessors are not virtual, so a derived
		/// class can call them but cannot override them to change what the public property returns.
		/// </summary>
		protected InformersData _get_informers () { return _informers; }

		public event System.Action<InvitesData> invitesChanged;
		public InvitesData invites { get { return _get_invites (); } }
		protected InvitesData _get_invites () { return _invites; }

		public event System.Action<DispatchingDictionary<string, InboxMessage, InboxMessage> > inboxMessagesChanged;
		public DispatchingDictionary<string, InboxMessage, InboxMessage> inboxMessages { get { return _get_inboxMessages (); } }
		/// <summary>
		/// Keyed by string, with InboxMessage repeated as the third argument because it is not a
		/// nullable value type.
		/// </summary>
		protected DispatchingDictionary<string, InboxMessage, InboxMessage> _get_inboxMessages () { return _inboxMessages; }

		public event System.Action<DispatchingDictionary<int, Hero, Hero> > heroesChanged;
		public DispatchingDictionary<int, Hero, Hero> heroes { get { return _get_heroes (); } }
		/// <summary>
		/// Heroes are keyed by int. lastHeroId, declared earlier, is a separate int? member with
		/// its own event.
		/// </summary>
		protected DispatchingDictionary<int, Hero, Hero> _get_heroes () { return _heroes; }

		public event System.Action<double?> heroTombsGeneratedResetTimeChanged;
		public double? heroTombsGeneratedResetTime { get { return _get_heroTombsGeneratedResetTime (); } }
		/// <summary>
		/// The reset time is double? and the count just below is int?, so either can be null
		/// independently of the other.
		/// </summary>
		protected double? _get_heroTombsGeneratedResetTime () { return _heroTombsGeneratedResetTime; }

		public event System.Action<int?> heroTombsGeneratedChanged;
		public int? heroTombsGenerated { get { return _get_heroTombsGenerated (); } }
		protected int? _get_heroTombsGenerated () { return _heroTombsGenerated; }

		public event System.Action<DispatchingDictionary<string, int, int?> > heroPartsChanged;
		public DispatchingDictionary<string, int, int?> heroParts { get { return _get_heroParts (); } }
		/// <summary>
		/// String-to-int dictionary. heroBoostConsumables below uses the same closed type, so the
		/// compiler cannot tell the two apart in handler wiring.
		/// </summary>
		protected DispatchingDictionary<string, int, int?> _get_heroParts () { return _heroParts; }

		public event System.Action<DispatchingDictionary<string, HeroCellRewardAbilitiesRecord, HeroCellRewardAbilitiesRecord> > heroCellRewardAbilitiesRecordChanged;
		public DispatchingDictionary<string, HeroCellRewardAbilitiesRecord, HeroCellRewardAbilitiesRecord> heroCellRewardAbilitiesRecord { get { return _get_heroCellRewardAbilitiesRecord (); } }
		protected DispatchingDictionary<string, HeroCellRewardAbilitiesRecord, HeroCellRewardAbilitiesRecord> _get_heroCellRewardAbilitiesRecord () { return _heroCellRewardAbilitiesRecord; }

		public event System.Action<DispatchingDictionary<string, int, int?> > heroBoostConsumablesChanged;
		public DispatchingDictionary<string, int, int?> heroBoostConsumables { get { return _get_heroBoostConsumables (); } }
		protected DispatchingDictionary<string, int, int?> _get_heroBoostConsumables () { return _heroBoostConsumables; }

		public event System.Action<DispatchingDictionary<string, DispatchingDictionary<int, int, int?>, DispatchingDictionary<int, int, int?>> > heroAbilityCardsChanged;
		public DispatchingDictionary<string, DispatchingDictionary<int, int, int?>, DispatchingDictionary<int, int, int?>> heroAbilityCards { get { return _get_heroAbilityCards (); } }
		/// <summary>
		/// Two levels: a string key selects an inner int-to-int dictionary, whose third argument is
		/// int?. Reaching one int value takes a string key, then an int key.
		/// </summary>
		protected DispatchingDictionary<string, DispatchingDictionary<int, int, int?>, DispatchingDictionary<int, int, int?>> _get_heroAbilityCards () { return _heroAbilityCards; }

		public event System.Action<GlobalMap> globalMapChanged;
		public GlobalMap globalMap { get { return _get_globalMap (); } }
		protected GlobalMap _get_globalMap () { return _globalMap; }

		public event System.Action<DispatchingDictionary<string, string, string> > giftsChanged;
		public DispatchingDictionary<string, string, string> gifts { get { return _get_gifts (); } }
		/// <summary>
		/// Both keys and values are strings, so string fills the third argument too. Values may be
		/// null.
		/// </summary>
		protected DispatchingDictionary<string, string, string> _get_gifts () { return _gifts; }

		public event System.Action<int?> gemSalePeriodIndexChanged;
		public int? gemSalePeriodIndex { get { return _get_gemSalePeriodIndex (); } }
		/// <summary>
		/// The period index is int? and the cooldown below is double?; each is read and signalled
		/// through its own accessor and event.
		/// </summary>
		protected int? _get_gemSalePeriodIndex () { return _gemSalePeriodIndex; }

		public event System.Action<double?> gemSaleCooldownChanged;
		public double? gemSaleCooldown { get { return _get_gemSaleCooldown (); } }
		protected double? _get_gemSaleCooldown () { return _gemSaleCooldown; }

		public event System.Action<int?> freeExpertisePointsChanged;
		public int? freeExpertisePoints { get { return _get_freeExpertisePoints (); } }
		protected int? _get_freeExpertisePoints () { return _freeExpertisePoints; }

		public event System.Action<FreeChestData> freeChestChanged;
		public FreeChestData freeChest { get { return _get_freeChest (); } }
		protected FreeChestData _get_freeChest () { return _freeChest; }

		public event System.Action<bool?> facebookRewardReceivedChanged;
		public bool? facebookRewardReceived { get { return _get_facebookRewardReceived (); } }
		protected bool? _get_facebookRewardReceived () { return _facebookRewardReceived; }

		public event System.Action<DispatchingDictionary<string, EventData, EventData> > eventsChanged;
		public DispatchingDictionary<string, EventData, EventData> events { get { return _get_events (); } }
		protected DispatchingDictionary<string, EventData, EventData> _get_events () { return _events; }

		public event System.Action<DispatchingDictionary<string, int, int?> > dockResourcesChanged;
		public DispatchingDictionary<string, int, int?> dockResources { get { return _get_dockResources (); } }
		protected DispatchingDictionary<string, int, int?> _get_dockResources () { return _dockResources; }

		public event System.Action<double?> deserterRejoinExpireTimeChanged;
		public double? deserterRejoinExpireTime { get { return _get_deserterRejoinExpireTime (); } }
		protected double? _get_deserterRejoinExpireTime () { return _deserterRejoinExpireTime; }

		public event System.Action<int> dailySessionChanged;
		public int dailySession { get { return _get_dailySession (); } }
		/// <summary>
		/// dailySession is a plain int, so _get_dailySession returns a number and handlers on
		/// dailySessionChanged never receive null.
		/// </summary>
		protected int _get_dailySession () { return _dailySession; }

		public event System.Action<DailyRewardsChainData> dailyRewardsChainDataChanged;
		public DailyRewardsChainData dailyRewardsChainData { get { return _get_dailyRewardsChainData (); } }
		protected DailyRewardsChainData _get_dailyRewardsChainData () { return _dailyRewardsChainData; }

		public event System.Action<DailyGiftData> dailyGiftDataChanged;
		public DailyGiftData dailyGiftData { get { return _get_dailyGiftData (); } }
		protected DailyGiftData _get_dailyGiftData () { return _dailyGiftData; }

		public event System.Action<CustomColorsData> customColorsChanged;
		public CustomColorsData customColors { get { return _get_customColors (); } }
		protected CustomColorsData _get_customColors () { return _customColors; }

		public event System.Action<BattleData> currentBattleChanged;
		public BattleData currentBattle { get { return _get_currentBattle (); } }
		protected BattleData _get_currentBattle () { return _currentBattle; }

		public event System.Action<AdviceData> currentAdviceChanged;
		public AdviceData currentAdvice { get { return _get_currentAdvice (); } }
		protected AdviceData _get_currentAdvice () { return _currentAdvice; }

		public event System.Action<int?> counterIapPurchasedChanged;
		public int? counterIapPurchased { get { return _get_counterIapPurchased (); } }
		/// <summary>
		/// Another int? counter. See tutorialBattleCnt for how null and 0 differ in comparisons.
		/// </summary>
		protected int? _get_counterIapPurchased () { return _counterIapPurchased; }

		public event System.Action<DispatchingDictionary<string, CompetitionData, CompetitionData> > competitionsChanged;
		public DispatchingDictionary<string, CompetitionData, CompetitionData> competitions { get { return _get_competitions (); } }
		protected DispatchingDictionary<string, CompetitionData, CompetitionData> _get_competitions () { return _competitions; }

		public event System.Action<DispatchingDictionary<string, double, double?> > clientActionCampaignTimesChanged;
		public DispatchingDictionary<string, double, double?> clientActionCampaignTimes { get { return _get_clientActionCampaignTimes (); } }
		/// <summary>
		/// The times dictionary holds double values (double? third argument) and the count
		/// dictionary below holds int values under separate string keys. Updating one does not
		/// touch the other's field.
		/// </summary>
		protected DispatchingDictionary<string, double, double?> _get_clientActionCampaignTimes () { return _clientActionCampaignTimes; }

		public event System.Action<DispatchingDictionary<string, int, int?> > clientActionCampaignCountChanged;
		public DispatchingDictionary<string, int, int?> clientActionCampaignCount { get { return _get_clientActionCampaignCount (); } }
		protected DispatchingDictionary<string, int, int?> _get_clientActionCampaignCount () { return _clientActionCampaignCount; }

		public event System.Action<DispatchingDictionary<int, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>> > clanWarSquadsChanged;
		public DispatchingDictionary<int, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>> clanWarSquads { get { return _get_clanWarSquads (); } }
		/// <summary>
		/// Two int keys: the outer selects an inner DispatchingDictionary&lt;int, ClanWarSquad,
		/// ClanWarSquad&gt;. lastClanWarId is a separate int? member.
		/// </summary>
		protected DispatchingDictionary<int, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>> _get_clanWarSquads () { return _clanWarSquads; }

		public event System.Action<ClanWarFirstPeriod> clanWarFirstPeriodChanged;
		public ClanWarFirstPeriod clanWarFirstPeriod { get { return _get_clanWarFirstPeriod (); } }
		protected ClanWarFirstPeriod _get_clanWarFirstPeriod () { return _clanWarFirstPeriod; }

		public event System.Action<string> clanRoleChanged;
		public string clanRole { get { return _get_clanRole (); } }
		protected string _get_clanRole () { return _clanRole; }

		public event System.Action<string> clanRequestIdChanged;
		public string clanRequestId { get { return _get_clanRequestId (); } }
		protected string _get_clanRequestId () { return _clanRequestId; }

		public event System.Action<DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>> > clanPerksTreesChanged;
		public DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>> clanPerksTrees { get { return _get_clanPerksTrees (); } }
		/// <summary>
		/// Two string keys lead to an int value: outer string, then inner string, with int? as the
		/// innermost third argument.
		/// </summary>
		protected DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>> _get_clanPerksTrees () { return _clanPerksTrees; }

		public event System.Action<DispatchingDictionary<string, ClanJoinCooldownData, ClanJoinCooldownData> > clanJoinCooldownsChanged;
		public DispatchingDictionary<string, ClanJoinCooldownData, ClanJoinCooldownData> clanJoinCooldowns { get { return _get_clanJoinCooldowns (); } }
		protected DispatchingDictionary<string, ClanJoinCooldownData, ClanJoinCooldownData> _get_clanJoinCooldowns () { return _clanJoinCooldowns; }

		public event System.Action<bool?> clanInvitationsEnabledChanged;
		public bool? clanInvitationsEnabled { get { return _get_clanInvitationsEnabled (); } }
		protected bool? _get_clanInvitationsEnabled () { return _clanInvitationsEnabled; }

		public event System.Action<string> clanIdChanged;
		public string clanId { get { return _get_clanId (); } }
		/// <summary>
		/// clanId, clanRole and clanRequestId are independent string members with separate events.
		/// Nothing here ties their values together, and any of them may be null.
		/// </summary>
		protected string _get_clanId () { return _clanId; }

		public event System.Action<double?> clanDonateTimeChanged;
		public double? clanDonateTime { get { return _get_clanDonateTime (); } }
		protected double? _get_clanDonateTime () { return _clanDonateTime; }

		public event System.Action<DispatchingDictionary<string, int, int?> > clanDonateResourcesChanged;
		public DispatchingDictionary<string, int, int?> clanDonateResources { get { return _get_clanDonateResources (); } }
		/// <summary>
		/// The donate resources dictionary, the donate time (double?) and the limit resets count
		/// (int?) are three separate fields, each with its own event.
		/// </summary>
		protected DispatchingDictionary<string, int, int?> _get_clanDonateResources () { return _clanDonateResources; }

		public event System.Action<int?> clanDonateLimitResetsChanged;
		public int? clanDonateLimitResets { get { return _get_clanDonateLimitResets (); } }
		protected int? _get_clanDonateLimitResets () { return _clanDonateLimitResets; }

		public event System.Action<DispatchingDictionary<string, int, int?> > chestsChanged;
		public DispatchingDictionary<string, int, int?> chests { get { return _get_chests (); } }
		protected DispatchingDictionary<string, int, int?> _get_chests () { return _chests; }

		public event System.Action<DispatchingDictionary<string, DispatchingDictionary<int, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>, DispatchingDictionary<int, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>> > chestUrnsChanged;
		public DispatchingDictionary<string, DispatchingDictionary<int, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>, DispatchingDictionary<int, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>> chestUrns { get { return _get_chestUrns (); } }
		/// <summary>
		/// Three levels: a string key, then an int key, then a string key lead to one int value.
		/// Each inner level repeats its own type as the third argument, and the innermost uses
		/// int?.
		/// </summary>
		protected DispatchingDictionary<string, DispatchingDictionary<int, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>, DispatchingDictionary<int, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>> _get_chestUrns () { return _chestUrns; }

		public event System.Action<DispatchingDictionary<string, double, double?> > chestRandomSeedsChanged;
		public DispatchingDictionary<string, double, double?> chestRandomSeeds { get { return _get_chestRandomSeeds (); } }
		/// <summary>
		/// chestRandomSeeds and buffs share DispatchingDictionary&lt;string, double, double?&gt;,
		/// the same closed type as unitMutators and clientActionCampaignTimes.
		/// </summary>
		protected DispatchingDictionary<string, double, double?> _get_chestRandomSeeds () { return _chestRandomSeeds; }

		public event System.Action<DispatchingDictionary<string, double, double?> > buffsChanged;
		public DispatchingDictionary<string, double, double?> buffs { get { return _get_buffs (); } }
		protected DispatchingDictionary<string, double, double?> _get_buffs () { return _buffs; }

		public event System.Action<BlackMarketState> blackMarketStateChanged;
		public BlackMarketState blackMarketState { get { return _get_blackMarketState (); } }
		protected BlackMarketState _get_blackMarketState () { return _blackMarketState; }

		/// <summary>
		/// The value type is written with its full namespace,
		/// lanvetor.rambo.battleReport.BattleReport, because that namespace is not imported at the
		/// top of this file. Keep the qualified name unless a using directive for it is added.
		/// </summary>
		public event System.Action<DispatchingDictionary<int, lanvetor.rambo.battleReport.BattleReport, lanvetor.rambo.battleReport.BattleReport> > battleReportsChanged;
		/// <summary>
		/// battleReports is keyed by int. The getter and accessor repeat the same fully qualified
		/// value type as the event above.
		/// </summary>
		public DispatchingDictionary<int, lanvetor.rambo.battleReport.BattleReport, lanvetor.rambo.battleReport.BattleReport> battleReports { get { return _get_battleReports (); } }
		protected DispatchingDictionary<int, lanvetor.rambo.battleReport.BattleReport, lanvetor.rambo.battleReport.BattleReport> _get_battleReports () { return _battleReports; }

		public event System.Action<string> battleOfferIdChanged;
		public string battleOfferId { get { return _get_battleOfferId (); } }
		protected string _get_battleOfferId () { return _battleOfferId; }

		public event System.Action<BaseSkinData> baseSkinChanged;
		public BaseSkinData baseSkin { get { return _get_baseSkin (); } }
		protected BaseSkinData _get_baseSkin () { return _baseSkin; }

		public event System.Action<string> authKeyChanged;
		public string authKey { get { return _get_authKey (); } }
		/// <summary>
		/// authKey has only a getter and a protected accessor, so outside code can read it and
		/// subscribe to authKeyChanged but cannot assign it through this property.
		/// </summary>
		protected string _get_authKey () { return _authKey; }

		public event System.Action<string> appsFlyerSourceChanged;
		public string appsFlyerSource { get { return _get_appsFlyerSource (); } }
		protected string _get_appsFlyerSource () { return _appsFlyerSource; }

		public event System.Action<string> appsFlyerCampaignChanged;
		public string appsFlyerCampaign { get { return _get_appsFlyerCampaign (); } }
		/// <summary>
		/// Two independent string members with separate events; either may be null.
		/// </summary>
		protected string _get_appsFlyerCampaign () { return _appsFlyerCampaign; }

		public event System.Action<AirportData> airportChanged;
		public AirportData airport { get { return _get_airport (); } }
		protected AirportData _get_airport () { return _airport; }

		public event System.Action<DispatchingDictionary<string, ActivityData, ActivityData> > activitiesChanged;
		public DispatchingDictionary<string, ActivityData, ActivityData> activities { get { return _get_activities (); } }
		/// <summary>
		/// activities holds ActivityData by string key. scheduledActivities, declared earlier, is a
		/// single ActivitiesSchedulerData object with its own event.
		/// </summary>
		protected DispatchingDictionary<string, ActivityData, ActivityData> _get_activities () { return _activities; }

		public event System.Action<DispatchingDictionary<string, ResearchItem, ResearchItem> > actionsChanged;
		public DispatchingDictionary<string, ResearchItem, ResearchItem> actions { get { return _get_actions (); } }
		/// <summary>
		/// actions uses the same closed type as units and mines, DispatchingDictionary&lt;string,
		/// ResearchItem, ResearchItem&gt;, so all three accept the same handlers.
		/// </summary>
		protected DispatchingDictionary<string, ResearchItem, ResearchItem> _get_actions () { return _actions; }

		public event System.Action<DispatchingDictionary<string, AchievementState, AchievementState> > achievementsChanged;
		public DispatchingDictionary<string, AchievementState, AchievementState> achievements { get { return _get_achievements (); } }
		protected DispatchingDictionary<string, AchievementState, AchievementState> _get_achievements () { return _achievements; }

		public event System.Action<double?> accurateSessionStartTimeChanged;
		public double? accurateSessionStartTime { get { return _get_accurateSessionStartTime (); } }
		/// <summary>
		/// This value is double? and may be null, unlike sessionStartTime, which is a non-nullable
		/// double. Code that falls back from one to the other has to handle the null case
		/// explicitly.
		/// </summary>
		protected double? _get_accurateSessionStartTime () { return _accurateSessionStartTime; }
	}
}
