/*
 * Gives C# callers typed access to the rules' query object by running every call through one path.
 * Each public method captures its arguments in a lambda around a single call on the shared queries
 * field and hands that lambda to run, which passes it to QueryLock.run together with queries. The
 * raw answer is then shaped on the way out. Answers already typed as bool, int, double or string
 * come back as run's own result. Object answers are null-checked and wrapped, collections are
 * rebuilt element by element through DataConvert, and nullable numbers are tested before
 * conversion. Caller collections travel the other way through HaxeArgs.convert. The five
 * sub-facades are built once, in the constructor, over the same queries object.
 */
using System;
using haxe.lang;
using lanvetor.QueryTypes;
using lanvetor.SharedLogic;

namespace lanvetor
{
	/// <summary>
	/// The client's typed queries over the rules (client.Queries). Each runs with the storage locked
	/// for writes, so that a question cannot change the state, and turns the dynamic answer into the
	/// client's type: a wrapper over the raw object, an array, a dictionary or a nullable number;
	/// a null answer stays null. Dictionaries and arrays the client passes go to the rules as Haxe
	/// objects and arrays. The queries of the npc chains, perks, heroes, player and map layouts are
	/// on the sub-facades.
	/// </summary>
	public class QueryAPI
	{
		/// <summary>
		/// Every method here reads from this one object, and it is the value given to QueryLock.run
		/// on each call. The constructor passes this same reference to every sub-facade.
		/// </summary>
		protected global::evtedor.client.Queries queries;
		
		/// <summary>
		/// Built over queries.npcChain. Like the four fields below it, this is a public field that
		/// callers can overwrite, and this class assigns it only in the constructor.
		/// </summary>
		public QueryAPI_npcChain NpcChain;
		
		public QueryAPI_perks Perks;
		
		public QueryAPI_heroes Heroes;
		
		public QueryAPI_player Player;
		
		public QueryAPI_mapLayout MapLayout;
		
