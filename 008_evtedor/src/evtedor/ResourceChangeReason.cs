/*
 * Defines the reasons for resource changes as a closed set of cases on the haxe Enum base. Each
 * case is a sealed class that passes its fixed index to the base. Cases with data keep it in
 * readonly fields, return those fields in order from getParams, name themselves through getTag,
 * and build their hash and equality from the same values. Cases without data are single shared
 * instances held in static readonly fields; cases with data are created anew by static factory
 * methods. A case's index, its tag and the name at that position in __hx_constructs must all
 * agree.
 */
using haxe.root;

namespace evtedor {
	/// <summary>
	/// Why resources, consumables or experience changed: the reason goes into the resource change
	/// stats and the game events. Each case is a sealed subclass whose constructor passes its index to
	/// the base Enum; the index must match the case's position in __hx_constructs.
	/// </summary>
	public class ResourceChangeReason : global::haxe.lang.Enum {

		/// <summary>
		/// Protected, so cases can come only from the subclasses; the index is the case's position
		/// in __hx_constructs.
		/// </summary>
		protected ResourceChangeReason(int index) : base(index) {
		}

		/// <summary>
		/// Names in case-index order: position 0 is MapItemBuildStart and position 109 is
		/// ClanReward. Inserting a name anywhere but at the end shifts every later position away
		/// from the constant its class passes to base.
		/// </summary>
		protected static readonly string[] __hx_constructs = new string[]{"MapItemBuildStart", "MapItemBuildAbort", "MapItemBuildSpeedup", "MapItemBuildComplete", "MapItemUpgradeStart", "MapItemUpgradeInstant", "MapItemUpgradeAbort", "MapItemUpgradeSpeedup", "MapItemUpgradeComplete", "Production", "ObstacleClear", "AchievementCollect", "UnitRecruitStart", "UnitRecruitInstant", "UnitRecruitAbort", "UnitRecruitSpeedup", "PlayerTroopsRecruit", "ClanTroopsRecruit", "ChainTroopsRecruit", "ResearchStart", "ResearchInstant", "ResearchAbort", "ResearchSpeedup", "ResearchComplete", "StartContract", "ContractReplaceSpeedUp", "CompletedContractsCountReset", "ContractSpeedUp", "ContractReward", "SkipMissionQuest", "BlackMarketRefresh", "BlackMarketBuying", "CraftStart", "CraftSpeedup", "CraftAbort", "CraftResult", "PaymentService", "Offer", "SubscriptionReward", "BattleStart", "BattleVictory", "BattleLoss", "CellOpen", "KeyItemRepairStart", "KeyItemRepairSpeedup", "TributeCollect", "ChestBuy", "ChestOpen", "QuestReward", "HeroTombCollect", "NewHero", "SetSlotSkill", "HeroBoost", "ChangeSlotSkill", "ChangeRareSkill", "OpenSlotSkill", "HeroFuse", "HeroDeathSpeedup", "ConsumableSpend", "BuffActivate", "FacebookReward", "Tournament", "Tutorial", "VideoOfferReward", "ClanCreate", "ClanDonate", "ClanLimitSkip", "ClanWarReward", "TalentUpgrade", "ClanPerkResearchSpeedup", "ClanFactorySpeedup", "ClanwarAttackMaterialPurchase", "ClanwarAttackMaterialSpend", "ClanMapItemBuildSpeedup", "ClanMapItemUpgradeSpeedup", "InboxReward", "PurchaseByGold", "NpcChain", "NpcChainNightmareBaseAttack", "ChangeName", "DockResources", "DailyReward", "OfferWall", "ChangeHeroAbilitySlotType", "CreateRareHero", "ChangeHeroAbility", "TransformHeroAbility", "LevelUpHeroAbility", "HeroSacrifice", "ResourceSaleOffer", "ClanChestReward", "LotteryReward", "LotteryReset", "LotteryRun", "LotteryJackpotReward", "HeroPartsCellBattle", "ReturnReward", "StorageItemSold", "InformantReset", "HeadHunterMilestone", "HeadHunterEvent", "HeadHunterBaseAttack", "HeadHunterNewOpponentSpeedUp", "CompetitionReward", "DuelCompetitionEnergy", "VIPinsurance", "VIPreward", "VIPsafe", "SicarioExpired", "ClanReward"};
		/// <summary>
		/// Factories build a new instance on each call, so two calls with the same arguments give
		/// distinct objects; Equals compares their fields rather than their references.
		/// </summary>
		public static ResourceChangeReason MapItemBuildStart(string defId, int newLvl) { return new ResourceChangeReason_MapItemBuildStart(defId, newLvl); }
		public static ResourceChangeReason MapItemBuildAbort(string defId) { return new ResourceChangeReason_MapItemBuildAbort(defId); }
		public static ResourceChangeReason MapItemBuildSpeedup(string defId, int newLvl) { return new ResourceChangeReason_MapItemBuildSpeedup(defId, newLvl); }
		public static ResourceChangeReason MapItemBuildComplete(string defId) { return new ResourceChangeReason_MapItemBuildComplete(defId); }
		public static ResourceChangeReason MapItemUpgradeStart(string defId, int newLvl) { return new ResourceChangeReason_MapItemUpgradeStart(defId, newLvl); }
		/// <summary>
		/// The arguments keep this order in the case's fields and in getParams: defId, saleGroup,
		/// newLvl.
		/// </summary>
		public static ResourceChangeReason MapItemUpgradeInstant(string defId, string saleGroup, int newLvl) { return new ResourceChangeReason_MapItemUpgradeInstant(defId, saleGroup, newLvl); }
		public static ResourceChangeReason MapItemUpgradeAbort(string defId) { return new ResourceChangeReason_MapItemUpgradeAbort(defId); }
		public static ResourceChangeReason MapItemUpgradeSpeedup(string defId, int newLvl) { return new ResourceChangeReason_MapItemUpgradeSpeedup(defId, newLvl); }
		public static ResourceChangeReason MapItemUpgradeComplete(string defId) { return new ResourceChangeReason_MapItemUpgradeComplete(defId); }
		public static ResourceChangeReason Production(string defId) { return new ResourceChangeReason_Production(defId); }
		public static ResourceChangeReason ObstacleClear(string defId) { return new ResourceChangeReason_ObstacleClear(defId); }
		public static ResourceChangeReason AchievementCollect(string achievementId) { return new ResourceChangeReason_AchievementCollect(achievementId); }
		public static ResourceChangeReason UnitRecruitStart(string unitId) { return new ResourceChangeReason_UnitRecruitStart(unitId); }
		public static ResourceChangeReason UnitRecruitInstant(string unitId) { return new ResourceChangeReason_UnitRecruitInstant(unitId); }
		public static ResourceChangeReason UnitRecruitAbort(string unitId) { return new ResourceChangeReason_UnitRecruitAbort(unitId); }
		public static ResourceChangeReason UnitRecruitSpeedup(string unitId) { return new ResourceChangeReason_UnitRecruitSpeedup(unitId); }
		/// <summary>
		/// Cases without parameters are one shared instance each, so every use of the reason refers
		/// to the same object.
		/// </summary>
		public static readonly ResourceChangeReason PlayerTroopsRecruit = new ResourceChangeReason_PlayerTroopsRecruit();
		public static readonly ResourceChangeReason ClanTroopsRecruit = new ResourceChangeReason_ClanTroopsRecruit();
		public static readonly ResourceChangeReason ChainTroopsRecruit = new ResourceChangeReason_ChainTroopsRecruit();
		/// <summary>
		/// ResearchStart and ResearchInstant carry a sale group, while the abort, speedup and
		/// complete cases carry only the id and the new level.
		/// </summary>
		public static ResourceChangeReason ResearchStart(string id, string saleGroup, int newLevel) { return new ResourceChangeReason_ResearchStart(id, saleGroup, newLevel); }
		public static ResourceChangeReason ResearchInstant(string id, string saleGroup, int newLevel) { return new ResourceChangeReason_ResearchInstant(id, saleGroup, newLevel); }
		public static ResourceChangeReason ResearchAbort(string id, int newLevel) { return new ResourceChangeReason_ResearchAbort(id, newLevel); }
		public static ResourceChangeReason ResearchSpeedup(string id, int newLevel) { return new ResourceChangeReason_ResearchSpeedup(id, newLevel); }
		public static ResourceChangeReason ResearchComplete(string id, int newLevel) { return new ResourceChangeReason_ResearchComplete(id, newLevel); }
		public static ResourceChangeReason StartContract(string id) { return new ResourceChangeReason_StartContract(id); }
		public static readonly ResourceChangeReason ContractReplaceSpeedUp = new ResourceChangeReason_ContractReplaceSpeedUp();
		public static readonly ResourceChangeReason CompletedContractsCountReset = new ResourceChangeReason_CompletedContractsCountReset();
		public static ResourceChangeReason ContractSpeedUp(string id) { return new ResourceChangeReason_ContractSpeedUp(id); }
		public static ResourceChangeReason ContractReward(string id) { return new ResourceChangeReason_ContractReward(id); }
		/// <summary>
		/// The difficulty is kept as text and the count as int, passed on unchanged.
		/// </summary>
		public static ResourceChangeReason SkipMissionQuest(string id, string difficulty, int count) { return new ResourceChangeReason_SkipMissionQuest(id, difficulty, count); }
		public static ResourceChangeReason BlackMarketRefresh(int refreshNumber) { return new ResourceChangeReason_BlackMarketRefresh(refreshNumber); }
		public static ResourceChangeReason BlackMarketBuying(string id) { return new ResourceChangeReason_BlackMarketBuying(id); }
		public static ResourceChangeReason CraftStart(string consumableId) { return new ResourceChangeReason_CraftStart(consumableId); }
		public static ResourceChangeReason CraftSpeedup(string consumableId) { return new ResourceChangeReason_CraftSpeedup(consumableId); }
		public static ResourceChangeReason CraftAbort(string consumableId) { return new ResourceChangeReason_CraftAbort(consumableId); }
		public static readonly ResourceChangeReason CraftResult = new ResourceChangeReason_CraftResult();
		public static ResourceChangeReason PaymentService(string productId) { return new ResourceChangeReason_PaymentService(productId); }
		public static ResourceChangeReason Offer(string offerType) { return new ResourceChangeReason_Offer(offerType); }
		public static readonly ResourceChangeReason SubscriptionReward = new ResourceChangeReason_SubscriptionReward();
		public static readonly ResourceChangeReason BattleStart = new ResourceChangeReason_BattleStart();
		/// <summary>
		/// The one factory here that takes a bool together with a value of another evtedor type.
		/// </summary>
		public static ResourceChangeReason BattleVictory(bool pvp, evtedor.BattleVictoryType type) { return new ResourceChangeReason_BattleVictory(pvp, type); }
		public static readonly ResourceChangeReason BattleLoss = new ResourceChangeReason_BattleLoss();
		public static ResourceChangeReason CellOpen(string cellId) { return new ResourceChangeReason_CellOpen(cellId); }
		public static ResourceChangeReason KeyItemRepairStart(string cellId) { return new ResourceChangeReason_KeyItemRepairStart(cellId); }
		public static ResourceChangeReason KeyItemRepairSpeedup(string cellId) { return new ResourceChangeReason_KeyItemRepairSpeedup(cellId); }
		public static readonly ResourceChangeReason TributeCollect = new ResourceChangeReason_TributeCollect();
		public static ResourceChangeReason ChestBuy(string defId, string saleGroup) { return new ResourceChangeReason_ChestBuy(defId, saleGroup); }
		public static ResourceChangeReason ChestOpen(string defId) { return new ResourceChangeReason_ChestOpen(defId); }
		public static ResourceChangeReason QuestReward(string questId) { return new ResourceChangeReason_QuestReward(questId); }
		/// <summary>
		/// HeroTombCollect carries an int fuse and no hero id.
		/// </summary>
		public static ResourceChangeReason HeroTombCollect(int fuse) { return new ResourceChangeReason_HeroTombCollect(fuse); }
		public static ResourceChangeReason NewHero(string heroId) { return new ResourceChangeReason_NewHero(heroId); }
		public static ResourceChangeReason SetSlotSkill(string heroId) { return new ResourceChangeReason_SetSlotSkill(heroId); }
		public static ResourceChangeReason HeroBoost(string heroId) { return new ResourceChangeReason_HeroBoost(heroId); }
		public static ResourceChangeReason ChangeSlotSkill(string saleGroup) { return new ResourceChangeReason_ChangeSlotSkill(saleGroup); }
		/// <summary>
		/// The four values go into the case in the order given: old skill, rare hero def, hero
		/// level, hero fuse.
		/// </summary>
		public static ResourceChangeReason ChangeRareSkill(string oldSkill, string rareHeroDef, int heroLevel, int heroFuse) { return new ResourceChangeReason_ChangeRareSkill(oldSkill, rareHeroDef, heroLevel, heroFuse); }
		public static ResourceChangeReason OpenSlotSkill(int slotSkillsCount) { return new ResourceChangeReason_OpenSlotSkill(slotSkillsCount); }
		public static ResourceChangeReason HeroFuse(string heroId) { return new ResourceChangeReason_HeroFuse(heroId); }
		public static ResourceChangeReason HeroDeathSpeedup(string heroId) { return new ResourceChangeReason_HeroDeathSpeedup(heroId); }
		public static ResourceChangeReason ConsumableSpend(string materialId) { return new ResourceChangeReason_ConsumableSpend(materialId); }
		public static ResourceChangeReason BuffActivate(string buffId) { return new ResourceChangeReason_BuffActivate(buffId); }
		public static readonly ResourceChangeReason FacebookReward = new ResourceChangeReason_FacebookReward();
		/// <summary>
		/// The league and the position are both kept as int.
		/// </summary>
		public static ResourceChangeReason Tournament(int league, int position) { return new ResourceChangeReason_Tournament(league, position); }
		public static readonly ResourceChangeReason Tutorial = new ResourceChangeReason_Tutorial();
		public static ResourceChangeReason VideoOfferReward(string offerType) { return new ResourceChangeReason_VideoOfferReward(offerType); }
		public static readonly ResourceChangeReason ClanCreate = new ResourceChangeReason_ClanCreate();
		public static readonly ResourceChangeReason ClanDonate = new ResourceChangeReason_ClanDonate();
		public static readonly ResourceChangeReason ClanLimitSkip = new ResourceChangeReason_ClanLimitSkip();
		public static readonly ResourceChangeReason ClanWarReward = new ResourceChangeReason_ClanWarReward();
		public static ResourceChangeReason TalentUpgrade(string id, int oldLevel, int newLvl) { return new ResourceChangeReason_TalentUpgrade(id, oldLevel, newLvl); }
		public static readonly ResourceChangeReason ClanPerkResearchSpeedup = new ResourceChangeReason_ClanPerkResearchSpeedup();
		public static readonly ResourceChangeReason ClanFactorySpeedup = new ResourceChangeReason_ClanFactorySpeedup();
		public static readonly ResourceChangeReason ClanwarAttackMaterialPurchase = new ResourceChangeReason_ClanwarAttackMaterialPurchase();
		public static readonly ResourceChangeReason ClanwarAttackMaterialSpend = new ResourceChangeReason_ClanwarAttackMaterialSpend();
		public static ResourceChangeReason ClanMapItemBuildSpeedup(string defId) { return new ResourceChangeReason_ClanMapItemBuildSpeedup(defId); }
		public static ResourceChangeReason ClanMapItemUpgradeSpeedup(string defId) { return new ResourceChangeReason_ClanMapItemUpgradeSpeedup(defId); }
		public static readonly ResourceChangeReason InboxReward = new ResourceChangeReason_InboxReward();
		public static ResourceChangeReason PurchaseByGold(string resType) { return new ResourceChangeReason_PurchaseByGold(resType); }
		/// <summary>
		/// NpcChain carries eight values. score is typed object, so it may hold any value, and all
		/// eight are passed on in the given order.
		/// </summary>
		public static ResourceChangeReason NpcChain(string subType, string value, string eventId, object score, string stage, string difficulty, string questId, string groupId) { return new ResourceChangeReason_NpcChain(subType, value, eventId, score, stage, difficulty, questId, groupId); }
		public static readonly ResourceChangeReason NpcChainNightmareBaseAttack = new ResourceChangeReason_NpcChainNightmareBaseAttack();
		public static readonly ResourceChangeReason ChangeName = new ResourceChangeReason_ChangeName();
		public static readonly ResourceChangeReason DockResources = new ResourceChangeReason_DockResources();
		public static readonly ResourceChangeReason DailyReward = new ResourceChangeReason_DailyReward();
		public static ResourceChangeReason OfferWall(string adsProvider) { return new ResourceChangeReason_OfferWall(adsProvider); }
		public static ResourceChangeReason ChangeHeroAbilitySlotType(string heroId) { return new ResourceChangeReason_ChangeHeroAbilitySlotType(heroId); }
		public static ResourceChangeReason CreateRareHero(string heroId) { return new ResourceChangeReason_CreateRareHero(heroId); }
		public static readonly ResourceChangeReason ChangeHeroAbility = new ResourceChangeReason_ChangeHeroAbility();
		public static readonly ResourceChangeReason TransformHeroAbility = new ResourceChangeReason_TransformHeroAbility();
		public static readonly ResourceChangeReason LevelUpHeroAbility = new ResourceChangeReason_LevelUpHeroAbility();
		public static readonly ResourceChangeReason HeroSacrifice = new ResourceChangeReason_HeroSacrifice();
		/// <summary>
		/// The resource type and the resource are both text, while the discount and the amount are
		/// int.
		/// </summary>
		public static ResourceChangeReason ResourceSaleOffer(string resourceType, string discountGroup, int discount, string resource, int amount) { return new ResourceChangeReason_ResourceSaleOffer(resourceType, discountGroup, discount, resource, amount); }
		public static ResourceChangeReason ClanChestReward(int week, int points) { return new ResourceChangeReason_ClanChestReward(week, points); }
		public static readonly ResourceChangeReason LotteryReward = new ResourceChangeReason_LotteryReward();
		public static ResourceChangeReason LotteryReset(string tokenOrigin) { return new ResourceChangeReason_LotteryReset(tokenOrigin); }
		public static ResourceChangeReason LotteryRun(string tokenOrigin) { return new ResourceChangeReason_LotteryRun(tokenOrigin); }
		public static readonly ResourceChangeReason LotteryJackpotReward = new ResourceChangeReason_LotteryJackpotReward();
		public static readonly ResourceChangeReason HeroPartsCellBattle = new ResourceChangeReason_HeroPartsCellBattle();
		public static ResourceChangeReason ReturnReward(string id) { return new ResourceChangeReason_ReturnReward(id); }
		public static ResourceChangeReason StorageItemSold(string id) { return new ResourceChangeReason_StorageItemSold(id); }
		public static ResourceChangeReason InformantReset(string id) { return new ResourceChangeReason_InformantReset(id); }
		/// <summary>
		/// The HeadHunter cases share the uniqueClanHHId text, except HeadHunterEvent, which
		/// carries only a place.
		/// </summary>
		public static ResourceChangeReason HeadHunterMilestone(int id, string uniqueClanHHId) { return new ResourceChangeReason_HeadHunterMilestone(id, uniqueClanHHId); }
		public static ResourceChangeReason HeadHunterEvent(int place) { return new ResourceChangeReason_HeadHunterEvent(place); }
		public static ResourceChangeReason HeadHunterBaseAttack(string uniqueClanHHId, int score) { return new ResourceChangeReason_HeadHunterBaseAttack(uniqueClanHHId, score); }
		public static ResourceChangeReason HeadHunterNewOpponentSpeedUp(string uniqueClanHHId, int baseLevel) { return new ResourceChangeReason_HeadHunterNewOpponentSpeedUp(uniqueClanHHId, baseLevel); }
		/// <summary>
		/// The place and score are int; the competition id is text.
		/// </summary>
		public static ResourceChangeReason CompetitionReward(int place, int score, string competitionId) { return new ResourceChangeReason_CompetitionReward(place, score, competitionId); }
		public static ResourceChangeReason DuelCompetitionEnergy(int amount) { return new ResourceChangeReason_DuelCompetitionEnergy(amount); }
		public static readonly ResourceChangeReason VIPinsurance = new ResourceChangeReason_VIPinsurance();
		public static readonly ResourceChangeReason VIPreward = new ResourceChangeReason_VIPreward();
		public static readonly ResourceChangeReason VIPsafe = new ResourceChangeReason_VIPsafe();
		public static ResourceChangeReason SicarioExpired(string heroId) { return new ResourceChangeReason_SicarioExpired(heroId); }
		/// <summary>
		/// The last case, at position 109 of __hx_constructs, matching the base(109) call in its
		/// class.
		/// </summary>
		public static readonly ResourceChangeReason ClanReward = new ResourceChangeReason_ClanReward();
	}

