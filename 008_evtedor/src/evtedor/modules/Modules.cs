/*
 * Builds and holds one instance of each game module for a single Context, wiring each module to
 * the shared storage, definitions, transaction manager and the other modules it calls into. All
 * construction happens in init, not in the constructors. init reads storage, defs and transaction
 * from the Context and creates modules in dependency order. It then sets one back-reference that a
 * construction cycle rules out passing by constructor, and fills the ServiceProcessor's handler
 * map with named handlers, many of them holding modules built just before. Until init runs, every
 * field is null. The remaining methods let the Haxe dynamic runtime read, write and list these
 * fields by hash and call init by name.
 */
using System;
using haxe.lang;
using evtedor.core;

namespace evtedor.modules
{
	/// <summary>
	/// Serves as one registry of modules. Callers reach any module through this instance, and
	/// modules that need the same collaborator receive the same object built once in init rather
	/// than their own copies.
	/// </summary>
	public class Modules : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Created with no arguments in init and handed only to statuesModule.
		/// </summary>
		public CommandTimeProvider commandTimeProvider;

		/// <summary>
		/// Built from the storage and the Context. It is passed as StateMapStorage to perks,
		/// obstacles, offers, research, units, advices, ads, craft and freeRecruitingModule, and
		/// cast to MapStorage for mapLayouts, applyBattleResultModule and statuesModule, so all of
		/// them share one map state.
		/// </summary>
		public StateMapStorage mapStorage;

		/// <summary>
		/// Wraps the storage and is shared by matchmaking, informers, chests, offers, ads,
		/// blackMarket, clanWarFirstPeriod and npcChain, so all of them draw from the same object.
		/// </summary>
		public RandomModule random;

		public MapModule map;

		/// <summary>
		/// Passed both as PlayerModule and, through an explicit cast, as CurrentLevelProvider. The
		/// cast form goes to events, the npc chain queries, subscriptions and dailyGifts.
		/// </summary>
		public PlayerModule player;

		public BattleModule battle;

		public UnitsModule units;

		public ResourceExchangeModule resourceExchange;

		public GlobalMapModule globalMap;

		public global::evtedor.modules.heroes.HeroesModule heroes;

		public global::evtedor.modules.heroes.HeroBoostModule heroBoost;

		public global::evtedor.modules.heroes.HeroFuseModule heroFuse;

		public global::evtedor.modules.heroes.HeroExpertiseModule heroExpertise;

		public global::evtedor.modules.lotteries.LotteryModule eventLottery;

		public global::evtedor.modules.heroes.HeroAbilitiesModule heroAbilities;

		public global::evtedor.modules.heroes.HeroSkillsModule heroSkills;

		public global::evtedor.modules.heroes.RareHeroModule rareHero;

		public OffersModule offers;

		public global::evtedor.modules.payments.PaymentsModule payments;

		public SalesModule sales;

		public ObstaclesModule obstacles;

		/// <summary>
		/// Besides its constructor arguments, it gets its offers field set in init after offers is
		/// built.
		/// </summary>
		public global::evtedor.modules.chests.ChestsModule chests;

		/// <summary>
		/// Its queries member is read in init to build units, so research must be constructed
		/// first.
		/// </summary>
		public global::evtedor.modules.ResearchModule research;

		/// <summary>
		/// Obtained from RestrictionsModule.createDefault rather than a constructor, and handed to
		/// most gameplay modules, so they all consult the same restriction set.
		/// </summary>
		public RestrictionsModule restrictions;

		public BuffsModule buffs;

		public BattleReportsModule battleReports;

		public MissionsModule missions;

		public AchievementsModule achievements;

		public TimeZoneModule timeZone;

		public TutorialModule tutorial;

		public AdvicesModule advices;

		public PrizesModule prizes;

		public AdsModule ads;

		public TournamentModule tournament;

		public ClanModule clan;

		/// <summary>
		/// Its queries member feeds units, and the module itself feeds clanPerks.
		/// </summary>
		public global::evtedor.modules.PerksModule perks;

		public ClanPerksModule clanPerks;

		public ContractsModule contracts;

		public ChatModule chat;

		public BlackMarketModule blackMarket;

		public CraftModule craft;

		public DailyRewardsModule dailyRewardsChain;

		public global::evtedor.modules.battleoffers.BattleOffersModule battleOffers;

		public global::evtedor.modules.maplayouts.MapLayoutModule mapLayouts;

		public ClanWarFirstPeriodModule clanWarFirstPeriod;

		public ClientActionCampaignModule clientActionCampaigns;

		public global::evtedor.modules.npcChains.NpcChainModule npcChain;

		public BaseSkinModule baseSkins;

		public InboxModule inbox;

		public InvitesModule invites;

		public ConsumablesModule consumables;

		public global::evtedor.modules.clanDonate.ClanLogsModule clanLogs;

		/// <summary>
		/// Built from storage, defs, player, random and the Context. globalMap takes it in its
		/// constructor.
		/// </summary>
		public global::evtedor.matchmaking.Matchmaking matchmaking;

		/// <summary>
		/// One instance shared by obstacles, consumables, eventLottery, chests, research,
		/// tournament, craft and applyBattleResultModule.
		/// </summary>
		public CommandEvents commandEvents;

		public global::evtedor.modules.analytics.AnalyticsModule analyticsModule;

		public GiftModule gift;

		public global::evtedor.modules.battleresult.ApplyBattleResultModule applyBattleResultModule;

		public global::evtedor.modules.statues.StatuesModule statuesModule;

		public InformersModule informers;

		public global::evtedor.modules.clan.ClanHeadhuntingModule headhunting;