		/// <summary>
		/// Each sub-facade receives both the whole queries object and one of its members. Those
		/// members are read once, here, so a sub-facade keeps whatever member was present at
		/// construction even if queries later points that field elsewhere. A null queries throws at
		/// the first member read, before any facade exists.
		/// </summary>
		public QueryAPI(global::evtedor.client.Queries queries)
		{
			this.queries = queries;
			this.NpcChain = new QueryAPI_npcChain(queries, queries.npcChain);
			this.Perks = new QueryAPI_perks(queries, queries.perks);
			this.Heroes = new QueryAPI_heroes(queries, queries.heroes);
			this.Player = new QueryAPI_player(queries, queries.player);
			this.MapLayout = new QueryAPI_mapLayout(queries, queries.mapLayout);
		}
		
		
		/// <summary>
		/// Every query in this class passes through here. The lambda defers the actual call so
		/// QueryLock.run can wrap it. T is inferred from the query's own return type, so bool, int,
		/// double and string answers need no further conversion. New queries belong here too rather
		/// than calling queries directly.
		/// </summary>
		protected T run<T>(Func<T> query)
		{
			return QueryLock.run(this.queries, query);
		}
		
		
		public virtual double AdWaitTimeLeft(string adContentId, double time)
		{
			// The time comes from the caller; nothing in this class reads a clock, so the answer
			// is for whatever moment is passed.
			return this.run(() => this.queries.adWaitTimeLeft(adContentId, time));
		}
		
		
		public virtual bool AdviceConditionRequiresPrimaryMap(int adviceId)
		{
			return this.run(() => this.queries.adviceConditionRequiresPrimaryMap(adviceId));
		}
		
		
		public virtual bool AllNpcChainSquadsAreHealthy(string chainDefId)
		{
			// chainDefId reaches the query unchanged, null included; no lookup or validation
			// happens on this side.
			return this.run(() => this.queries.allNpcChainSquadsAreHealthy(chainDefId));
		}
		
		
		public virtual global::lanvetor.rambo.gameData.BattleRewardAtStake CalculateBattleReportRewardWithBonus(int battleReportId)
		{
			// The answer is held as object so it can be tested for null before a
			// BattleRewardAtStake is built around it. A null answer returns null, not an empty
			// wrapper.
			object result = this.run(() => this.queries.calculateBattleReportRewardWithBonus(battleReportId));
			return (result != null) ? new global::lanvetor.rambo.gameData.BattleRewardAtStake(result) : null;
		}
		
		
		public virtual global::lanvetor.rambo.gameData.BattleRewardAtStake CalculateCellRewardWithBonus(string cellId, double time)
		{
			// Follows the same null-or-wrap steps as the battle-report variant above, but the
			// query is keyed by cell and evaluated at the supplied time.
			object result = this.run(() => this.queries.calculateCellRewardWithBonus(cellId, time));
			return (result != null) ? new global::lanvetor.rambo.gameData.BattleRewardAtStake(result) : null;
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, int> CalculateClanWarTroopRecruit(int attackId, global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>> buffer)
		{
			// The caller's nested buffer is converted before the call. On the way back, keys are
			// kept as they are and each value goes through Runtime.toInt. For example, a raw
			// answer holding "x" → 120 becomes a Dictionary entry "x" → 120.
			return DataConvert.dictionary(this.run(() => this.queries.calculateClanWarTroopRecruit(attackId, HaxeArgs.convert(buffer))), (k) => k, (v) => Runtime.toInt(v));
		}
		
		
		public virtual global::lanvetor.rambo.client.queries.ReturnType_calculateClanWarUnitRecruit CalculateClanWarUnitRecruit(int attackId, int squadId, string unitId)
		{
			// attackId, squadId and unitId go straight through. A non-null answer is wrapped in
			// the query-specific return type, and its fields are read through that wrapper.
			object result = this.run(() => this.queries.calculateClanWarUnitRecruit(attackId, squadId, unitId));
			return (result != null) ? new global::lanvetor.rambo.client.queries.ReturnType_calculateClanWarUnitRecruit(result) : null;
		}
		
		
		public virtual global::lanvetor.rambo.client.queries.ReturnType_calculateHeroBoost CalculateHeroBoost(int heroId, global::System.Collections.Generic.Dictionary<string, int> consumables, int[] heroes)
		{
			// consumables is converted as a dictionary and heroes as an array. The cast gives
			// HaxeArgs.convert's result the static Array type the query takes. An int[] of {3, 5}
			// reaches the rules as a two-element Haxe array in the same order.
			object result = this.run(() => this.queries.calculateHeroBoost(heroId, HaxeArgs.convert(consumables), ((global::haxe.root.Array) HaxeArgs.convert(heroes))));
			return (result != null) ? new global::lanvetor.rambo.client.queries.ReturnType_calculateHeroBoost(result) : null;
		}
		
		
		public virtual int CalculateHeroSacrificeExp(int donorHeroId, int acceptorHeroId)
		{
			return this.run(() => this.queries.calculateHeroSacrificeExp(donorHeroId, acceptorHeroId));
		}
		
		
		public virtual global::lanvetor.rambo.client.queries.ReturnType_calculateHeroStats CalculateHeroStats(string defId, int level, int fusionCounter, int expertiseLevel)
		{
			// level, fusionCounter and expertiseLevel are all int, so the compiler cannot catch
			// two of them swapped. Keep their order matched to the query's.
			object result = this.run(() => this.queries.calculateHeroStats(defId, level, fusionCounter, expertiseLevel));
			return (result != null) ? new global::lanvetor.rambo.client.queries.ReturnType_calculateHeroStats(result) : null;
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, int> CalculatePlayerSquadsUnitRecruitCost(int groundId, string unitDefId, bool instant)
		{
			// groundId, unitDefId and instant pass through unchanged. The cost dictionary comes
			// back with its keys kept and each value converted by Runtime.toInt, so a raw 15
			// becomes the int 15 under the same key.
			return DataConvert.dictionary(this.run(() => this.queries.calculatePlayerSquadsUnitRecruitCost(groundId, unitDefId, instant)), (k) => k, (v) => Runtime.toInt(v));
		}
		
		
		public virtual double CalculateSkillPower(string skillId, int fusionCounter, int effectIndex)
		{
			// This method and the next take the same three arguments and differ only in the query
			// they call. Both return the query's double directly.
			return this.run(() => this.queries.calculateSkillPower(skillId, fusionCounter, effectIndex));
		}
		
		
		public virtual double CalculateSkillDuration(string skillId, int fusionCounter, int effectIndex)
		{
			return this.run(() => this.queries.calculateSkillDuration(skillId, fusionCounter, effectIndex));
		}
		
		
		public virtual double CalculateSlotSkillPower(string skillId, int level, int effectIndex)
		{
			// The slot variants take a level where the two methods above take a fusion counter.
			// The int sits in the same position, so a caller must pass the right kind of value.
			return this.run(() => this.queries.calculateSlotSkillPower(skillId, level, effectIndex));
		}
		
		
		public virtual double CalculateSlotSkillDuration(string skillId, int level, int effectIndex)
		{
			return this.run(() => this.queries.calculateSlotSkillDuration(skillId, level, effectIndex));
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, int> CalculateSquadsTroopRecruitCost(global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>> buffer, bool instant)
		{
			// The nested buffer is converted as a whole before the call, and instant follows it.
			// That reverses the order used by CalculatePlayerSquadsUnitRecruitCost, where instant
			// comes last after the ids.
			return DataConvert.dictionary(this.run(() => this.queries.calculateSquadsTroopRecruitCost(HaxeArgs.convert(buffer), instant)), (k) => k, (v) => Runtime.toInt(v));
		}
		
		
		public virtual int CalculateUnitRecruitCount(int groundId, string unitDefId)
		{
			return this.run(() => this.queries.calculateUnitRecruitCount(groundId, unitDefId));
		}
		
		
		public virtual bool CanCollectCompetitionStatue(string competitionId, double time)
		{
			// competitionId comes first and time second; the time is the caller's value, not read
			// from a clock here.
			return this.run(() => this.queries.canCollectCompetitionStatue(competitionId, time));
		}
		
		
		public virtual bool CanDuelClubCompete(string gameId, double time)
		{
			return this.run(() => this.queries.canDuelClubCompete(gameId, time));
		}
		
		
		public virtual bool CanOpenPiggyBank(double time)
		{
			return this.run(() => this.queries.canOpenPiggyBank(time));
		}
		
		
		public virtual bool CanReceiveBattleRewardBonus(string adConentId)
		{
			// The parameter keeps the spelling adConentId. Renaming it would break callers that
			// pass it as a named argument.
			return this.run(() => this.queries.canReceiveBattleRewardBonus(adConentId));
		}
		
		
		public virtual bool CanStartCellBattle(double time, string cellId, bool spendReal)
		{
			// Arguments go in the order time, cellId, spendReal. Time comes first here, unlike
			// most methods in this class, so keep this order matched to the query's.
			return this.run(() => this.queries.canStartCellBattle(time, cellId, spendReal));
		}
		
		
		public virtual bool CanStartHeroCraftTutorial()
		{
			return this.run(() => this.queries.canStartHeroCraftTutorial());
		}
		
		
		public virtual bool CanStrengthenSquad(int squadId, string unitDefId)
		{
			return this.run(() => this.queries.canStrengthenSquad(squadId, unitDefId));
		}
		
		
		public virtual bool CheckAdviceCondition(int adviceId, string data)
		{
			// data is passed as a plain string with no parsing on this side; how it is read is
			// left to the query.
			return this.run(() => this.queries.checkAdviceCondition(adviceId, data));
		}
		
		
		public virtual bool CheckBaseSkinAvailable(string baseSkinId)
		{
			return this.run(() => this.queries.checkBaseSkinAvailable(baseSkinId));
		}
		
		
		public virtual bool CheckFreeRecruitmentSpeedupActive(double time)
		{
			// This active check receives a time, while the availability check below receives none.
			// The same split is repeated for insurance and custom colors further down.
			return this.run(() => this.queries.checkFreeRecruitmentSpeedupActive(time));
		}
		
		
		public virtual bool CheckFreeRecruitmentSpeedupAvailable()
		{
			return this.run(() => this.queries.checkFreeRecruitmentSpeedupAvailable());
		}
		
		
		public virtual bool CheckHeroSkillUpgradeRestriction(int heroId, int slotIndex)
		{
			return this.run(() => this.queries.checkHeroSkillUpgradeRestriction(heroId, slotIndex));
		}
		
		
		public virtual bool CheckInsuranceActive(double time)
		{
			return this.run(() => this.queries.checkInsuranceActive(time));
		}
		
		
		public virtual bool CheckInsuranceAvailable()
		{
			return this.run(() => this.queries.checkInsuranceAvailable());
		}
		
		
		public virtual bool CheckPiggyBankAvailable(double time)
		{
			return this.run(() => this.queries.checkPiggyBankAvailable(time));
		}
		
		
		public virtual bool CheckStoryMission(string cellId)
		{
			return this.run(() => this.queries.checkStoryMission(cellId));
		}
		
		
		public virtual global::lanvetor.rambo.gameData.AdviceData ChooseAdvice()
		{
			// Takes no arguments. A null answer returns null; anything else is wrapped as
			// AdviceData.
			object result = this.run(() => this.queries.chooseAdvice());
			return (result != null) ? new global::lanvetor.rambo.gameData.AdviceData(result) : null;
		}
		
		
		public virtual int ClanDonateExpToLevel(int exp)
		{
			return this.run(() => this.queries.clanDonateExpToLevel(exp));
		}
		
		
		public virtual int ClanDonateResourcesToExp(global::System.Collections.Generic.Dictionary<string, int> resources)
		{
			// The resources dictionary is converted to a Haxe object before the call, and the int
			// answer is returned as run gives it. An empty dictionary is still converted and
			// passed.
			return this.run(() => this.queries.clanDonateResourcesToExp(HaxeArgs.convert(resources)));
		}
		
		
		public virtual global::evtedor.modules.analytics.DnaEvent CreateEvent(string name)
		{
			// Returns the DnaEvent the query produced as it is, with no wrapper and no null check.
			return this.run(() => this.queries.createEvent(name));
		}
		
		
		public virtual global::lanvetor.rambo.gameData.VideoRewardReceivedData CreateVideoRewardReceivedData(string adContentId, double? speedupTimeSpan = null)
		{
			// speedupTimeSpan defaults to null and reaches the query as null when omitted. Any
			// given value is passed through unchanged.
			object result = this.run(() => this.queries.createVideoRewardReceivedData(adContentId, speedupTimeSpan));
			return (result != null) ? new global::lanvetor.rambo.gameData.VideoRewardReceivedData(result) : null;
		}
		
		
		public virtual int? FindDuelClubActivatedModifierSlot(string gameId, string modifierId)
		{
			object result = this.run(() => this.queries.findDuelClubActivatedModifierSlot(gameId, modifierId));
			// A null answer becomes a null int?. Anything else goes through Runtime.toInt, so a
			// slot of 0 comes back as 0 and stays distinct from no slot at all.
			return (result != null) ? (int?) Runtime.toInt(result) : null;
		}
		
		
		public virtual int? FindDuelClubCurrentModifierSlot(string gameId, string modifierId)
		{
			object result = this.run(() => this.queries.findDuelClubCurrentModifierSlot(gameId, modifierId));
			return (result != null) ? (int?) Runtime.toInt(result) : null;
		}
		
		
		public virtual int GeHeroSkillMaxLevel(string skillId, int effectIndex = 0)
		{
			// effectIndex defaults to 0, so a call with only skillId asks about index 0.
			return this.run(() => this.queries.GeHeroSkillMaxLevel(skillId, effectIndex));
		}
		
		
		public virtual global::lanvetor.rambo.gameData.HeroAbilityData[] GetAbilitiesForBonus(string bonusId, int rank)
		{
			// Each element of the returned array is mapped, in order, through the lambda into a
			// new HeroAbilityData.
			return DataConvert.array(this.run(() => this.queries.getAbilitiesForBonus(bonusId, rank)), (v) => new global::lanvetor.rambo.gameData.HeroAbilityData(v));
		}
		
		
		public virtual string GetAbilityDiceDefId()
		{
			return this.run(() => this.queries.getAbilityDiceDefId());
		}
		
		
		public virtual global::lanvetor.rambo.defData.HeroAbilityBonusData[] GetAbilitySetBonuses(string[] abilities, int[] levels)
		{
			// abilities and levels are converted separately into two Haxe arrays. Nothing here
			// checks that their lengths match, so callers must keep them parallel, index by index.
			return DataConvert.array(this.run(() => this.queries.getAbilitySetBonuses(((global::haxe.root.Array) HaxeArgs.convert(abilities)), ((global::haxe.root.Array) HaxeArgs.convert(levels)))), (v) => new global::lanvetor.rambo.defData.HeroAbilityBonusData(v));
		}
		
		
		public virtual int GetActionResearchLevel(string defId)
		{
			return this.run(() => this.queries.getActionResearchLevel(defId));
		}
		
		
		public virtual global::lanvetor.rambo.defData.UpgradeDef GetActionUpgradeCost(string actionId, int level)
		{
			object result = this.run(() => this.queries.getActionUpgradeCost(actionId, level));
			return (result != null) ? new global::lanvetor.rambo.defData.UpgradeDef(result) : null;
		}
		
		
		public virtual string[] GetActivatedFeatureRentableHeroes(string featureId)
		{
			// Each element is turned into a C# string with Runtime.toString before the array is
			// returned.
			return DataConvert.array(this.run(() => this.queries.getActivatedFeatureRentableHeroes(featureId)), (v) => Runtime.toString(v));
		}
		
		
		public virtual global::lanvetor.rambo.gameData.SaleData GetActiveChestSale(string chestId, double time)
		{
			object result = this.run(() => this.queries.getActiveChestSale(chestId, time));
			return (result != null) ? new global::lanvetor.rambo.gameData.SaleData(result) : null;
		}
		
		
		public virtual global::lanvetor.rambo.gameData.OfferData[] GetActiveGlobalOffers(double time)
		{
			// Global, local and combined offer lists share one element conversion. Each goes to
			// its own query with the same caller-supplied time.
			return DataConvert.array(this.run(() => this.queries.getActiveGlobalOffers(time)), (v) => new global::lanvetor.rambo.gameData.OfferData(v));
		}
		
		
		public virtual global::lanvetor.rambo.defData.ProductSaleType GetActiveIapSaleType(double time)
		{
			object result = this.run(() => this.queries.getActiveIapSaleType(time));
			return (result != null) ? new global::lanvetor.rambo.defData.ProductSaleType(result) : null;
		}
		
		
		public virtual global::lanvetor.rambo.gameData.OfferData[] GetActiveLocalOffers(double time)
		{
			return DataConvert.array(this.run(() => this.queries.getActiveLocalOffers(time)), (v) => new global::lanvetor.rambo.gameData.OfferData(v));
		}
		
		
		public virtual global::lanvetor.rambo.gameData.OfferData[] GetActiveOffers(double time)
		{
			return DataConvert.array(this.run(() => this.queries.getActiveOffers(time)), (v) => new global::lanvetor.rambo.gameData.OfferData(v));
		}
		
		
		public virtual string GetActiveSubscriptionProductId(string subscriptionId, double time)
		{
			return this.run(() => this.queries.getActiveSubscriptionProductId(subscriptionId, time));
		}
		
		
		public virtual int? GetActiveSubscriptionTier(string subscriptionId, double time)
		{
			object result = this.run(() => this.queries.getActiveSubscriptionTier(subscriptionId, time));
			// Tier 0 and no tier stay distinct: a null answer stays null, while a raw 0 converts
			// to 0.
			return (result != null) ? (int?) Runtime.toInt(result) : null;
		}
		
		
		public virtual string[] GetActiveUnitMutator(double time, string unitId)
		{
			return DataConvert.array(this.run(() => this.queries.getActiveUnitMutator(time, unitId)), (v) => Runtime.toString(v));
		}
		
		
		public virtual double GetActivityCurrentPeriodFinishTime(string activityId, double time)
		{
			// The current-period finish and remaining times return plain doubles with no null
			// case. The stage variants below return double? instead.
			return this.run(() => this.queries.getActivityCurrentPeriodFinishTime(activityId, time));
		}
		
		
		public virtual double GetActivityCurrentPeriodRemainingTime(string activityId, double time)
		{
			return this.run(() => this.queries.getActivityCurrentPeriodRemainingTime(activityId, time));
		}
		
		
		public virtual double? GetActivityCurrentStageFinishTime(string activityId, double time)
		{
			object result = this.run(() => this.queries.getActivityCurrentStageFinishTime(activityId, time));
			return (result != null) ? (double?) Runtime.toDouble(result) : null;
		}
		
		
		public virtual double? GetActivityCurrentStageRemainingTime(string activityId, double time)
		{
			object result = this.run(() => this.queries.getActivityCurrentStageRemainingTime(activityId, time));
			return (result != null) ? (double?) Runtime.toDouble(result) : null;
		}
		
		
		public virtual double GetActivityDuration(string activityId)
		{
			return this.run(() => this.queries.getActivityDuration(activityId));
		}
		
		
		public virtual double GetActivityFinishTime(string activityId)
		{
			return this.run(() => this.queries.getActivityFinishTime(activityId));
		}
		
		
		public virtual double GetActivityStageDuration(string activityId, int stageIndex)
		{
			return this.run(() => this.queries.getActivityStageDuration(activityId, stageIndex));
		}
		
		
		public virtual double GetActivityStageFinishTime(string activityId, int stageIndex)
		{
			return this.run(() => this.queries.getActivityStageFinishTime(activityId, stageIndex));
		}
		
		
		public virtual int? GetActivityStageIndex(string activityId, double time)
		{
			// A stage index of 0 comes back as 0, while a null answer stays null.
			object result = this.run(() => this.queries.getActivityStageIndex(activityId, time));
			return (result != null) ? (int?) Runtime.toInt(result) : null;
		}
		
		
		public virtual double GetActivityStageStartTime(string activityId, int stageIndex)
		{
			return this.run(() => this.queries.getActivityStageStartTime(activityId, stageIndex));
		}
		
		
		public virtual int GetActivityStagesCount(string activityId)
		{
			return this.run(() => this.queries.getActivityStagesCount(activityId));
		}
		
		
		public virtual double GetActivityStartTime(string activityId)
		{
			return this.run(() => this.queries.getActivityStartTime(activityId));
		}
		
		
		public virtual int? GetAdditionalRewardsTierLevel(double time)
		{
			object result = this.run(() => this.queries.getAdditionalRewardsTierLevel(time));
			return (result != null) ? (int?) Runtime.toInt(result) : null;
		}
		
		
		public virtual string[] GetAllActivatedGifts(double time)
		{
			// The ids are converted one by one with Runtime.toString; the time is passed through
			// unchanged.
			return DataConvert.array(this.run(() => this.queries.getAllActivatedGifts(time)), (v) => Runtime.toString(v));
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.CommonRewardDef> GetAllAvailableDailyGifts(double time)
		{
			// Keys are kept as given, and each value is wrapped as a CommonRewardDef. An answer
			// with two entries yields a two-entry Dictionary under the same keys.
			return DataConvert.dictionary(this.run(() => this.queries.getAllAvailableDailyGifts(time)), (k) => k, (v) => new global::lanvetor.rambo.defData.CommonRewardDef(v));
		}
		
		
		public virtual string[] GetAllAvailableFeaturesWithType(string type)
		{
			return DataConvert.array(this.run(() => this.queries.getAllAvailableFeaturesWithType(type)), (v) => Runtime.toString(v));
		}
		
		
		public virtual int GetAttacksCountPerWar()
		{
			return this.run(() => this.queries.getAttacksCountPerWar());
		}
		
		
		public virtual int GetAvailableContracts()
		{
			return this.run(() => this.queries.getAvailableContracts());
		}
		
		
		public virtual int[] GetAvailableFreeDailyRewards()
		{
			// Each element is converted with Runtime.toInt, so the caller receives a plain int[].
			return DataConvert.array(this.run(() => this.queries.getAvailableFreeDailyRewards()), (v) => Runtime.toInt(v));
		}
		
		
		public virtual string[] GetAvailableSubscriptionFeaturesIds(string subscriptionId, int tierLevel)
		{
			return DataConvert.array(this.run(() => this.queries.getAvailableSubscriptionFeaturesIds(subscriptionId, tierLevel)), (v) => Runtime.toString(v));
		}
		
		
		public virtual global::lanvetor.rambo.defData.DuelBaseDef GetBaseDefForCurrentUserLevel(string gameId, string mapId)
		{
			object result = this.run(() => this.queries.getBaseDefForCurrentUserLevel(gameId, mapId));
			// gameId comes before mapId; both are strings, so a swap compiles. A null answer
			// returns null instead of a DuelBaseDef.
			return (result != null) ? new global::lanvetor.rambo.defData.DuelBaseDef(result) : null;
		}
		
		
		public virtual string GetBonusForAbility(string id)
		{
			return this.run(() => this.queries.getBonusForAbility(id));
		}
		
		
		public virtual string GetCellIdByMapId(string mapId)
		{
			// String answers come back from run unconverted, so a null from the query reaches the
			// caller as null.
			return this.run(() => this.queries.getCellIdByMapId(mapId));
		}
		
		
		public virtual string GetChatMessageColorId(double time)
		{
			return this.run(() => this.queries.getChatMessageColorId(time));
		}
		
		
		public virtual string GetClanConsumableDefId()
		{
			return this.run(() => this.queries.getClanConsumableDefId());
		}
		
		
		public virtual int GetClanDonateLevel()
		{
			return this.run(() => this.queries.getClanDonateLevel());
		}
		
		
		public virtual global::lanvetor.rambo.defData.ClanDonateLevelDef GetClanDonateLevelDef()
		{
			object result = this.run(() => this.queries.getClanDonateLevelDef());
			// The current and next level definitions share one wrapper type. A null answer from
			// either passes through as null rather than an empty ClanDonateLevelDef.
			return (result != null) ? new global::lanvetor.rambo.defData.ClanDonateLevelDef(result) : null;
		}
		
		
		public virtual global::lanvetor.rambo.defData.ClanDonateLevelDef GetClanDonateNextLevelDef()
		{
			object result = this.run(() => this.queries.getClanDonateNextLevelDef());
			return (result != null) ? new global::lanvetor.rambo.defData.ClanDonateLevelDef(result) : null;
		}
		
		
		public virtual string GetClanHhConsumableDefId()
		{
			return this.run(() => this.queries.getClanHhConsumableDefId());
		}
		
		
		public virtual global::lanvetor.rambo.defData.ClanPerkGradeDef GetClanPerkGrade(string treeId, string packId, int gradeIndex)
		{
			object result = this.run(() => this.queries.getClanPerkGrade(treeId, packId, gradeIndex));
			// treeId, packId and gradeIndex are passed in that order. The two strings can be
			// swapped without a compile error.
			return (result != null) ? new global::lanvetor.rambo.defData.ClanPerkGradeDef(result) : null;
		}
		
		
		public virtual string GetCompetitionEventId(string competitionId)
		{
			return this.run(() => this.queries.getCompetitionEventId(competitionId));
		}
		
		
		public virtual int GetCompetitionMinScore(string competitionId)
		{
			return this.run(() => this.queries.getCompetitionMinScore(competitionId));
		}
		
		
		public virtual global::lanvetor.rambo.defData.CompetitionRewardDef[] GetCompetitionRewards(string competitionId)
		{
			return DataConvert.array(this.run(() => this.queries.getCompetitionRewards(competitionId)), (v) => new global::lanvetor.rambo.defData.CompetitionRewardDef(v));
		}
		
		
		public virtual int GetConsumableCount(string id)
		{
			return this.run(() => this.queries.getConsumableCount(id));
		}
		
		
		public virtual int GetCurrentClanHeadhuntingMilestoneResetsCount(double startTime, double currentTime)
		{
			// startTime and currentTime are both doubles; keep the start time first.
			return this.run(() => this.queries.getCurrentClanHeadhuntingMilestoneResetsCount(startTime, currentTime));
		}
		
		
		public virtual string GetCurrentLocation(string cellId)
		{
			return this.run(() => this.queries.getCurrentLocation(cellId));
		}
		
		
		public virtual string[] GetCurrentSubscriptionPlatforms(string subscriptionId, double time)
		{
			// Platform ids are converted element by element with Runtime.toString.
			return DataConvert.array(this.run(() => this.queries.getCurrentSubscriptionPlatforms(subscriptionId, time)), (v) => Runtime.toString(v));
		}
		
		
		public virtual string GetCurrentSubscriptionProductIdForPlatform(string subscriptionId, string platform, double time)
		{
			return this.run(() => this.queries.getCurrentSubscriptionProductIdForPlatform(subscriptionId, platform, time));
		}
		
		
		public virtual string GetDebugBattleActions()
		{
			return this.run(() => this.queries.getDebugBattleActions());
		}
		
		
		public virtual global::lanvetor.rambo.gameData.InboxMessage[] GetDefActiveNews(double time)
		{
			return DataConvert.array(this.run(() => this.queries.getDefActiveNews(time)), (v) => new global::lanvetor.rambo.gameData.InboxMessage(v));
		}
		
		
		public virtual int GetDuelClubActivatedModifierRemoveCost(string gameId, int slotId)
		{
			// The activated and current variants of remove cost and state all take gameId and
			// slotId. Here slotId is an int, while the Find methods above return a slot as int?.
			return this.run(() => this.queries.getDuelClubActivatedModifierRemoveCost(gameId, slotId));
		}
		
		
		public virtual string GetDuelClubActivatedModifierState(string gameId, int slotId)
		{
			return this.run(() => this.queries.getDuelClubActivatedModifierState(gameId, slotId));
		}
		
		
		public virtual int GetDuelClubCurrentModifierRemoveCost(string gameId, int slotId)
		{
			return this.run(() => this.queries.getDuelClubCurrentModifierRemoveCost(gameId, slotId));
		}
		
		
		public virtual string GetDuelClubCurrentModifierState(string gameId, int slotId)
		{
			return this.run(() => this.queries.getDuelClubCurrentModifierState(gameId, slotId));
		}
		
		
		public virtual int GetDuelClubEnergyCost(int amount, double time, string gameId)
		{
			// Arguments go amount, time, gameId. GetDuelEnergyAmount below takes only time,
			// gameId, so the shared arguments sit at different positions in the two calls.
			return this.run(() => this.queries.getDuelClubEnergyCost(amount, time, gameId));
		}
		
		
		public virtual string GetDuelClubMapId(string gameId)
		{
			return this.run(() => this.queries.getDuelClubMapId(gameId));
		}
		
		
		public virtual int? GetDuelClubStage(string gameId, double time)
		{
			object result = this.run(() => this.queries.getDuelClubStage(gameId, time));
			// A stage of 0 and no stage differ: null stays null and a raw 0 converts to 0.
			return (result != null) ? (int?) Runtime.toInt(result) : null;
		}
		
		
		public virtual int GetDuelClubTotalAttackCost(string gameId, string attackId)
		{
			return this.run(() => this.queries.getDuelClubTotalAttackCost(gameId, attackId));
		}
		
		
		public virtual int GetDuelEnergyAmount(double time, string gameId)
		{
			return this.run(() => this.queries.getDuelEnergyAmount(time, gameId));
		}
		
		
		public virtual int GetEventActiveStagesCount(string eventId)
		{
			return this.run(() => this.queries.getEventActiveStagesCount(eventId));
		}
		
		
		public virtual string GetEventActivityId(string eventId)
		{
			return this.run(() => this.queries.getEventActivityId(eventId));
		}
		
		
		public virtual double GetEventEndTime(string eventId)
		{
			return this.run(() => this.queries.getEventEndTime(eventId));
		}
		
		
		public virtual double GetEventFinishTime(string eventId)
		{
			return this.run(() => this.queries.getEventFinishTime(eventId));
		}
		
		
		public virtual double GetEventMatchmakingStartTime(string eventId)
		{
			return this.run(() => this.queries.getEventMatchmakingStartTime(eventId));
		}
		
		
		public virtual string[] GetEventOpponents(string eventId)
		{
			// The opponent ids come back as a string[], each element converted with
			// Runtime.toString.
			return DataConvert.array(this.run(() => this.queries.getEventOpponents(eventId)), (v) => Runtime.toString(v));
		}
		
		
		public virtual string GetEventPeriod(string eventId, double time)
		{
			return this.run(() => this.queries.getEventPeriod(eventId, time));
		}
		
		
		public virtual int? GetEventPlace(string eventId)
		{
			object result = this.run(() => this.queries.getEventPlace(eventId));
			// A null place is returned as null, never as a default number.
			return (result != null) ? (int?) Runtime.toInt(result) : null;
		}
		
		
		public virtual double GetEventRemainingTime(string eventId, double time)
		{
			return this.run(() => this.queries.getEventRemainingTime(eventId, time));
		}
		
		
		public virtual global::lanvetor.rambo.defData.RestrictionsDef GetEventRestrictions(string eventId)
		{
			object result = this.run(() => this.queries.getEventRestrictions(eventId));
			// Only a non-null answer is wrapped as RestrictionsDef.
			return (result != null) ? new global::lanvetor.rambo.defData.RestrictionsDef(result) : null;
		}
		
		
		public virtual int GetEventScore(string eventId)
		{
			return this.run(() => this.queries.getEventScore(eventId));
		}
		
		
		public virtual int? GetEventStageIndex(string eventId, double time)
		{
			object result = this.run(() => this.queries.getEventStageIndex(eventId, time));
			return (result != null) ? (int?) Runtime.toInt(result) : null;
		}
		
		
		public virtual double GetEventStartTime(string eventId)
		{
			return this.run(() => this.queries.getEventStartTime(eventId));
		}
		
		
		public virtual string GetExpertiseCardDefId()
		{
			return this.run(() => this.queries.getExpertiseCardDefId());
		}
		
		
		public virtual int GetExpertiseCards(int points)
		{
			return this.run(() => this.queries.getExpertiseCards(points));
		}
		
		
		public virtual global::lanvetor.rambo.gameData.AddHeroPartsClientResult GetFakeAddHeroPartsClientResult(string defId, int amount, bool addedHero)
		{
			object result = this.run(() => this.queries.GetFakeAddHeroPartsClientResult(defId, amount, addedHero));
			// Always returns a new AddHeroPartsClientResult built around the raw answer, whatever
			// it is.
			return new global::lanvetor.rambo.gameData.AddHeroPartsClientResult(result);
		}
		
		
		public virtual double GetFirstActiveBuffOfTypeTimeLeft(string buffType, double time)
		{
			return this.run(() => this.queries.getFirstActiveBuffOfTypeTimeLeft(buffType, time));
		}
		
		
		public virtual global::lanvetor.rambo.gameData.SaleData GetFirstActiveSaleBySlot(string slot, double time)
		{
			object result = this.run(() => this.queries.getFirstActiveSaleBySlot(slot, time));
			// This variant passes a time to its query, while GetFirstSaleBySlot below passes only
			// the slot.
			return (result != null) ? new global::lanvetor.rambo.gameData.SaleData(result) : null;
		}
		
		
		public virtual string GetFirstPlayerEnemyBaseCellId()
		{
			return this.run(() => this.queries.getFirstPlayerEnemyBaseCellId());
		}
		
		
		public virtual global::lanvetor.rambo.gameData.SaleData GetFirstSaleBySlot(string slot)
		{
			object result = this.run(() => this.queries.getFirstSaleBySlot(slot));
			return (result != null) ? new global::lanvetor.rambo.gameData.SaleData(result) : null;
		}
		
		
		public virtual string GetFreeChestId()
		{
			return this.run(() => this.queries.getFreeChestId());
		}
		
		
		public virtual double GetFreeChestTime()
		{
			return this.run(() => this.queries.getFreeChestTime());
		}
		
		
		public virtual int GetFreeRecruitmentAttemptCost(double time)
		{
			// The free-recruitment cost, maximum and speed-up count all receive the caller's time.
			// The promo cooldown below receives no arguments at all.
			return this.run(() => this.queries.getFreeRecruitmentAttemptCost(time));
		}
		
		
		public virtual int GetFreeRecruitmentMaxAttempts(double time)
		{
			return this.run(() => this.queries.getFreeRecruitmentMaxAttempts(time));
		}
		
		
		public virtual double GetFreeRecruitmentPromoCooldown()
		{
			return this.run(() => this.queries.getFreeRecruitmentPromoCooldown());
		}
		
		
		public virtual int GetFreeRecruitmentSpeedUpAttemptsCount(double time)
		{
			return this.run(() => this.queries.getFreeRecruitmentSpeedUpAttemptsCount(time));
		}
		
		
		public virtual string[] GetHeroAbilityEffects(int heroId)
		{
			// Effects are returned as strings converted one by one with Runtime.toString.
			return DataConvert.array(this.run(() => this.queries.getHeroAbilityEffects(heroId)), (v) => Runtime.toString(v));
		}
		
		
		public virtual global::lanvetor.rambo.defData.HeroAbilityBonusData[] GetHeroAbilitySetBonuses(int heroId)
		{
			return DataConvert.array(this.run(() => this.queries.getHeroAbilitySetBonuses(heroId)), (v) => new global::lanvetor.rambo.defData.HeroAbilityBonusData(v));
		}
		
		
		public virtual int GetHeroSlotsCount(int heroFusionCounter)
		{
			return this.run(() => this.queries.getHeroSlotsCount(heroFusionCounter));
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<int, double> GetHeroesMultipliers()
		{
			return DataConvert.dictionary(this.run(() => this.queries.getHeroesMultipliers()), (k) => Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => Runtime.toDouble(v));
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.CommonRewardDef> GetHighestTierDailyGifts()
		{
			// This query takes no time, unlike GetAllAvailableDailyGifts above; the keys and the
			// CommonRewardDef wrapping are the same.
			return DataConvert.dictionary(this.run(() => this.queries.getHighestTierDailyGifts()), (k) => k, (v) => new global::lanvetor.rambo.defData.CommonRewardDef(v));
		}
		
		
		public virtual int GetInsuranceConsumableAmount(double time)
		{
			return this.run(() => this.queries.getInsuranceConsumableAmount(time));
		}
		
		
		public virtual int GetInsuranceMaxAmount(double time)
		{
			return this.run(() => this.queries.getInsuranceMaxAmount(time));
		}
		
		
		public virtual string GetLastCapturedCell(string cellType)
		{
			return this.run(() => this.queries.getLastCapturedCell(cellType));
		}
		
		
		public virtual double GetLastTributeTime(string cellId)
		{
			return this.run(() => this.queries.getLastTributeTime(cellId));
		}
		
		
		public virtual int GetLevel(int exp)
		{
			// exp is passed as an int and the level comes back as the query's int.
			return this.run(() => this.queries.getLevel(exp));
		}
		
		
		public virtual int GetLevelRewardCount()
		{
			return this.run(() => this.queries.getLevelRewardCount());
		}
		
		
		public virtual int? GetLowestTierWithRentableHero(string featureId, string heroDefId)
		{
			object result = this.run(() => this.queries.getLowestTierWithRentableHero(featureId, heroDefId));
			// Both strings pass through unchanged. A null answer stays null, and a tier of 0
			// converts to 0.
			return (result != null) ? (int?) Runtime.toInt(result) : null;
		}
		
		
		public virtual int GetMapItemLimit(string defType)
		{
			return this.run(() => this.queries.getMapItemLimit(defType));
		}
		
		
		public virtual int GetMarketTypeLimit(string marketType)
		{
			return this.run(() => this.queries.getMarketTypeLimit(marketType));
		}
		
		
		public virtual int GetMaxClanDonateLevel()
		{
			return this.run(() => this.queries.getMaxClanDonateLevel());
		}
		
		
		public virtual global::lanvetor.rambo.client.queries.ReturnType_getMaxHeroLevel GetMaxHeroLevel(int heroId)
		{
			object result = this.run(() => this.queries.getMaxHeroLevel(heroId));
			// Wrapped only when non-null; the hero is picked by its int id.
			return (result != null) ? new global::lanvetor.rambo.client.queries.ReturnType_getMaxHeroLevel(result) : null;
		}
		
		
		public virtual int GetMineLevel()
		{
			return this.run(() => this.queries.getMineLevel());
		}
		
		
		public virtual int GetMineResearchLevel(string defId)
		{
			return this.run(() => this.queries.getMineResearchLevel(defId));
		}
		
		
		public virtual global::lanvetor.rambo.defData.UpgradeDef GetMineUpgradeCost(string mineId, int level)
		{
			object result = this.run(() => this.queries.getMineUpgradeCost(mineId, level));
			return (result != null) ? new global::lanvetor.rambo.defData.UpgradeDef(result) : null;
		}
		
		
		public virtual global::lanvetor.rambo.gameData.TributeData GetMinesTribute(string resType, double commandTime)
		{
			object result = this.run(() => this.queries.getMinesTribute(resType, commandTime));
			// The tribute is computed at the supplied commandTime, and a null answer returns null.
			return (result != null) ? new global::lanvetor.rambo.gameData.TributeData(result) : null;
		}
		
		
		public virtual double GetNextDailyGiftTime(double time)
		{
			return this.run(() => this.queries.getNextDailyGiftTime(time));
		}
		
		
		public virtual double GetNextDayRemainingTimeCurrentOffset(double time)
		{
			return this.run(() => this.queries.getNextDayRemainingTimeCurrentOffset(time));
		}
		
		
		public virtual double GetNextDayStartTime(double time, double timeOffset)
		{
			// This overload takes an explicit offset. The two CurrentOffset methods next to it
			// take only a time and leave the offset to the query.
			return this.run(() => this.queries.getNextDayStartTime(time, timeOffset));
		}
		
		
		public virtual double GetNextDayStartTimeCurrentOffset(double time)
		{
			return this.run(() => this.queries.getNextDayStartTimeCurrentOffset(time));
		}
		
		
		public virtual double? GetNextDuelEnergyUpdateTime(string gameId, double time)
		{
			object result = this.run(() => this.queries.getNextDuelEnergyUpdateTime(gameId, time));
			// The next update time can be null, and it is returned as a null double? rather than a
			// number.
			return (result != null) ? (double?) Runtime.toDouble(result) : null;
		}
		
		
		public virtual double GetNextGlobalUpdateTime(double time)
		{
			return this.run(() => this.queries.getNextGlobalUpdateTime(time));
		}
		
		
		public virtual double GetNextSubscriptionMilestone(double now)
		{
			return this.run(() => this.queries.getNextSubscriptionMilestone(now));
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, int> GetNpcChainTroopHireCost(string eventId, global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>> buffer)
		{
			// The buffer is converted before the call; costs come back with their keys kept and
			// their values converted by Runtime.toInt.
			return DataConvert.dictionary(this.run(() => this.queries.getNpcChainTroopHireCost(eventId, HaxeArgs.convert(buffer))), (k) => k, (v) => Runtime.toInt(v));
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, int> GetNpcChainUnitHireCost(string eventId, int squadId, string unitDefId)
		{
			// Same cost conversion as the troop variant, but for a single unit in squadId.
			return DataConvert.dictionary(this.run(() => this.queries.getNpcChainUnitHireCost(eventId, squadId, unitDefId)), (k) => k, (v) => Runtime.toInt(v));
		}
		
		
		public virtual global::lanvetor.rambo.defData.OfferRewardOptionDef GetOfferRewardOptionDef(string offerId, double time)
		{
			object result = this.run(() => this.queries.getOfferRewardOptionDef(offerId, time));
			return (result != null) ? new global::lanvetor.rambo.defData.OfferRewardOptionDef(result) : null;
		}
		
		
		public virtual int GetOpenSlotsCount(int expertiseLevel)
		{
			return this.run(() => this.queries.getOpenSlotsCount(expertiseLevel));
		}
		
		
		public virtual global::lanvetor.rambo.defData.DuelBaseDef GetOwnDuelClubBase(string gameId)
		{
			object result = this.run(() => this.queries.getOwnDuelClubBase(gameId));
			return (result != null) ? new global::lanvetor.rambo.defData.DuelBaseDef(result) : null;
		}
		
		
		public virtual double? GetOwnerRentableHeroRemainingUnlockTime(int heroId, double time)
		{
			object result = this.run(() => this.queries.getOwnerRentableHeroRemainingUnlockTime(heroId, time));
			// This owner variant and GetRentableHeroRemainingUnlockTime below take the same heroId
			// and time, and both map a null answer to null.
			return (result != null) ? (double?) Runtime.toDouble(result) : null;
		}
		
		
		public virtual string GetPausedSubscriptionPeriod(string subscriptionId, double time)
		{
			return this.run(() => this.queries.getPausedSubscriptionPeriod(subscriptionId, time));
		}
		
		
		public virtual string GetPausedSubscriptionPlatform(string subscriptionId, double time)
		{
			return this.run(() => this.queries.getPausedSubscriptionPlatform(subscriptionId, time));
		}
		
		
		public virtual int GetPausedSubscriptionTierLevel(string subscriptionId, double time)
		{
			return this.run(() => this.queries.getPausedSubscriptionTierLevel(subscriptionId, time));
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.CommonRewardDef> GetPendingDailyGift()
		{
			return DataConvert.dictionary(this.run(() => this.queries.getPendingDailyGift()), (k) => k, (v) => new global::lanvetor.rambo.defData.CommonRewardDef(v));
		}
		
		
		public virtual int GetPeriodNumber(double time, double userOffset, double eventOffset, double period)
		{
			// All four arguments are doubles, so their order is not checked by the compiler.
			// GetPeriodStartTime below takes a period number first and then the same three offsets
			// and period, in the same order.
			return this.run(() => this.queries.getPeriodNumber(time, userOffset, eventOffset, period));
		}
		
		
		public virtual double GetPeriodStartTime(int periodNum, double userOffset, double eventOffset, double period)
		{
			return this.run(() => this.queries.getPeriodStartTime(periodNum, userOffset, eventOffset, period));
		}
		
		
		public virtual int GetPiggyBankOpenedLocksCount()
		{
			return this.run(() => this.queries.getPiggyBankOpenedLocksCount());
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, int> GetPiggyBankResourcesCapacity(double time)
		{
			// Capacities per resource come back with their keys kept and their values converted by
			// Runtime.toInt.
			return DataConvert.dictionary(this.run(() => this.queries.getPiggyBankResourcesCapacity(time)), (k) => k, (v) => Runtime.toInt(v));
		}
		
		
		public virtual int GetPiggyBankTotalLocksCount(double time)
		{
			return this.run(() => this.queries.getPiggyBankTotalLocksCount(time));
		}
		
		
		public virtual int GetPlayerResourceLimit(string resourceType)
		{
			return this.run(() => this.queries.getPlayerResourceLimit(resourceType));
		}
		
		
		public virtual int GetPlayerResourceRate(string resourceType)
		{
			return this.run(() => this.queries.getPlayerResourceRate(resourceType));
		}
		
		
		public virtual int GetPlayerSafeResources(string resourceType)
		{
			return this.run(() => this.queries.getPlayerSafeResources(resourceType));
		}
		
		
		public virtual global::lanvetor.rambo.prizeReward.PrizeReward[] GetPreprocessedPrizePack()
		{
			// Each element of the prize pack is wrapped as a PrizeReward, in order.
			return DataConvert.array(this.run(() => this.queries.getPreprocessedPrizePack()), (v) => new global::lanvetor.rambo.prizeReward.PrizeReward(v));
		}
		
		
		public virtual bool GetRecolorChatMessageState(double time)
		{
			return this.run(() => this.queries.getRecolorChatMessageState(time));
		}
		
		
		public virtual int GetRegisterRewardCount()
		{
			return this.run(() => this.queries.getRegisterRewardCount());
		}
		
		
		public virtual global::lanvetor.rambo.defData.FreeChestsDef GetRegularChestReward(int id)
		{
			object result = this.run(() => this.queries.getRegularChestReward(id));
			return (result != null) ? new global::lanvetor.rambo.defData.FreeChestsDef(result) : null;
		}
		
		
		public virtual double? GetRentableHeroRemainingUnlockTime(int heroId, double time)
		{
			object result = this.run(() => this.queries.getRentableHeroRemainingUnlockTime(heroId, time));
			return (result != null) ? (double?) Runtime.toDouble(result) : null;
		}
		
		
		public virtual int? GetRentableHeroStateId(string heroDefId)
		{
			object result = this.run(() => this.queries.getRentableHeroStateId(heroDefId));
			// A state id of 0 and a null answer are kept apart in the int? result.
			return (result != null) ? (int?) Runtime.toInt(result) : null;
		}
		
		
		public virtual double GetRentableHeroUnlockTime(string heroDefId, string featureId, string subscriptionId, int subscriptionTier)
		{
			// The call takes four positional arguments, three strings and an int tier; the strings
			// can be swapped without a compile error.
			return this.run(() => this.queries.getRentableHeroUnlockTime(heroDefId, featureId, subscriptionId, subscriptionTier));
		}
		
		
		public virtual int GetResTributeRate(string type)
		{
			return this.run(() => this.queries.getResTributeRate(type));
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, int> GetResourcesCost(global::System.Collections.Generic.Dictionary<string, int> cost, string type)
		{
			// The cost dictionary is converted to a Haxe object and passed with type. The answer's
			// values are converted back with Runtime.toInt.
			return DataConvert.dictionary(this.run(() => this.queries.getResourcesCost(HaxeArgs.convert(cost), type)), (k) => k, (v) => Runtime.toInt(v));
		}
		
		
		public virtual string GetSerializedState()
		{
			// Returns the query's string directly; this class does not parse or copy it.
			return this.run(() => this.queries.getSerializedState());
		}
		
		
		public virtual global::lanvetor.rambo.defData.HeroSkillUpgradeLevelDef GetSkillUpgradeDef(int heroId, int slotNumber)
		{
			object result = this.run(() => this.queries.getSkillUpgradeDef(heroId, slotNumber));
			return (result != null) ? new global::lanvetor.rambo.defData.HeroSkillUpgradeLevelDef(result) : null;
		}
		
		
		public virtual global::lanvetor.rambo.defData.HeroSkillUpgradeLevelDef GetSkillUpgradeDefForSpecifiedLevel(int heroId, int slotNumber, int level)
		{
			object result = this.run(() => this.queries.getSkillUpgradeDefForSpecifiedLevel(heroId, slotNumber, level));
			// Like GetSkillUpgradeDef above, with an explicit level added after slotNumber. A null
			// answer returns null.
			return (result != null) ? new global::lanvetor.rambo.defData.HeroSkillUpgradeLevelDef(result) : null;
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, int> GetSpeedUpCost(double remainTime, double duration, string type = null)
		{
			// type defaults to null and reaches the query as null when omitted.
			return DataConvert.dictionary(this.run(() => this.queries.getSpeedUpCost(remainTime, duration, type)), (k) => k, (v) => Runtime.toInt(v));
		}
		
		
		public virtual double GetSquadHeroRelativeHealth(string squadId, string chainDefId)
		{
			// squadId is a string here, while the other squad ids in this class are ints.
			return this.run(() => this.queries.getSquadHeroRelativeHealth(squadId, chainDefId));
		}
		
		
		public virtual global::lanvetor.rambo.defData.HighlightedItemDef[] GetSubscriptionHighlightedRewards(string subscriptionId, int tierLevel)
		{
			// Each highlighted item is wrapped as HighlightedItemDef, in order.
			return DataConvert.array(this.run(() => this.queries.getSubscriptionHighlightedRewards(subscriptionId, tierLevel)), (v) => new global::lanvetor.rambo.defData.HighlightedItemDef(v));
		}
		
		
		public virtual string[] GetSubscriptionProducts(string subscriptionId, int tierLevel)
		{
			return DataConvert.array(this.run(() => this.queries.getSubscriptionProducts(subscriptionId, tierLevel)), (v) => Runtime.toString(v));
		}
		
		
		public virtual string GetSubscriptionWithFeature(string featureId)
		{
			return this.run(() => this.queries.getSubscriptionWithFeature(featureId));
		}
		
		
		public virtual string GetTimeZone()
		{
			return this.run(() => this.queries.getTimeZone());
		}
		
		
		public virtual double GetTimespanOfAdSpeedup(double operationDuration)
		{
			return this.run(() => this.queries.getTimespanOfAdSpeedup(operationDuration));
		}
		
		
		public virtual int GetTroopTemplateAvailableSlotsCount()
		{
			return this.run(() => this.queries.getTroopTemplateAvailableSlotsCount());
		}
		
		
		public virtual int GetTroopTemplateAvailableSlotsCountByHeadquarterLevel(int headquarterLevel)
		{
			// Unlike the method above, this one takes a headquarters level, so it answers for a
			// given level rather than reading one itself.
			return this.run(() => this.queries.getTroopTemplateAvailableSlotsCountByHeadquarterLevel(headquarterLevel));
		}
		
		
		public virtual int GetUnitResearchLevel(string defId)
		{
			return this.run(() => this.queries.getUnitResearchLevel(defId));
		}
		
		
		public virtual global::lanvetor.rambo.defData.UpgradeDef GetUnitUpgradeCost(string unitId, int level)
		{
			object result = this.run(() => this.queries.getUnitUpgradeCost(unitId, level));
			// Same null-or-wrap steps as GetMineUpgradeCost, for a unit id and level.
			return (result != null) ? new global::lanvetor.rambo.defData.UpgradeDef(result) : null;
		}
		
		
		public virtual int GetUnitsCapacity(int squadId, string unitDefId)
		{
			return this.run(() => this.queries.getUnitsCapacity(squadId, unitDefId));
		}
		
		
		public virtual int GetWinRating(string cellId = null)
		{
			// cellId defaults to null, and an omitted cell reaches the query as null.
			return this.run(() => this.queries.getWinRating(cellId));
		}
		
		
		public virtual global::lanvetor.rambo.gameData.TributeData GetZoneTribute(double commandTime)
		{
			object result = this.run(() => this.queries.getZoneTribute(commandTime));
			// Only commandTime is passed; a null answer returns null rather than a TributeData.
			return (result != null) ? new global::lanvetor.rambo.gameData.TributeData(result) : null;
		}
		
		
		public virtual int GetZonesTributeRate(int zonesCount)
		{
			return this.run(() => this.queries.getZonesTributeRate(zonesCount));
		}
		
		
		public virtual bool HasAvailableDailyGifts()
		{
			return this.run(() => this.queries.hasAvailableDailyGifts());
		}
		
		
		public virtual bool HasAvailableFeatureWithType(string type)
		{
			return this.run(() => this.queries.hasAvailableFeatureWithType(type));
		}
		
		
		public virtual bool HasCompetitionNotification(string competitionId, double time)
		{
			return this.run(() => this.queries.hasCompetitionNotification(competitionId, time));
		}
		
		
		public virtual bool IsActiveActivity(string activityId, double time)
		{
			return this.run(() => this.queries.isActiveActivity(activityId, time));
		}
		
		
		public virtual bool IsAdAvailable(string adConentId, double time)
		{
			// The parameter keeps the spelling adConentId, as in CanReceiveBattleRewardBonus;
			// named-argument callers depend on it.
			return this.run(() => this.queries.isAdAvailable(adConentId, time));
		}
		
		
		public virtual bool IsAnyLotteryAvailable(double time)
		{
			return this.run(() => this.queries.isAnyLotteryAvailable(time));
		}
		
		
		public virtual bool IsBuffOfTypeActive(string buffType, double time)
		{
			return this.run(() => this.queries.isBuffOfTypeActive(buffType, time));
		}
		
		
		public virtual bool IsCellBuyable(string cellId)
		{
			return this.run(() => this.queries.isCellBuyable(cellId));
		}
		
		
		public virtual bool IsCellLocked(string cellId)
		{
			return this.run(() => this.queries.isCellLocked(cellId));
		}
		
		
		public virtual bool IsClanHeadhuntingEventAvailable()
		{
			return this.run(() => this.queries.isClanHeadhuntingEventAvailable());
		}
		
		
		public virtual bool IsClanInvitationsEnabled()
		{
			return this.run(() => this.queries.isClanInvitationsEnabled());
		}
		
		
		public virtual bool IsClansAvailable()
		{
			return this.run(() => this.queries.isClansAvailable());
		}
		
		
		public virtual bool IsCraftable(string defId)
		{
			// The result type bool is inferred by run from the query, so nothing is converted on
			// return.
			return this.run(() => this.queries.IsCraftable(defId));
		}
		
		
		public virtual bool IsCustomColorsActive(double time)
		{
			return this.run(() => this.queries.isCustomColorsActive(time));
		}
		
		
		public virtual bool IsCustomColorsAvailable()
		{
			return this.run(() => this.queries.isCustomColorsAvailable());
		}
		
		
		public virtual bool IsDailyGiftCollectAvailable()
		{
			return this.run(() => this.queries.isDailyGiftCollectAvailable());
		}
		
		
		public virtual bool IsDeserter(double time)
		{
			return this.run(() => this.queries.isDeserter(time));
		}
		
		
		public virtual bool IsEnoughDuelClubEnergy(int amount, double time, string gameId)
		{
			// The arguments follow GetDuelClubEnergyCost's order, amount, time, gameId, so the two
			// calls can share their arguments in place.
			return this.run(() => this.queries.isEnoughDuelClubEnergy(amount, time, gameId));
		}
		
		
		public virtual bool IsEventMatchmaking(string eventId, double time)
		{
			return this.run(() => this.queries.isEventMatchmaking(eventId, time));
		}
		
		
		public virtual bool IsEventRestricted(string eventId)
		{
			return this.run(() => this.queries.isEventRestricted(eventId));
		}
		
		
		public virtual bool IsExpectedActivity(string activityId, double time)
		{
			return this.run(() => this.queries.isExpectedActivity(activityId, time));
		}
		
		
		public virtual bool IsFreeChestAvailable(double time)
		{
			return this.run(() => this.queries.isFreeChestAvailable(time));
		}
		
		
		public virtual bool IsFyberBoatRewardReadyToClaim()
		{
			return this.run(() => this.queries.isFyberBoatRewardReadyToClaim());
		}
		
		
		public virtual bool IsGroundAvailableForTraining(int groundId)
		{
			return this.run(() => this.queries.isGroundAvailableForTraining(groundId));
		}
		
		
		public virtual bool IsHeroAvailable(int heroId, double time)
		{
			return this.run(() => this.queries.isHeroAvailable(heroId, time));
		}
		
		
		public virtual bool IsInformersEventActive(double time)
		{
			return this.run(() => this.queries.isInformersEventActive(time));
		}
		
		
		public virtual bool IsPassedActivity(string activityId, double time)
		{
			return this.run(() => this.queries.isPassedActivity(activityId, time));
		}
		
		
		public virtual bool IsPiggyBankLocked(double time)
		{
			return this.run(() => this.queries.isPiggyBankLocked(time));
		}
		
		
		public virtual bool IsPiggyBankLocksIgnored(double time)
		{
			return this.run(() => this.queries.isPiggyBankLocksIgnored(time));
		}
		
		
		public virtual bool IsPrimaryOwnedMap()
		{
			return this.run(() => this.queries.isPrimaryOwnedMap());
		}
		
		
		public virtual bool IsStorageFilledFor(string resType, int value)
		{
			// resType and value are passed as given; value is an int and is not range-checked
			// here.
			return this.run(() => this.queries.isStorageFilledFor(resType, value));
		}
		
		
		public virtual bool IsSubscriptionActive(string subscriptionId, double time)
		{
			return this.run(() => this.queries.isSubscriptionActive(subscriptionId, time));
		}
		
		
		public virtual bool IsSubscriptionAvailable(string subscriptionId)
		{
			return this.run(() => this.queries.isSubscriptionAvailable(subscriptionId));
		}
		
		
		public virtual bool IsSubscriptionFreeTrialAvailable(string subscriptionId)
		{
			return this.run(() => this.queries.isSubscriptionFreeTrialAvailable(subscriptionId));
		}
		
		
		public virtual bool IsSubscriptionOnPause(string subscriptionId, double time)
		{
			return this.run(() => this.queries.isSubscriptionOnPause(subscriptionId, time));
		}
		
		
		public virtual bool IsSubscriptionRegistered(string orderId)
		{
			// Keyed by orderId alone, with no time, unlike the other subscription checks around
			// it.
			return this.run(() => this.queries.isSubscriptionRegistered(orderId));
		}
		
		
		public virtual bool IsSubscriptionTierFreeTrialAvailable(string subscriptionId, int tierLevel)
		{
			return this.run(() => this.queries.isSubscriptionTierFreeTrialAvailable(subscriptionId, tierLevel));
		}
		
		
		public virtual bool IsTrialProduct(string productId, double time)
		{
			return this.run(() => this.queries.isTrialProduct(productId, time));
		}
		
		
		public virtual bool IsTroopStaffed(global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>> buffer)
		{
			// The nested buffer is converted before the call, like the recruit-cost queries that
			// take the same buffer shape.
			return this.run(() => this.queries.isTroopStaffed(HaxeArgs.convert(buffer)));
		}
		
		
		public virtual bool IsTroopTemplateSlotAvailable(string slotId)
		{
			return this.run(() => this.queries.isTroopTemplateSlotAvailable(slotId));
		}
		
		
		public virtual bool IsTroopsTemplatesAvailable()
		{
			return this.run(() => this.queries.isTroopsTemplatesAvailable());
		}
		
		
		public virtual bool IsTutorDone(string tutorId)
		{
			return this.run(() => this.queries.isTutorDone(tutorId));
		}
		
		
		public virtual bool IsValidActivity(string activityId, double time)
		{
			return this.run(() => this.queries.isValidActivity(activityId, time));
		}
		
		
		public virtual bool NeedToRefillBasesDeficit(int activeCount, int standbyCount, int selectableCount, int basesCount, double startTime, double endTime, double time)
		{
			// The four counts are all int and the three times all double, so the compiler cannot
			// catch swapped arguments within either group. Keep this order identical to the
			// query's.
			return this.run(() => this.queries.needToRefillBasesDeficit(activeCount, standbyCount, selectableCount, basesCount, startTime, endTime, time));
		}
	}
}