	/// <summary>
	/// Case index 0.
	/// </summary>
	public sealed class ResourceChangeReason_MapItemBuildStart : ResourceChangeReason {
		/// <summary>
		/// The def id of the item the change was for. Like every case field it is readonly, because
		/// hash and equality depend on it.
		/// </summary>
		public readonly string defId;

		/// <summary>
		/// The item's new level, the second value in getParams.
		/// </summary>
		public readonly int newLvl;

		/// <summary>
		/// base(0) ties this class to __hx_constructs[0], "MapItemBuildStart".
		/// </summary>
		public ResourceChangeReason_MapItemBuildStart(string defId, int newLvl) : base(0) {
			this.defId = defId;
			this.newLvl = newLvl;
		}

		public override Array getParams() {
			// Values in field declaration order: MapItemBuildStart("hq", 3) gives ["hq", 3].
			return new Array(new object[]{this.defId, this.newLvl});
		}

		public override string getTag() {
			// Must equal the name at this class's index in __hx_constructs.
			return "MapItemBuildStart";
		}

		public override int GetHashCode() {
			// Mixes index 0 with the same values as getParams, so a build start and a build
			// speedup with equal values still hash differently through their indexes.
			return global::haxe.lang.Enum.paramsGetHashCode(0, new object[]{this.defId, this.newLvl});
		}

