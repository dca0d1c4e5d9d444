/*
 * Holds the player's game state as fields that mirror the keys of a dynamic Haxe object. The
 * constructor walks that object's top-level keys and hands each key and its value to Dispatch as a
 * one-element path, so a full load goes through the same code as a change to a single field.
 * Scalar fields are nullable or plain values, and object fields start as null references. Keyed
 * collections are DispatchingDictionary instances, created up front with the converters their
 * entries need.
 */
using System.Collections.Generic;
using gekko;
using ProductSaleType = lanvetor.rambo.defData.ProductSaleType;

namespace lanvetor.rambo.gameData{
	public partial class PlayerData: IDispatcher{
		/// <summary>
		/// Each field of the state goes through Dispatch, so it is built the way a change to that
		/// field would build it. A field the state lacks keeps its initial value below, and a field
		/// this class does not know is skipped.
		/// </summary>
		public PlayerData(object value) {
			// Reflect.fields returns the names of the object's fields. For an object with no
			// fields the loop body never runs, and every field below keeps its initial value. C#
			// runs field initializers before this body, so each DispatchingDictionary already
			// exists when Dispatch first writes into it.
			haxe.root.Array fields = haxe.root.Reflect.fields(value);
			// The loop reads the Haxe array through length and __get, one name per step. For
			// example, an object with keys userId and heroes makes two Dispatch calls, each with
			// its own one-entry path.
			for (int i = 0; i < fields.length; i++) {
				// fields.__get returns an untyped element, so Runtime.toString turns it into the
				// string key that both the path and Reflect.field need.
				string field = haxe.lang.Runtime.toString(fields.__get(i));
				// A new stack for each field keeps path entries from one key out of the next. At
				// this point the only entry, and so the top, is the name of the field being set.
				Stack<string> path = new Stack<string>();
				path.Push(field);
				// Reflect.field reads the raw value stored under that name, and it is passed on as
				// is. Turning it into the field's own type is left to Dispatch.
				Dispatch(path, haxe.root.Reflect.field(value, field));
			}
		}

