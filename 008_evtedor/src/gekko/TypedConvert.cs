/*
 * Converts a raw dynamic value into one typed entry of the player data's dictionaries. Each plain
 * converter passes the value straight to the record's constructor without a null check. The
 * dictionary converters wrap the value in a DispatchingDictionary whose second argument converts
 * the inner values, so nested maps are built by chaining these fields. Static readonly
 * initializers run in textual order, so a converter must be declared above every field that refers
 * to it.
 */
using System;
using lanvetor;
using lanvetor.rambo.gameData;

namespace gekko
{
	/// <summary>
	/// Value converters of the player data's dictionaries, named by key type and value type: each
	/// builds one value of a dictionary from the dynamic state, nested dictionaries included.
	/// </summary>
	public static class TypedConvert
	{
		public static readonly Func<object, AchievementState> StringToAchievementState = (v) => new AchievementState(v);
		/// <summary>
		/// This converter and the next two all call the same ResearchItem constructor and differ
		/// only in name.
		/// </summary>
		public static readonly Func<object, ResearchItem> StringToActionItem = (v) => new ResearchItem(v);
		public static readonly Func<object, ResearchItem> StringToMineItem = (v) => new ResearchItem(v);
		public static readonly Func<object, ResearchItem> StringToResearchItem = (v) => new ResearchItem(v);
		public static readonly Func<object, ActivityData> StringToActivityData = (v) => new ActivityData(v);
		public static readonly Func<object, lanvetor.rambo.battleReport.BattleReport> IntToBattleReport = (v) => new lanvetor.rambo.battleReport.BattleReport(v);
		public static readonly Func<object, ChainEvent> StringToChainEvent = (v) => new ChainEvent(v);
		public static readonly Func<object, ClanJoinCooldownData> StringToClanJoinCooldownData = (v) => new ClanJoinCooldownData(v);
		public static readonly Func<object, CompetitionData> StringToCompetitionData = (v) => new CompetitionData(v);
		public static readonly Func<object, EventData> StringToEvent = (v) => new EventData(v);
		public static readonly Func<object, HeroCellRewardAbilitiesRecord> StringToHeroCellRewardAbilitiesRecord = (v) => new HeroCellRewardAbilitiesRecord(v);
		public static readonly Func<object, Hero> IntToHero = (v) => new Hero(v);
		public static readonly Func<object, InboxMessage> StringToInboxMessage = (v) => new InboxMessage(v);
		public static readonly Func<object, MiniGameData> StringToMiniGameData = (v) => new MiniGameData(v);
		public static readonly Func<object, NpcChainEventReward> IntToNpcChainEventReward = (v) => new NpcChainEventReward(v);
		public static readonly Func<object, NpcChainScore> StringToNpcChainScore = (v) => new NpcChainScore(v);
		public static readonly Func<object, PendingPaymentData> IntToPendingPaymentData = (v) => new PendingPaymentData(v);
		public static readonly Func<object, SaleData> StringToSale = (v) => new SaleData(v);
		public static readonly Func<object, Squad> IntToSquad = (v) => new Squad(v);
		public static readonly Func<object, Statue> StringToStatue = (v) => new Statue(v);
		public static readonly Func<object, SubscriptionData> StringToSubscriptionData = (v) => new SubscriptionData(v);
		public static readonly Func<object, SubscriptionPaymentData> IntToSubscriptionPaymentData = (v) => new SubscriptionPaymentData(v);
		public static readonly Func<object, TroopTemplate> StringToTroopTemplate = (v) => new TroopTemplate(v);
		public static readonly Func<object, OfferData> StringToOfferData = (v) => new OfferData(v);
		/// <summary>
		/// Captures StringToOfferData from the line above; if this line moved above that one, it
		/// would capture null instead.
		/// </summary>
		public static readonly Func<object, DispatchingDictionary<string, OfferData, OfferData>> StringToStringOfferData = (v) => new DispatchingDictionary<string, OfferData, OfferData>(null, StringToOfferData, v);
		/// <summary>
		/// Returns a plain int through Runtime.toInt rather than building a record.
		/// </summary>
		public static readonly Func<object, int> IntToIntObject = (v) => haxe.lang.Runtime.toInt(v);
		/// <summary>
		/// Declared after IntToIntObject, which converts each inner value.
		/// </summary>
		public static readonly Func<object, DispatchingDictionary<int, int, int?>> StringToIntObject = (v) => new DispatchingDictionary<int, int, int?>(null, IntToIntObject, v);
		/// <summary>
		/// Passes null for both converter arguments, unlike StringToIntObject; IntToStringIntObject
		/// below is built the same way.
		/// </summary>
		public static readonly Func<object, DispatchingDictionary<string, int, int?>> StringToStringIntObject = (v) => new DispatchingDictionary<string, int, int?>(null, null, v);
		public static readonly Func<object, DispatchingDictionary<string, int, int?>> IntToStringIntObject = (v) => new DispatchingDictionary<string, int, int?>(null, null, v);
		/// <summary>
		/// Depends on IntToStringIntObject being declared just above, giving a two-level map whose
		/// inner maps hold string keys and int values.
		/// </summary>
		public static readonly Func<object, DispatchingDictionary<int, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>> StringToIntIntToStringIntObject = (v) => new DispatchingDictionary<int, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>(null, IntToStringIntObject, v);
		/// <summary>
		/// Builds ClanWarSquad entries with an inline lambda instead of a named field, so
		/// declaration order plays no part here.
		/// </summary>
		public static readonly Func<object, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>> IntToClanWarSquad = (v) => new DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>(null, (s) => new ClanWarSquad(s), v);
	}
}