		public override bool Equals(object other) {
			ResourceChangeReason_MapItemBuildStart o = other as ResourceChangeReason_MapItemBuildStart;
			// Requires the same case class and every field equal by Type.enumEq. ("hq", 3) against
			// ("hq", 4) fails on newLvl, and a MapItemBuildSpeedup fails the as cast and returns
			// false.
			return ((object) (o) ) != null && global::haxe.root.Type.enumEq(this.defId, o.defId) && global::haxe.root.Type.enumEq(this.newLvl, o.newLvl);
		}
	}

	/// <summary>
	/// Case index 1.
	/// </summary>
	public sealed class ResourceChangeReason_MapItemBuildAbort : ResourceChangeReason {
		/// <summary>
		/// The only value this case holds; an abort carries no level.
		/// </summary>
		public readonly string defId;

		/// <summary>
		/// Index 1, the position of "MapItemBuildAbort" in __hx_constructs.
		/// </summary>
		public ResourceChangeReason_MapItemBuildAbort(string defId) : base(1) {
			this.defId = defId;
		}

		public override Array getParams() {
			// A one-element list, such as ["hq"].
			return new Array(new object[]{this.defId});
		}

		public override string getTag() {
			return "MapItemBuildAbort";
		}

		public override int GetHashCode() {
			// The hash comes from index 1 and defId; the same defId under MapItemBuildComplete is
			// hashed with index 3 instead.
			return global::haxe.lang.Enum.paramsGetHashCode(1, new object[]{this.defId});
		}