		public CompetitionsModule competitions;

		/// <summary>
		/// Shared by optionSelector and activities, which get the same scheduler instance.
		/// </summary>
		public ActivitiesScheduler activitiesScheduler;

		public OptionSelectorModule optionSelector;

		public ActivitiesModule activities;

		public EventsModule events;

		public MiniGamesModule miniGames;

		public TroopsTemplatesModule troopsTemplates;

		public PiggyBankModule piggyBank;

		public global::evtedor.modules.activated.ResourceInsuranceModule insurance;

		public global::evtedor.modules.activated.DailyGiftsModule dailyGifts;

		public global::evtedor.modules.activated.ActivatedFeaturesModule activatedFeatures;

		public SubscriptionsModule subscriptions;

		public global::evtedor.modules.activated.FreeRecruitingModule freeRecruitingModule;

		public global::evtedor.modules.activated.RentableHeroesGranter rentableHeroesGranter;

		public global::evtedor.modules.activated.RestorableResourcesExpensesModule restorableResources;

		public CustomColorsModule customColors;

		public global::evtedor.modules.activated.AdditionalRewardsModule additionalRewardsModule;

		public RewardPacksModule rewardPacks;

		/// <summary>
		/// Not created here. init copies the reference from context.transaction, and the same
		/// manager is passed to many modules and handlers, in several argument positions for some
		/// of them.
		/// </summary>
		public TransactionManager transaction;

		/// <summary>
		/// Skips the constructor body entirely, so every module field stays null until init is
		/// called.
		/// </summary>
		public Modules(global::haxe.lang.EmptyObject empty) 
		{
		}


		/// <summary>
		/// Delegates to the static body below, which does nothing. A new instance therefore has
		/// only null fields, and init must run before any module is read.
		/// </summary>
		public Modules() 
		{
			global::evtedor.modules.Modules.__hx_ctor_rambo_modules_Modules(this);
		}


		/// <summary>
		/// Has no statements. All setup lives in init, which needs a Context and a ServiceProcessor
		/// that no constructor takes.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_Modules(global::evtedor.modules.Modules __hx_this)
		{
		}