		private static Dictionary<string, int> rk;
		/// <summary>
		/// Nullable scalars start as null, so a key absent from the loaded state can be told apart
		/// from a stored zero or false.
		/// </summary>
		protected double? _accurateSessionStartTime = null;
		/// <summary>
		/// Dictionaries of class values pass a single converter from gekko.TypedConvert and repeat
		/// the value type as the third type argument. The converter's name gives the key type and
		/// the entry type it builds.
		/// </summary>
		protected DispatchingDictionary<string, AchievementState, AchievementState> _achievements = new DispatchingDictionary<string, AchievementState, AchievementState>( gekko.TypedConvert.StringToAchievementState );
		protected DispatchingDictionary<string, ResearchItem, ResearchItem> _actions = new DispatchingDictionary<string, ResearchItem, ResearchItem>( gekko.TypedConvert.StringToActionItem );
		protected DispatchingDictionary<string, ActivityData, ActivityData> _activities = new DispatchingDictionary<string, ActivityData, ActivityData>( gekko.TypedConvert.StringToActivityData );
		/// <summary>
		/// Object-typed fields without an initializer start as null references. They stay null
		/// after construction when the state has no matching key.
		/// </summary>
		protected AirportData _airport;
		protected string _appsFlyerCampaign = null;
		protected string _appsFlyerSource = null;
		protected string _authKey = null;
		protected BaseSkinData _baseSkin;
		protected string _battleOfferId = null;
		/// <summary>
		/// Keys need not be strings. Here, and in _heroes, _squads and the payment maps, the key
		/// type is int, matched by a converter whose name starts with IntTo.
		/// </summary>
		protected DispatchingDictionary<int, lanvetor.rambo.battleReport.BattleReport, lanvetor.rambo.battleReport.BattleReport> _battleReports = new DispatchingDictionary<int, lanvetor.rambo.battleReport.BattleReport, lanvetor.rambo.battleReport.BattleReport>( gekko.TypedConvert.IntToBattleReport );
		protected BlackMarketState _blackMarketState;
		/// <summary>
		/// Dictionaries of plain numbers pass null for both converters and use the nullable form of
		/// the value type, here double?, as the third type argument.
		/// </summary>
		protected DispatchingDictionary<string, double, double?> _buffs = new DispatchingDictionary<string, double, double?>( null, null );
		protected DispatchingDictionary<string, double, double?> _chestRandomSeeds = new DispatchingDictionary<string, double, double?>( null, null );
		/// <summary>
		/// A nested dictionary is given two converters. The first is named for the outer key and
		/// the inner map type, and the second for the inner map's own key and value types. This one
		/// nests three levels: string keys to int keys to a string-keyed map of ints.
		/// </summary>
		protected DispatchingDictionary<string, DispatchingDictionary<int, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>, DispatchingDictionary<int, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>> _chestUrns = new DispatchingDictionary<string, DispatchingDictionary<int, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>, DispatchingDictionary<int, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>>( gekko.TypedConvert.StringToIntIntToStringIntObject, gekko.TypedConvert.IntToStringIntObject );
		protected DispatchingDictionary<string, int, int?> _chests = new DispatchingDictionary<string, int, int?>( null, null );
		protected int? _clanDonateLimitResets = null;
		protected DispatchingDictionary<string, int, int?> _clanDonateResources = new DispatchingDictionary<string, int, int?>( null, null );
		protected double? _clanDonateTime = null;
		protected string _clanId = null;
		protected bool? _clanInvitationsEnabled = null;
		protected DispatchingDictionary<string, ClanJoinCooldownData, ClanJoinCooldownData> _clanJoinCooldowns = new DispatchingDictionary<string, ClanJoinCooldownData, ClanJoinCooldownData>( gekko.TypedConvert.StringToClanJoinCooldownData );
		protected DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>> _clanPerksTrees = new DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>( gekko.TypedConvert.StringToStringIntObject, gekko.TypedConvert.StringToIntObject );
		protected string _clanRequestId = null;
		protected string _clanRole = null;
		protected ClanWarFirstPeriod _clanWarFirstPeriod;
		/// <summary>
		/// Unlike the other nested maps, this one passes the same IntToClanWarSquad converter for
		/// both arguments.
		/// </summary>
		protected DispatchingDictionary<int, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>> _clanWarSquads = new DispatchingDictionary<int, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>>( gekko.TypedConvert.IntToClanWarSquad, gekko.TypedConvert.IntToClanWarSquad );
		protected DispatchingDictionary<string, int, int?> _clientActionCampaignCount = new DispatchingDictionary<string, int, int?>( null, null );
		protected DispatchingDictionary<string, double, double?> _clientActionCampaignTimes = new DispatchingDictionary<string, double, double?>( null, null );
		protected DispatchingDictionary<string, CompetitionData, CompetitionData> _competitions = new DispatchingDictionary<string, CompetitionData, CompetitionData>( gekko.TypedConvert.StringToCompetitionData );
		protected int? _counterIapPurchased = null;
		protected AdviceData _currentAdvice;
		protected BattleData _currentBattle;
		protected CustomColorsData _customColors;
		protected DailyGiftData _dailyGiftData;
		protected DailyRewardsChainData _dailyRewardsChainData;
		/// <summary>
		/// _dailySession is a plain int, not nullable, so without a matching key it reads as 0
		/// rather than null. The same holds for _randomSeed, _registerDate, _sessionNumber and
		/// _sessionStartTime.
		/// </summary>
		protected int _dailySession;
		protected double? _deserterRejoinExpireTime = null;
		protected DispatchingDictionary<string, int, int?> _dockResources = new DispatchingDictionary<string, int, int?>( null, null );
		protected DispatchingDictionary<string, EventData, EventData> _events = new DispatchingDictionary<string, EventData, EventData>( gekko.TypedConvert.StringToEvent );
		protected bool? _facebookRewardReceived = null;
		protected FreeChestData _freeChest;
		protected int? _freeExpertisePoints = null;
		protected double? _gemSaleCooldown = null;
		protected int? _gemSalePeriodIndex = null;
		protected DispatchingDictionary<string, string, string> _gifts = new DispatchingDictionary<string, string, string>( null, null );
		protected GlobalMap _globalMap;
		protected DispatchingDictionary<string, DispatchingDictionary<int, int, int?>, DispatchingDictionary<int, int, int?>> _heroAbilityCards = new DispatchingDictionary<string, DispatchingDictionary<int, int, int?>, DispatchingDictionary<int, int, int?>>( gekko.TypedConvert.StringToIntObject, gekko.TypedConvert.IntToIntObject );
		protected DispatchingDictionary<string, int, int?> _heroBoostConsumables = new DispatchingDictionary<string, int, int?>( null, null );
		protected DispatchingDictionary<string, HeroCellRewardAbilitiesRecord, HeroCellRewardAbilitiesRecord> _heroCellRewardAbilitiesRecord = new DispatchingDictionary<string, HeroCellRewardAbilitiesRecord, HeroCellRewardAbilitiesRecord>( gekko.TypedConvert.StringToHeroCellRewardAbilitiesRecord );
		protected DispatchingDictionary<string, int, int?> _heroParts = new DispatchingDictionary<string, int, int?>( null, null );
		protected int? _heroTombsGenerated = null;
		protected double? _heroTombsGeneratedResetTime = null;
		protected DispatchingDictionary<int, Hero, Hero> _heroes = new DispatchingDictionary<int, Hero, Hero>( gekko.TypedConvert.IntToHero );
		protected DispatchingDictionary<string, InboxMessage, InboxMessage> _inboxMessages = new DispatchingDictionary<string, InboxMessage, InboxMessage>( gekko.TypedConvert.StringToInboxMessage );
		protected InformersData _informers;
		protected InvitesData _invites;
		protected bool? _isTermsOfUseAccepted = null;
		protected BattleResult _lastBattleResult;
		protected int? _lastClanWarId = null;
		protected double? _lastEventActivity = null;
		protected int? _lastHeroId = null;
		protected DispatchingDictionary<string, int, int?> _levels = new DispatchingDictionary<string, int, int?>( null, null );
		protected LotteryDataDef _lotteryData;
		protected LayoutData _mapLayouts;
		protected PlayerData_matchmakingCooldownedIds _matchmakingCooldownedIds;
		protected string _maxIapPurchased = null;
		protected IapPurchasedPriceData _maxIapPurchasedData;
		/// <summary>
		/// _actions, _mines and _units all store ResearchItem values, but each passes a different
		/// converter (StringToActionItem, StringToMineItem, StringToResearchItem). Entries of the
		/// same type are therefore built by a different conversion in each map.
		/// </summary>
		protected DispatchingDictionary<string, ResearchItem, ResearchItem> _mines = new DispatchingDictionary<string, ResearchItem, ResearchItem>( gekko.TypedConvert.StringToMineItem );
		protected DispatchingDictionary<string, MiniGameData, MiniGameData> _miniGames = new DispatchingDictionary<string, MiniGameData, MiniGameData>( gekko.TypedConvert.StringToMiniGameData );
		protected MissionsData _missions;
		protected int? _moneySpentIapPurchased = null;
		protected DispatchingDictionary<int, NpcChainEventReward, NpcChainEventReward> _npcChainRewards = new DispatchingDictionary<int, NpcChainEventReward, NpcChainEventReward>( gekko.TypedConvert.IntToNpcChainEventReward );
		protected DispatchingDictionary<string, NpcChainScore, NpcChainScore> _npcChainScores = new DispatchingDictionary<string, NpcChainScore, NpcChainScore>( gekko.TypedConvert.StringToNpcChainScore );
		protected DispatchingDictionary<string, ChainEvent, ChainEvent> _npcChains = new DispatchingDictionary<string, ChainEvent, ChainEvent>( gekko.TypedConvert.StringToChainEvent );
		protected OffersData _offers;
		/// <summary>
		/// Arrays such as this one and _tutorialStageQueue have no initializer. They are null, not
		/// empty, until the state sets them.
		/// </summary>
		protected OpenChestResultInfo[] _openChestResults;
		protected PlayerData_options _options;
		protected DispatchingDictionary<int, PendingPaymentData, PendingPaymentData> _pendingPayments = new DispatchingDictionary<int, PendingPaymentData, PendingPaymentData>( gekko.TypedConvert.IntToPendingPaymentData );
		protected bool? _pendingSubscriptionPayment = null;
		protected PiggyBankData _piggyBank;
		protected Player _player;
		protected double? _previousSessionStartTime = null;
		protected string _primaryLocation = null;
		protected string _primaryMap = null;
		protected double _randomSeed;
		protected int? _realSpent = null;
		protected double? _recentIapPurchasedTime = null;
		protected double _registerDate;
		protected DispatchingDictionary<int, SubscriptionPaymentData, SubscriptionPaymentData> _registeredSubscriptionPayments = new DispatchingDictionary<int, SubscriptionPaymentData, SubscriptionPaymentData>( gekko.TypedConvert.IntToSubscriptionPaymentData );
		protected DispatchingDictionary<string, int, int?> _reputation = new DispatchingDictionary<string, int, int?>( null, null );
		protected DispatchingDictionary<string, int, int?> _resourceLimits = new DispatchingDictionary<string, int, int?>( null, null );
		protected ResourceSaleData _resourceSale;
		protected double? _resourceSaleCooldown = null;
		protected DispatchingDictionary<string, int, int?> _resourceSalePickupRes = new DispatchingDictionary<string, int, int?>( null, null );
		protected DispatchingDictionary<string, int, int?> _resourcesRate = new DispatchingDictionary<string, int, int?>( null, null );
		protected RestorableResourcesData _restorableResources;
		protected RewardedVideoData _rewardedVideoData;
		protected int? _sacrificedHeroesCount = null;
		protected DispatchingDictionary<string, SaleData, SaleData> _sales = new DispatchingDictionary<string, SaleData, SaleData>( gekko.TypedConvert.StringToSale );
		protected ActivitiesSchedulerData _scheduledActivities;
		protected int _sessionNumber;
		protected double _sessionStartTime;
		protected DispatchingDictionary<int, Squad, Squad> _squads = new DispatchingDictionary<int, Squad, Squad>( gekko.TypedConvert.IntToSquad );
		protected DispatchingDictionary<string, Statue, Statue> _statues = new DispatchingDictionary<string, Statue, Statue>( gekko.TypedConvert.StringToStatue );
		protected DispatchingDictionary<string, SubscriptionData, SubscriptionData> _subscriptions = new DispatchingDictionary<string, SubscriptionData, SubscriptionData>( gekko.TypedConvert.StringToSubscriptionData );
		protected DispatchingDictionary<string, DispatchingDictionary<string, OfferData, OfferData>, DispatchingDictionary<string, OfferData, OfferData>> _tempIapOffers = new DispatchingDictionary<string, DispatchingDictionary<string, OfferData, OfferData>, DispatchingDictionary<string, OfferData, OfferData>>( gekko.TypedConvert.StringToStringOfferData, gekko.TypedConvert.StringToOfferData );
		/// <summary>
		/// ProductSaleType resolves through the alias at the top of the file, which points into
		/// lanvetor.rambo.defData rather than the gameData namespace.
		/// </summary>
		protected ProductSaleType _tempIapSale;
		protected Tournament _tournament;
		protected DispatchingDictionary<string, TroopTemplate, TroopTemplate> _troopsTemplates = new DispatchingDictionary<string, TroopTemplate, TroopTemplate>( gekko.TypedConvert.StringToTroopTemplate );
		protected int? _tutorDoneSessionNumber = null;
		protected int? _tutorialBattleCnt = null;
		protected string _tutorialCapturedCellId = null;
		protected DispatchingDictionary<string, int, int?> _tutorialSessionListeners = new DispatchingDictionary<string, int, int?>( null, null );
		/// <summary>
		/// _tutorialStage has no initializer, so it is null as well, even though unlike most other
		/// strings here it is not set to null explicitly.
		/// </summary>
		protected string _tutorialStage;
		protected string[] _tutorialStageQueue;
		/// <summary>
		/// Per-stage boolean flags follow the same pattern as the numeric maps: null for both
		/// converters and bool? as the third type argument.
		/// </summary>
		protected DispatchingDictionary<string, bool, bool?> _tutorialStagesDone = new DispatchingDictionary<string, bool, bool?>( null, null );
		protected double? _tzOffset = null;
		protected DispatchingDictionary<string, double, double?> _unitMutators = new DispatchingDictionary<string, double, double?>( null, null );
		protected DispatchingDictionary<string, ResearchItem, ResearchItem> _units = new DispatchingDictionary<string, ResearchItem, ResearchItem>( gekko.TypedConvert.StringToResearchItem );
		/// <summary>
		/// _userId starts as null like the other string fields and keeps that value after
		/// construction when the loaded state has no userId key.
		/// </summary>
		protected string _userId = null;
	}
}