		public override bool Equals(object other) {
			ResourceChangeReason_MapItemBuildAbort o = other as ResourceChangeReason_MapItemBuildAbort;
			// A null argument or a different case fails the cast, so the result is false without
			// reading any field.
			return ((object) (o) ) != null && global::haxe.root.Type.enumEq(this.defId, o.defId);
		}
	}

	/// <summary>
	/// Case index 2.
	/// </summary>
	public sealed class ResourceChangeReason_MapItemBuildSpeedup : ResourceChangeReason {
		/// <summary>
		/// Same field set as MapItemBuildStart; only the index keeps the two apart.
		/// </summary>
		public readonly string defId;

		public readonly int newLvl;

		/// <summary>
		/// Index 2 follows the name order in __hx_constructs and must change with it.
		/// </summary>
		public ResourceChangeReason_MapItemBuildSpeedup(string defId, int newLvl) : base(2) {
			this.defId = defId;
			this.newLvl = newLvl;
		}

		public override Array getParams() {
			// Same order as the start case: def id, then new level.
			return new Array(new object[]{this.defId, this.newLvl});
		}

		public override string getTag() {
			// The tag and the index must agree, otherwise a case would be reported under the wrong
			// name.
			return "MapItemBuildSpeedup";
		}

		public override int GetHashCode() {
			// Index 2 makes this hash differ from a start with the same def id and level.
			return global::haxe.lang.Enum.paramsGetHashCode(2, new object[]{this.defId, this.newLvl});
		}