		/// <summary>
		/// Must run before any field is used. It dereferences context at once and casts
		/// serviceProcessor.handlers to StringMap, so a null argument fails with a
		/// NullReferenceException. Each call builds a fresh set of modules and re-registers the
		/// same handler keys. StringMap.set replaces existing entries, so a second call points the
		/// processor at the new modules, while anything holding the old ones keeps them.
		/// </summary>
		public virtual void init(global::evtedor.Context context, global::evtedor.services.ServiceProcessor serviceProcessor)
		{
			// These two locals are the storage and definitions handed to most constructors below.
			// Each module reads them from here or from the Context itself.
			global::evtedor.core.DataStorage storage = context.storage;
			global::evtedor.core.DefStorage defs = context.defs;
			// Assigned first because many later constructors read this.transaction. Moving it
			// below them would pass null.
			this.transaction = context.transaction;
			// commandTimeProvider, commandEvents and mapStorage come before everything that takes
			// them as arguments.
			this.commandTimeProvider = new global::evtedor.modules.CommandTimeProvider();
			this.commandEvents = new global::evtedor.CommandEvents();
			this.mapStorage = new global::evtedor.StateMapStorage(storage, context);
			// Built early because matchmaking at the next steps already needs it.
			this.random = new global::evtedor.modules.RandomModule(storage);
			// Needed later by npc chain queries, chests, offers, payments, tournament, daily
			// rewards and the activated features.
			this.timeZone = new global::evtedor.modules.TimeZoneModule(storage, defs);
			this.map = new global::evtedor.modules.MapModule(context);
			this.player = new global::evtedor.modules.PlayerModule(context);
			// perks must exist before units, which reads perks.queries, and before clanPerks.
			this.perks = new global::evtedor.modules.PerksModule(storage, defs, this.mapStorage);
			this.resourceExchange = new global::evtedor.modules.ResourceExchangeModule(defs);
			// Reads this.player and this.random, so both must already be assigned. globalMap on
			// the next line takes this instance.
			this.matchmaking = new global::evtedor.matchmaking.Matchmaking(storage, defs, this.player, this.random, context);
			this.globalMap = new global::evtedor.modules.GlobalMapModule(context, this.matchmaking);
			this.heroBoost = new global::evtedor.modules.heroes.HeroBoostModule(context);
			this.heroFuse = new global::evtedor.modules.heroes.HeroFuseModule(context);
			this.heroSkills = new global::evtedor.modules.heroes.HeroSkillsModule(context);
			this.rareHero = new global::evtedor.modules.heroes.RareHeroModule(context);
			this.heroExpertise = new global::evtedor.modules.heroes.HeroExpertiseModule(context);
			this.heroAbilities = new global::evtedor.modules.heroes.HeroAbilitiesModule(context);
			// restrictions precedes events, obstacles, informers and every other module that takes
			// it. Built later, those would receive null.
			this.restrictions = global::evtedor.modules.RestrictionsModule.createDefault(context);
			// The scheduler is built once and given to both optionSelector and activities, so both
			// work from one schedule object.
			this.activitiesScheduler = new global::evtedor.modules.ActivitiesScheduler(defs, storage);
			this.optionSelector = new global::evtedor.modules.OptionSelectorModule(this.activitiesScheduler);
			this.activities = new global::evtedor.modules.ActivitiesModule(defs, storage, this.activitiesScheduler);
			// Needs activities, restrictions and player already built. Player is passed in its
			// CurrentLevelProvider form.
			this.events = new global::evtedor.modules.EventsModule(defs, storage, this.activities, this.restrictions, ((global::evtedor.modules.player.CurrentLevelProvider) (this.player) ));
			// rewardPacks is built before battle because BattleModule takes it as an argument.
			this.rewardPacks = new global::evtedor.modules.RewardPacksModule(context);
			this.battle = new global::evtedor.modules.BattleModule(context, this.rewardPacks);
			// A local query object shared by heroes and npcChain. It takes events and timeZone, so
			// those must come first, and heroes in turn depends on them through it.
			global::evtedor.modules.npcChains.NpcChainQueries npcChainQueries = new global::evtedor.modules.npcChains.NpcChainQueries(storage, defs, ((global::evtedor.modules.player.CurrentLevelProvider) (this.player) ), this.timeZone, this.events);
			this.heroes = new global::evtedor.modules.heroes.HeroesModule(context, npcChainQueries);
			this.miniGames = new global::evtedor.modules.MiniGamesModule(context);
			// obstacles receives commandEvents, so it takes part in the shared event channel built
			// at the start.
			this.obstacles = new global::evtedor.modules.ObstaclesModule(storage, defs, this.restrictions, this.player, this.mapStorage, this.commandEvents);
			this.sales = new global::evtedor.modules.SalesModule(context, this.activities);
			// consumables is built before informers, eventLottery and chests, which all take it.
			this.consumables = new global::evtedor.modules.ConsumablesModule(storage, defs, this.player, this.commandEvents, this.transaction);
			this.informers = new global::evtedor.modules.InformersModule(storage, defs, this.player, this.random, this.globalMap, this.restrictions, this.consumables);
			this.eventLottery = new global::evtedor.modules.lotteries.LotteryModule(storage, defs, this.player, this.heroes, this.heroAbilities, this.consumables, this.restrictions, this.commandEvents, this.transaction);
			// chests is built before offers exists, so it cannot receive offers here. The link is
			// set on a later line.
			this.chests = new global::evtedor.modules.chests.ChestsModule(storage, defs, this.random, this.sales, this.player, this.heroes, this.heroAbilities, this.consumables, this.restrictions, this.commandEvents, this.transaction, this.timeZone, this.transaction, this.activities);
			// offers takes chests and optionSelector, both already built.
			this.offers = new global::evtedor.modules.OffersModule(storage, defs, this.random, this.timeZone, this.player, this.restrictions, this.mapStorage, this.transaction, this.heroes, this.chests, this.consumables, this.heroAbilities, this.activities, this.transaction, this.transaction, this.optionSelector);
			// activatedFeatures is built here so subscriptions can take it next. It is reused
			// later by dailyGifts, freeRecruitingModule, rentableHeroesGranter and
			// additionalRewardsModule.
			this.activatedFeatures = new global::evtedor.modules.activated.ActivatedFeaturesModule(storage, defs, this.restrictions);
			// subscriptions must precede payments, which takes it. The subscription_changes
			// handler also holds it.
			this.subscriptions = new global::evtedor.modules.SubscriptionsModule(storage, defs, this.activatedFeatures, this.restrictions, this.transaction, ((global::evtedor.modules.player.CurrentLevelProvider) (this.player) ), this.transaction);
			this.payments = new global::evtedor.modules.payments.PaymentsModule(storage, defs, this.transaction, this.offers, this.sales, this.player, this.timeZone, this.transaction, this.subscriptions);
			// Closes the chests and offers cycle. chests was built before offers, and offers took
			// chests, so the back-link is assigned by field once both exist. Moving this above the
			// offers line would store null.
			this.chests.offers = this.offers;
			// research is built before units because units reads research.queries.
			this.research = new global::evtedor.modules.ResearchModule(storage, defs, this.player, this.resourceExchange, this.commandEvents, this.restrictions, this.map, this.mapStorage, this.sales);
			// Reads perks.queries and research.queries at this moment, so the values units holds
			// are whatever those members hold now.
			this.units = new global::evtedor.modules.UnitsModule(storage, defs, this.mapStorage, this.player, this.perks.queries, this.research.queries, this.resourceExchange);
			this.buffs = new global::evtedor.modules.BuffsModule(storage, defs, this.player);
			this.battleReports = new global::evtedor.modules.BattleReportsModule(storage, defs, this.globalMap);
			// A single ConditionProcessor is shared by missions, contracts, achievements,
			// baseSkins and competitions.
			global::evtedor.modules.ConditionProcessor conditionProcessor = new global::evtedor.modules.ConditionProcessor(context);
			this.missions = new global::evtedor.modules.MissionsModule(context, conditionProcessor);
			this.contracts = new global::evtedor.modules.ContractsModule(context, conditionProcessor);
			this.achievements = new global::evtedor.modules.AchievementsModule(storage, defs, this.player, conditionProcessor);
			this.advices = new global::evtedor.modules.AdvicesModule(storage, defs, this.restrictions, this.globalMap, this.mapStorage, this.map);
			this.prizes = new global::evtedor.modules.PrizesModule(context);
			// ads depends on units, heroes and prizes, so all three are built above it.
			this.ads = new global::evtedor.modules.AdsModule(storage, defs, this.random, this.player, this.units, this.heroes, this.prizes, this.mapStorage);
			this.tournament = new global::evtedor.modules.TournamentModule(storage, defs, this.transaction, this.commandEvents, this.player, this.transaction, this.chests, this.timeZone);
			// clan must exist before npcChain and the getClan handler, which both take it.
			this.clan = new global::evtedor.modules.ClanModule(context);
			this.clanPerks = new global::evtedor.modules.ClanPerksModule(storage, defs, this.perks);
			this.chat = new global::evtedor.modules.ChatModule(this.transaction);
			this.tutorial = new global::evtedor.modules.TutorialModule(context);
			this.blackMarket = new global::evtedor.modules.BlackMarketModule(storage, defs, this.random, this.player, this.heroes, this.consumables, this.chests, this.restrictions);
			this.craft = new global::evtedor.modules.CraftModule(storage, defs, this.player, this.mapStorage, this.restrictions, this.commandEvents, this.resourceExchange, this.sales);
			// Reads battle.changeHandler now, so battle must be built before this line.
			this.battleOffers = new global::evtedor.modules.battleoffers.BattleOffersModule(storage, defs, this.battle.changeHandler, this.restrictions);
			// Runs right after construction, before any later step can use battleOffers.
			this.battleOffers.setupDefaultRestrictions();
			// mapStorage is passed through its MapStorage form here, as for
			// applyBattleResultModule and statuesModule.
			this.mapLayouts = new global::evtedor.modules.maplayouts.MapLayoutModule(((global::evtedor.MapStorage) (this.mapStorage) ), storage, defs, this.restrictions);
			this.clanWarFirstPeriod = new global::evtedor.modules.ClanWarFirstPeriodModule(defs, storage, this.random, this.battle);
			this.inbox = new global::evtedor.modules.InboxModule(storage, defs, this.chests, this.player, this.heroes, this.activities);
			this.invites = new global::evtedor.modules.InvitesModule(storage, defs);
			// gift is built just before clientActionCampaigns, which takes it together with inbox
			// and offers.
			this.gift = new global::evtedor.modules.GiftModule(storage, defs, this.player);
			this.clientActionCampaigns = new global::evtedor.modules.ClientActionCampaignModule(storage, defs, this.inbox, this.offers, this.gift);
			this.baseSkins = new global::evtedor.modules.BaseSkinModule(context, conditionProcessor);
			// Reuses the npcChainQueries local created for heroes. It depends on research, units,
			// clan and most shared modules, so it is placed after all of them.
			this.npcChain = new global::evtedor.modules.npcChains.NpcChainModule(this.transaction, storage, defs, npcChainQueries, this.research, this.units, this.player, this.chests, this.consumables, this.heroes, this.heroAbilities, this.timeZone, this.random, this.clan, this.transaction, this.transaction, this.transaction);
			this.dailyRewardsChain = new global::evtedor.modules.DailyRewardsModule(storage, defs, this.player, this.chests, this.heroes, this.consumables, this.timeZone);
			this.clanLogs = new global::evtedor.modules.clanDonate.ClanLogsModule(storage, this.transaction, this.player);
			this.analyticsModule = new global::evtedor.modules.analytics.AnalyticsModule();
			// applyBattleResultModule is built before the handler registration below, which gives
			// it to the battleResultOnMap handler.
			this.applyBattleResultModule = new global::evtedor.modules.battleresult.ApplyBattleResultModule(storage, defs, this.map, ((global::evtedor.MapStorage) (this.mapStorage) ), this.player, this.battleReports, this.buffs, this.timeZone, this.commandEvents);
			// The StatuesManager is created inline and not stored in a field, so statuesModule is
			// the only holder of it in this class.
			this.statuesModule = new global::evtedor.modules.statues.StatuesModule(this.commandTimeProvider, ((global::evtedor.MapStorage) (this.mapStorage) ), new global::evtedor.modules.statues.StatuesManager(storage, defs, this.heroes, this.transaction), defs, this.restrictions);
			this.headhunting = new global::evtedor.modules.clan.ClanHeadhuntingModule(defs, this.activities);
			this.competitions = new global::evtedor.modules.CompetitionsModule(context, conditionProcessor);
			this.troopsTemplates = new global::evtedor.modules.TroopsTemplatesModule(defs, storage, this.restrictions);
			this.piggyBank = new global::evtedor.modules.PiggyBankModule(context);
			this.dailyGifts = new global::evtedor.modules.activated.DailyGiftsModule(storage, defs, ((global::evtedor.modules.player.CurrentLevelProvider) (this.player) ), this.activatedFeatures, this.timeZone, this.player);
			// restorableResources comes before insurance and freeRecruitingModule, which both take
			// it.
			this.restorableResources = new global::evtedor.modules.activated.RestorableResourcesExpensesModule(storage, this.timeZone);
			this.insurance = new global::evtedor.modules.activated.ResourceInsuranceModule(context, this.restorableResources);
			this.freeRecruitingModule = new global::evtedor.modules.activated.FreeRecruitingModule(this.activatedFeatures, storage, defs, this.units, this.restorableResources, this.heroes, this.mapStorage);
			this.customColors = new global::evtedor.modules.CustomColorsModule(context);
			this.rentableHeroesGranter = new global::evtedor.modules.activated.RentableHeroesGranter(defs, this.activatedFeatures, this.heroes);
			this.additionalRewardsModule = new global::evtedor.modules.activated.AdditionalRewardsModule(this.activatedFeatures);
			// Handler registration follows module construction because most handlers receive
			// modules built above. A single NoopHandler instance is registered under the inviters,
			// inviteRegisterReward, inviteLevelReward, lockMap, unlockMap and clanLocked keys.
			// Every other key gets its own handler built from the Context, the storage or the
			// relevant module.
			global::evtedor.services.handlers.NoopHandler noopHandler = new global::evtedor.services.handlers.NoopHandler();
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("inviters", ((global::evtedor.services.handlers.ServiceHandler) (noopHandler) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("inviteRegisterReward", ((global::evtedor.services.handlers.ServiceHandler) (noopHandler) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("inviteLevelReward", ((global::evtedor.services.handlers.ServiceHandler) (noopHandler) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("battleResult", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.BattleResultServiceHandler(context)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("battleResultOnMap", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.BattleResultMapHandler(this.applyBattleResultModule, this.map)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("clearHero", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.ClearHeroServiceHandler(context)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("mineLost", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.MineLostServiceHandler(context)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("lockMap", ((global::evtedor.services.handlers.ServiceHandler) (noopHandler) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("unlockMap", ((global::evtedor.services.handlers.ServiceHandler) (noopHandler) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("inbox", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.InboxHandler(this.inbox)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("mineExpire", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.MineExpireServiceHandler(storage, this.globalMap, this.transaction, this.transaction)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("tournamentStart", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.TournamentStartServiceHandler(this.tournament)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("tournamentEnd", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.TournamentEndServiceHandler(this.tournament)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("getClan", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.GetClanServiceHandler(storage, this.clan)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("createClan", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.CreateClanServiceHandler(context)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("joinClanSuccess", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.JoinClanSuccessServiceHandler(storage, this.transaction, this.transaction)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("clanRequestReject", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.ClanRequestRejectServiceHandler(storage, this.transaction)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("leaveClan", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.LeaveClanServiceHandler(context)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("clanLocked", ((global::evtedor.services.handlers.ServiceHandler) (noopHandler) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("clanRoleChanged", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.ClanRoleChangedServiceHandler(storage)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("addClanPerk", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.AddClanPerkServiceHandler(this.clanPerks)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("removeHeroFromCarrier", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.RemoveHeroFromCarrierServiceHandler(storage)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("addBattleReport", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.AddBattleReportServiceHandler(this.battleReports)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("clanWarStarted", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.ClanWarStartedServiceHandler(this.clanWarFirstPeriod)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("offerWall", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.OfferwallServiceHandler(context)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("videoReward", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.VideoRewardServiceHandler(context)) ));
			( (global::haxe.ds.StringMap) (serviceProcessor.handlers) ).set("subscription_changes", ((global::evtedor.services.handlers.ServiceHandler) (new global::evtedor.services.handlers.SubscriptionChangesServiceHandler(storage, this.subscriptions)) ));
		}


		/// <summary>
		/// Writes a field chosen by the hash argument. Each case casts value to the field's type,
		/// stores it and returns it. A null value is stored as null, and a value of the wrong type
		/// throws InvalidCastException. Assigning a module here does not rewire modules that
		/// already hold the previous instance.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			// Only hash decides the case. The field string matters only in the base call.
			switch (hash)
			{
				case 1266835934:
				{
					this.transaction = ((global::evtedor.core.TransactionManager) (value) );
					return value;
				}

				case 1266198923:
				{
					this.rewardPacks = ((global::evtedor.modules.RewardPacksModule) (value) );
					return value;
				}

				case 1717851273:
				{
					this.additionalRewardsModule = ((global::evtedor.modules.activated.AdditionalRewardsModule) (value) );
					return value;
				}

				case 1176771649:
				{
					this.customColors = ((global::evtedor.modules.CustomColorsModule) (value) );
					return value;
				}

				case 282421076:
				{
					this.restorableResources = ((global::evtedor.modules.activated.RestorableResourcesExpensesModule) (value) );
					return value;
				}

				case 155273774:
				{
					this.rentableHeroesGranter = ((global::evtedor.modules.activated.RentableHeroesGranter) (value) );
					return value;
				}

				case 934214780:
				{
					this.freeRecruitingModule = ((global::evtedor.modules.activated.FreeRecruitingModule) (value) );
					return value;
				}

				case 182336182:
				{
					this.subscriptions = ((global::evtedor.modules.SubscriptionsModule) (value) );
					return value;
				}

				case 643859310:
				{
					this.activatedFeatures = ((global::evtedor.modules.activated.ActivatedFeaturesModule) (value) );
					return value;
				}

				case 329617386:
				{
					this.dailyGifts = ((global::evtedor.modules.activated.DailyGiftsModule) (value) );
					return value;
				}

				case 1924549914:
				{
					this.insurance = ((global::evtedor.modules.activated.ResourceInsuranceModule) (value) );
					return value;
				}

				case 10088924:
				{
					this.piggyBank = ((global::evtedor.modules.PiggyBankModule) (value) );
					return value;
				}

				case 1793287960:
				{
					this.troopsTemplates = ((global::evtedor.modules.TroopsTemplatesModule) (value) );
					return value;
				}

				case 1108368938:
				{
					this.miniGames = ((global::evtedor.modules.MiniGamesModule) (value) );
					return value;
				}

				case 376065817:
				{
					this.events = ((global::evtedor.modules.EventsModule) (value) );
					return value;
				}

				case 1491645421:
				{
					this.activities = ((global::evtedor.modules.ActivitiesModule) (value) );
					return value;
				}

				case 578404276:
				{
					this.optionSelector = ((global::evtedor.modules.OptionSelectorModule) (value) );
					return value;
				}

				case 203360398:
				{
					this.activitiesScheduler = ((global::evtedor.modules.ActivitiesScheduler) (value) );
					return value;
				}

				case 1796990164:
				{
					this.competitions = ((global::evtedor.modules.CompetitionsModule) (value) );
					return value;
				}

				case 1282690319:
				{
					this.headhunting = ((global::evtedor.modules.clan.ClanHeadhuntingModule) (value) );
					return value;
				}

				case 2011358045:
				{
					this.informers = ((global::evtedor.modules.InformersModule) (value) );
					return value;
				}

				case 855836379:
				{
					this.statuesModule = ((global::evtedor.modules.statues.StatuesModule) (value) );
					return value;
				}

				case 728840143:
				{
					this.applyBattleResultModule = ((global::evtedor.modules.battleresult.ApplyBattleResultModule) (value) );
					return value;
				}

				case 1147469808:
				{
					this.gift = ((global::evtedor.modules.GiftModule) (value) );
					return value;
				}

				case 376725394:
				{
					this.analyticsModule = ((global::evtedor.modules.analytics.AnalyticsModule) (value) );
					return value;
				}

				case 1147190980:
				{
					this.commandEvents = ((global::evtedor.CommandEvents) (value) );
					return value;
				}

				case 156730800:
				{
					this.matchmaking = ((global::evtedor.matchmaking.Matchmaking) (value) );
					return value;
				}

				case 2060637797:
				{
					this.clanLogs = ((global::evtedor.modules.clanDonate.ClanLogsModule) (value) );
					return value;
				}

				case 1021241968:
				{
					this.consumables = ((global::evtedor.modules.ConsumablesModule) (value) );
					return value;
				}

				case 1041440582:
				{
					this.inbox = ((global::evtedor.modules.InboxModule) (value) );
					return value;
				}

				case 235094405:
				{
					this.baseSkins = ((global::evtedor.modules.BaseSkinModule) (value) );
					return value;
				}

				case 860273504:
				{
					this.npcChain = ((global::evtedor.modules.npcChains.NpcChainModule) (value) );
					return value;
				}

				case 1874005698:
				{
					this.clientActionCampaigns = ((global::evtedor.modules.ClientActionCampaignModule) (value) );
					return value;
				}

				case 988155775:
				{
					this.clanWarFirstPeriod = ((global::evtedor.modules.ClanWarFirstPeriodModule) (value) );
					return value;
				}

				case 1769017165:
				{
					this.mapLayouts = ((global::evtedor.modules.maplayouts.MapLayoutModule) (value) );
					return value;
				}

				case 1421473455:
				{
					this.battleOffers = ((global::evtedor.modules.battleoffers.BattleOffersModule) (value) );
					return value;
				}

				case 381241782:
				{
					this.dailyRewardsChain = ((global::evtedor.modules.DailyRewardsModule) (value) );
					return value;
				}

				case 1280292000:
				{
					this.craft = ((global::evtedor.modules.CraftModule) (value) );
					return value;
				}

				case 1359485147:
				{
					this.blackMarket = ((global::evtedor.modules.BlackMarketModule) (value) );
					return value;
				}

				case 1103060696:
				{
					this.chat = ((global::evtedor.modules.ChatModule) (value) );
					return value;
				}

				case 66146593:
				{
					this.contracts = ((global::evtedor.modules.ContractsModule) (value) );
					return value;
				}

				case 1152336911:
				{
					this.clanPerks = ((global::evtedor.modules.ClanPerksModule) (value) );
					return value;
				}

				case 1073374149:
				{
					this.perks = ((global::evtedor.modules.PerksModule) (value) );
					return value;
				}

				case 1103259606:
				{
					this.clan = ((global::evtedor.modules.ClanModule) (value) );
					return value;
				}

				case 1585520105:
				{
					this.tournament = ((global::evtedor.modules.TournamentModule) (value) );
					return value;
				}

				case 4846128:
				{
					this.ads = ((global::evtedor.modules.AdsModule) (value) );
					return value;
				}

				case 829087137:
				{
					this.prizes = ((global::evtedor.modules.PrizesModule) (value) );
					return value;
				}

				case 1951229563:
				{
					this.advices = ((global::evtedor.modules.AdvicesModule) (value) );
					return value;
				}

				case 45453214:
				{
					this.tutorial = ((global::evtedor.modules.TutorialModule) (value) );
					return value;
				}

				case 1901733081:
				{
					this.timeZone = ((global::evtedor.modules.TimeZoneModule) (value) );
					return value;
				}

				case 107716900:
				{
					this.achievements = ((global::evtedor.modules.AchievementsModule) (value) );
					return value;
				}

				case 1621328551:
				{
					this.missions = ((global::evtedor.modules.MissionsModule) (value) );
					return value;
				}

				case 755030759:
				{
					this.battleReports = ((global::evtedor.modules.BattleReportsModule) (value) );
					return value;
				}

				case 988319552:
				{
					this.buffs = ((global::evtedor.modules.BuffsModule) (value) );
					return value;
				}

				case 1109859047:
				{
					this.restrictions = ((global::evtedor.modules.RestrictionsModule) (value) );
					return value;
				}

				case 1130777435:
				{
					this.research = ((global::evtedor.modules.ResearchModule) (value) );
					return value;
				}

				case 974865042:
				{
					this.chests = ((global::evtedor.modules.chests.ChestsModule) (value) );
					return value;
				}

				case 120003396:
				{
					this.obstacles = ((global::evtedor.modules.ObstaclesModule) (value) );
					return value;
				}

				case 2005185548:
				{
					this.sales = ((global::evtedor.modules.SalesModule) (value) );
					return value;
				}

				case 782645933:
				{
					this.payments = ((global::evtedor.modules.payments.PaymentsModule) (value) );
					return value;
				}

				case 1614086999:
				{
					this.offers = ((global::evtedor.modules.OffersModule) (value) );
					return value;
				}

				case 639954492:
				{
					this.rareHero = ((global::evtedor.modules.heroes.RareHeroModule) (value) );
					return value;
				}

				case 1761422684:
				{
					this.heroSkills = ((global::evtedor.modules.heroes.HeroSkillsModule) (value) );
					return value;
				}

				case 2106764590:
				{
					this.heroAbilities = ((global::evtedor.modules.heroes.HeroAbilitiesModule) (value) );
					return value;
				}

				case 343224207:
				{
					this.eventLottery = ((global::evtedor.modules.lotteries.LotteryModule) (value) );
					return value;
				}

				case 954211639:
				{
					this.heroExpertise = ((global::evtedor.modules.heroes.HeroExpertiseModule) (value) );
					return value;
				}

				case 1363007675:
				{
					this.heroFuse = ((global::evtedor.modules.heroes.HeroFuseModule) (value) );
					return value;
				}

				case 1934308553:
				{
					this.heroBoost = ((global::evtedor.modules.heroes.HeroBoostModule) (value) );
					return value;
				}

				case 138740456:
				{
					this.heroes = ((global::evtedor.modules.heroes.HeroesModule) (value) );
					return value;
				}

				case 1487753465:
				{
					this.globalMap = ((global::evtedor.modules.GlobalMapModule) (value) );
					return value;
				}

				case 1387911441:
				{
					this.resourceExchange = ((global::evtedor.modules.ResourceExchangeModule) (value) );
					return value;
				}

				case 652700015:
				{
					this.units = ((global::evtedor.modules.UnitsModule) (value) );
					return value;
				}

				case 1440531768:
				{
					this.battle = ((global::evtedor.modules.BattleModule) (value) );
					return value;
				}

				case 934865761:
				{
					this.player = ((global::evtedor.modules.PlayerModule) (value) );
					return value;
				}

				case 5442204:
				{
					this.map = ((global::evtedor.modules.MapModule) (value) );
					return value;
				}

				case 932127235:
				{
					this.random = ((global::evtedor.modules.RandomModule) (value) );
					return value;
				}

				case 1698285567:
				{
					this.mapStorage = ((global::evtedor.StateMapStorage) (value) );
					return value;
				}

				case 1537265737:
				{
					this.commandTimeProvider = ((global::evtedor.modules.CommandTimeProvider) (value) );
					return value;
				}

				// Hashes that match no field here are handed to the HxObject base.
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}

			}

		}


		/// <summary>
		/// Reads a field chosen by hash and returns it as object, so uninitialized modules come
		/// back as null. The throwErrors, isCheck and handleProperties flags matter only to the
		/// base call.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				// For the init method it returns a Closure pairing this instance with the name and
				// hash, not the result of a call.
				case 1169898256:
				{
					return new global::haxe.lang.Closure(this, "init", 1169898256);
				}

				case 1266835934:
				{
					return this.transaction;
				}

				case 1266198923:
				{
					return this.rewardPacks;
				}

				case 1717851273:
				{
					return this.additionalRewardsModule;
				}

				case 1176771649:
				{
					return this.customColors;
				}

				case 282421076:
				{
					return this.restorableResources;
				}

				case 155273774:
				{
					return this.rentableHeroesGranter;
				}

				case 934214780:
				{
					return this.freeRecruitingModule;
				}

				case 182336182:
				{
					return this.subscriptions;
				}

				case 643859310:
				{
					return this.activatedFeatures;
				}

				case 329617386:
				{
					return this.dailyGifts;
				}

				case 1924549914:
				{
					return this.insurance;
				}

				case 10088924:
				{
					return this.piggyBank;
				}

				case 1793287960:
				{
					return this.troopsTemplates;
				}

				case 1108368938:
				{
					return this.miniGames;
				}

				case 376065817:
				{
					return this.events;
				}

				case 1491645421:
				{
					return this.activities;
				}

				case 578404276:
				{
					return this.optionSelector;
				}

				case 203360398:
				{
					return this.activitiesScheduler;
				}

				case 1796990164:
				{
					return this.competitions;
				}

				case 1282690319:
				{
					return this.headhunting;
				}

				case 2011358045:
				{
					return this.informers;
				}

				case 855836379:
				{
					return this.statuesModule;
				}

				case 728840143:
				{
					return this.applyBattleResultModule;
				}

				case 1147469808:
				{
					return this.gift;
				}

				case 376725394:
				{
					return this.analyticsModule;
				}

				case 1147190980:
				{
					return this.commandEvents;
				}

				case 156730800:
				{
					return this.matchmaking;
				}

				case 2060637797:
				{
					return this.clanLogs;
				}

				case 1021241968:
				{
					return this.consumables;
				}

				case 1041440582:
				{
					return this.inbox;
				}

				case 235094405:
				{
					return this.baseSkins;
				}

				case 860273504:
				{
					return this.npcChain;
				}

				case 1874005698:
				{
					return this.clientActionCampaigns;
				}

				case 988155775:
				{
					return this.clanWarFirstPeriod;
				}

				case 1769017165:
				{
					return this.mapLayouts;
				}

				case 1421473455:
				{
					return this.battleOffers;
				}

				case 381241782:
				{
					return this.dailyRewardsChain;
				}

				case 1280292000:
				{
					return this.craft;
				}

				case 1359485147:
				{
					return this.blackMarket;
				}

				case 1103060696:
				{
					return this.chat;
				}

				case 66146593:
				{
					return this.contracts;
				}

				case 1152336911:
				{
					return this.clanPerks;
				}

				case 1073374149:
				{
					return this.perks;
				}

				case 1103259606:
				{
					return this.clan;
				}

				case 1585520105:
				{
					return this.tournament;
				}

				case 4846128:
				{
					return this.ads;
				}

				case 829087137:
				{
					return this.prizes;
				}

				case 1951229563:
				{
					return this.advices;
				}

				case 45453214:
				{
					return this.tutorial;
				}

				case 1901733081:
				{
					return this.timeZone;
				}

				case 107716900:
				{
					return this.achievements;
				}

				case 1621328551:
				{
					return this.missions;
				}

				case 755030759:
				{
					return this.battleReports;
				}

				case 988319552:
				{
					return this.buffs;
				}

				case 1109859047:
				{
					return this.restrictions;
				}

				case 1130777435:
				{
					return this.research;
				}

				case 974865042:
				{
					return this.chests;
				}

				case 120003396:
				{
					return this.obstacles;
				}

				case 2005185548:
				{
					return this.sales;
				}

				case 782645933:
				{
					return this.payments;
				}

				case 1614086999:
				{
					return this.offers;
				}

				case 639954492:
				{
					return this.rareHero;
				}

				case 1761422684:
				{
					return this.heroSkills;
				}

				case 2106764590:
				{
					return this.heroAbilities;
				}

				case 343224207:
				{
					return this.eventLottery;
				}

				case 954211639:
				{
					return this.heroExpertise;
				}

				case 1363007675:
				{
					return this.heroFuse;
				}

				case 1934308553:
				{
					return this.heroBoost;
				}

				case 138740456:
				{
					return this.heroes;
				}

				case 1487753465:
				{
					return this.globalMap;
				}

				case 1387911441:
				{
					return this.resourceExchange;
				}

				case 652700015:
				{
					return this.units;
				}

				case 1440531768:
				{
					return this.battle;
				}

				case 934865761:
				{
					return this.player;
				}

				case 5442204:
				{
					return this.map;
				}

				case 932127235:
				{
					return this.random;
				}

				case 1698285567:
				{
					return this.mapStorage;
				}

				case 1537265737:
				{
					return this.commandTimeProvider;
				}

				// Unknown hashes, including any name this class does not declare, go to the base
				// implementation.
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}

			}

		}


		/// <summary>
		/// Calls a method chosen by hash. Only init is handled here, and everything else goes to
		/// the base.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			int i = hash;
			switch (i)
			{
				case 1169898256:
				{
					// Expects at least two arguments. A shorter dynargs throws
					// IndexOutOfRangeException, and arguments of the wrong types throw
					// InvalidCastException.
					this.init(((global::evtedor.Context) (dynargs[0]) ), ((global::evtedor.services.ServiceProcessor) (dynargs[1]) ));
					break;
				}

				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}

			}

			// init returns nothing, so a dynamic call to it yields null.
			return null;
		}


		/// <summary>
		/// Appends field names to baseArr in a fixed order, then lets the base append its own. The
		/// first four names pushed have no field declared in this class, so reading them through
		/// __hx_getField falls to the base.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("statReporter");
			baseArr.push("clientEvents");
			baseArr.push("services");
			baseArr.push("serverCommands");
			baseArr.push("transaction");
			baseArr.push("rewardPacks");
			baseArr.push("additionalRewardsModule");
			baseArr.push("customColors");
			baseArr.push("restorableResources");
			baseArr.push("rentableHeroesGranter");
			baseArr.push("freeRecruitingModule");
			baseArr.push("subscriptions");
			baseArr.push("activatedFeatures");
			baseArr.push("dailyGifts");
			baseArr.push("insurance");
			baseArr.push("piggyBank");
			baseArr.push("troopsTemplates");
			baseArr.push("miniGames");
			baseArr.push("events");
			baseArr.push("activities");
			baseArr.push("optionSelector");
			baseArr.push("activitiesScheduler");
			baseArr.push("competitions");
			baseArr.push("headhunting");
			baseArr.push("informers");
			baseArr.push("statuesModule");
			baseArr.push("applyBattleResultModule");
			baseArr.push("gift");
			baseArr.push("analyticsModule");
			baseArr.push("commandEvents");
			baseArr.push("matchmaking");
			baseArr.push("clanLogs");
			baseArr.push("consumables");
			baseArr.push("inbox");
			baseArr.push("baseSkins");
			baseArr.push("npcChain");
			baseArr.push("clientActionCampaigns");
			baseArr.push("clanWarFirstPeriod");
			baseArr.push("mapLayouts");
			baseArr.push("battleOffers");
			baseArr.push("dailyRewardsChain");
			baseArr.push("craft");
			baseArr.push("blackMarket");
			baseArr.push("chat");
			baseArr.push("contracts");
			baseArr.push("clanPerks");
			baseArr.push("perks");
			baseArr.push("clan");
			baseArr.push("tournament");
			baseArr.push("ads");
			baseArr.push("prizes");
			baseArr.push("advices");
			baseArr.push("tutorial");
			baseArr.push("timeZone");
			baseArr.push("achievements");
			baseArr.push("missions");
			baseArr.push("battleReports");
			baseArr.push("buffs");
			baseArr.push("restrictions");
			baseArr.push("research");
			baseArr.push("chests");
			baseArr.push("obstacles");
			baseArr.push("sales");
			baseArr.push("payments");
			baseArr.push("offers");
			baseArr.push("rareHero");
			baseArr.push("heroSkills");
			baseArr.push("heroAbilities");
			baseArr.push("eventLottery");
			baseArr.push("heroExpertise");
			baseArr.push("heroFuse");
			baseArr.push("heroBoost");
			baseArr.push("heroes");
			baseArr.push("globalMap");
			baseArr.push("resourceExchange");
			baseArr.push("units");
			baseArr.push("battle");
			baseArr.push("player");
			baseArr.push("map");
			baseArr.push("random");
			baseArr.push("mapStorage");
			baseArr.push("commandTimeProvider");
			// Called last, so names from this class come before the base's names in baseArr.
			base.__hx_getFields(baseArr);
		}

	}
}