		public override bool Equals(object other) {
			ResourceChangeReason_MapItemBuildSpeedup o = other as ResourceChangeReason_MapItemBuildSpeedup;
			// Both fields must match: ("hq", 5) and ("hq", 6) are different speedups.
			return ((object) (o) ) != null && global::haxe.root.Type.enumEq(this.defId, o.defId) && global::haxe.root.Type.enumEq(this.newLvl, o.newLvl);
		}
	}

	/// <summary>
	/// Case index 3.
	/// </summary>
	public sealed class ResourceChangeReason_MapItemBuildComplete : ResourceChangeReason {
		/// <summary>
		/// Completion records only the def id; the level is not repeated here.
		/// </summary>
		public readonly string defId;

		/// <summary>
		/// Index 3, the position of "MapItemBuildComplete".
		/// </summary>
		public ResourceChangeReason_MapItemBuildComplete(string defId) : base(3) {
			this.defId = defId;
		}

		public override Array getParams() {
			// One element, the def id.
			return new Array(new object[]{this.defId});
		}

		public override string getTag() {
			return "MapItemBuildComplete";
		}

		public override int GetHashCode() {
			// Hashed from index 3 and the def id alone.
			return global::haxe.lang.Enum.paramsGetHashCode(3, new object[]{this.defId});
		}

		public override bool Equals(object other) {
			ResourceChangeReason_MapItemBuildComplete o = other as ResourceChangeReason_MapItemBuildComplete;
			// defId is compared through Type.enumEq, as every case field is.
			return ((object) (o) ) != null && global::haxe.root.Type.enumEq(this.defId, o.defId);
		}
	}

	/// <summary>
	/// Case index 4.
	/// </summary>
	public sealed class ResourceChangeReason_MapItemUpgradeStart : ResourceChangeReason {
		/// <summary>
		/// The def id of the item being upgraded.
		/// </summary>
		public readonly string defId;

		/// <summary>
		/// The level the upgrade leads to.
		/// </summary>
		public readonly int newLvl;

		/// <summary>
		/// Index 4 begins the upgrade cases, right after the four build cases.
		/// </summary>
		public ResourceChangeReason_MapItemUpgradeStart(string defId, int newLvl) : base(4) {
			this.defId = defId;
			this.newLvl = newLvl;
		}

		public override Array getParams() {
			// Def id first, then the level, as in the build start case.
			return new Array(new object[]{this.defId, this.newLvl});
		}

		public override string getTag() {
			return "MapItemUpgradeStart";
		}

		public override int GetHashCode() {
			// Same values as MapItemBuildStart but index 4, so upgrades and builds hash apart.
			return global::haxe.lang.Enum.paramsGetHashCode(4, new object[]{this.defId, this.newLvl});
		}

		public override bool Equals(object other) {
			ResourceChangeReason_MapItemUpgradeStart o = other as ResourceChangeReason_MapItemUpgradeStart;
			// Both fields must match, and a build case with the same values fails the as cast.
			return ((object) (o) ) != null && global::haxe.root.Type.enumEq(this.defId, o.defId) && global::haxe.root.Type.enumEq(this.newLvl, o.newLvl);
		}
	}

	/// <summary>
	/// Case index 5.
	/// </summary>
	public sealed class ResourceChangeReason_MapItemUpgradeInstant : ResourceChangeReason {
		public readonly string defId;

		/// <summary>
		/// The sale group the instant upgrade was bought under, the middle value of getParams.
		/// </summary>
		public readonly string saleGroup;

		public readonly int newLvl;

		/// <summary>
		/// Index 5; among the cases shown, this is the only map item case with a sale group.
		/// </summary>
		public ResourceChangeReason_MapItemUpgradeInstant(string defId, string saleGroup, int newLvl) : base(5) {
			this.defId = defId;
			this.saleGroup = saleGroup;
			this.newLvl = newLvl;
		}

		public override Array getParams() {
			// Three values in order: ("hq", "s1", 4) gives ["hq", "s1", 4].
			return new Array(new object[]{this.defId, this.saleGroup, this.newLvl});
		}

		public override string getTag() {
			// The name at position 5 of __hx_constructs.
			return "MapItemUpgradeInstant";
		}

		public override int GetHashCode() {
			// saleGroup takes part in the hash, so two upgrades differing only in it usually hash
			// apart.
			return global::haxe.lang.Enum.paramsGetHashCode(5, new object[]{this.defId, this.saleGroup, this.newLvl});
		}

		public override bool Equals(object other) {
			ResourceChangeReason_MapItemUpgradeInstant o = other as ResourceChangeReason_MapItemUpgradeInstant;
			// All three fields must match, so a different sale group makes the upgrades unequal.
			return ((object) (o) ) != null && global::haxe.root.Type.enumEq(this.defId, o.defId) && global::haxe.root.Type.enumEq(this.saleGroup, o.saleGroup) && global::haxe.root.Type.enumEq(this.newLvl, o.newLvl);
		}
	}

	/// <summary>
	/// Case index 6.
	/// </summary>
	public sealed class ResourceChangeReason_MapItemUpgradeAbort : ResourceChangeReason {
		/// <summary>
		/// An abort, like the build abort, holds only the def id.
		/// </summary>
		public readonly string defId;

		/// <summary>
		/// Index 6, the position of "MapItemUpgradeAbort".
		/// </summary>
		public ResourceChangeReason_MapItemUpgradeAbort(string defId) : base(6) {
			this.defId = defId;
		}

		public override Array getParams() {
			// One element, the def id.
			return new Array(new object[]{this.defId});
		}

		public override string getTag() {
			return "MapItemUpgradeAbort";
		}

		public override int GetHashCode() {
			// Hashed from index 6 and the def id; it differs from a build abort of the same item
			// through the index.
			return global::haxe.lang.Enum.paramsGetHashCode(6, new object[]{this.defId});
		}

		public override bool Equals(object other) {
			ResourceChangeReason_MapItemUpgradeAbort o = other as ResourceChangeReason_MapItemUpgradeAbort;
			// Only another upgrade abort with an equal def id compares equal.
			return ((object) (o) ) != null && global::haxe.root.Type.enumEq(this.defId, o.defId);
		}
	}

	/// <summary>
	/// Case index 109.
	/// </summary>
	public sealed class ResourceChangeReason_ClanReward : ResourceChangeReason {
		/// <summary>
		/// No fields: the single ClanReward instance is created with index 109 alone.
		/// </summary>
		public ResourceChangeReason_ClanReward() : base(109) {
		}

		public override string getTag() {
			// The tag matches __hx_constructs[109].
			return "ClanReward";
		}
	}
}
