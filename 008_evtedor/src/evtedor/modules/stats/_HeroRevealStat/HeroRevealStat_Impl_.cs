/*
 * Builds analytics event objects for hero reveals, location reskins and resource changes, each as
 * a dynamic object holding an event name, the player's user id and a params object. Each _new
 * reads player state from DataStorage.data.self and throws a HaxeException when no userId is found
 * there. It then fills params from its arguments and that state, and StatUtils adds player
 * resources and, for resource changes, clan data. ResourceChangeStat_Impl_ maps each
 * ResourceChangeReason variant, by its index, to a reason type, a sub type, an optional cohort
 * group and extra params fields. Its other static methods take an event already returned by _new
 * and write into that event's params.
 */
using System;



using System.Collections.Generic;

using haxe.lang;
using haxe.root;

namespace evtedor.modules.stats._HeroRevealStat {
	/// <summary>
	/// Holds only static members; _new returns a plain dynamic event object, not an instance of
	/// this class.
	/// </summary>
	public sealed class HeroRevealStat_Impl_ {
		
		private static global::System.Collections.Generic.Dictionary<string, int> kh;
		
		public HeroRevealStat_Impl_() {
		}
		
		
		/// <summary>
		/// Builds a heroReveal event whose params start with heroId, heroLevel, heroRank and two
		/// empty string slots. The reason branches overwrite those slots through the same field
		/// keys that Runtime.setField uses for reasonType and reasonSubType. The order matters:
		/// reason fields are set first, then the user id is checked, and player resources are added
		/// last.
		/// </summary>
		public static object _new(string heroId, object heroLevel, object heroRank, object reason, global::evtedor.core.DataStorage storage, PlayerModule player) {
			object result = new DynamicObject(new int[]{138734197, 607936670, 682615030, 783688490, 1495086790}, new object[]{heroId, string.Empty, string.Empty, heroLevel, heroRank}, new int[0], new double[0]);
			// The reason object is read as a one-key object: the name of its first field picks the
			// branch, and that field's value carries the details.
			string reasonKey = Runtime.toString(global::haxe.root.Reflect.fields(reason).__get(0));
			if (global::System.String.Equals(reasonKey, "chest")) {
				// For a chest reason, reasonType is the string form of the chest field's value, so
				// a chest value "gold" gives reasonType "gold".
				Runtime.setField(result, "reasonType", 607936670, (object) Runtime.toString(Runtime.getField(reason, "chest", 1169598145, true)));
			}
			else if (global::System.String.Equals(reasonKey, "lottery")) {
				Runtime.setField(result, "reasonType", 607936670, (object) "wheelLottery");
			}
			else if (global::System.String.Equals(reasonKey, "npcChain")) {
				// Only the npcChain branch reads a nested object. Its fields are copied under
				// different params names: eventId becomes reasonSubType, rewardValue becomes
				// cohortGroup, rewardType becomes sourceId and groupId becomes uniqueClanHHId.
				object chain = Runtime.getField(reason, "npcChain", 860273504, true);
				Runtime.setField(result, "reasonType", 607936670, (object) "NpcChain");
				Runtime.setField(result, "reasonSubType", 682615030, (object) Runtime.toString(Runtime.getField(chain, "eventId", 110805653, true)));
				Runtime.setField(result, "cohortGroup", 1213626314, (object) Runtime.toString(Runtime.getField(chain, "rewardValue", 1072103810, true)));
				Runtime.setField(result, "sourceId", 1722031510, (object) Runtime.toString(Runtime.getField(chain, "rewardType", 320871881, true)));
				Runtime.setField(result, "uniqueClanHHId", 950505986, (object) Runtime.toString(Runtime.getField(chain, "groupId", 116883706, true)));
			}
			else if (global::System.String.Equals(reasonKey, "videoOffer")) {
				Runtime.setField(result, "reasonType", 607936670, (object) "VideoOffer");
			}
			else {
				// An unknown reason key only logs a trace. reasonType and reasonSubType stay empty
				// strings and the event is still built and returned.
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "  ", ((double) (0) ), new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"_new", "evtedor.modules.stats._HeroRevealStat.HeroRevealStat_Impl_", "HeroRevealStat.hx"}, new int[]{1981972957}, new double[]{((double) (57) )}));
			}
			// If self is missing or its userId is null, the code below throws, so no event is
			// returned without a user id.
			object self = Runtime.getField(storage.data, "self", 1280347020, true);
			string userData = (self != null) ? Runtime.toString(Runtime.getField(self, "userId", 1106197254, true)) : null;
			global::System.String userId;
			if (userData != null) {
				userId = userData;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/stats/HeroRevealStat.hx:63: characters 26-57)");
			}
			// The reason data built above becomes the params field of the outer event, next to the
			// event name and the user id.
			object result1 = new DynamicObject(new int[]{1088435744, 1738964913, 1836776262}, new object[]{"heroReveal", userId, result}, new int[0], new double[0]);
			// Player resources go into params last, after every reason field, so they are added to
			// the finished params object.
			StatUtils.fillPlayerResources(Runtime.getField(result1, "params", 1836776262, true), storage, player);
			return result1;
		}
		
	}
}


namespace evtedor.modules.stats._LocationReskinStat {
	/// <summary>
	/// Holds only static members; _new returns a plain dynamic event object for a location reskin.
	/// </summary>
	public sealed class LocationReskinStat_Impl_ {
		
		public LocationReskinStat_Impl_() {
		}
		
		
		/// <summary>
		/// Builds a locationReskin event. Params hold the tournament league as a string, the given
		/// reason type and sub type, and three numbers: headquarters level + 1, current level + 1
		/// and player rating. Any missing stored value counts as 0 before the + 1. For example,
		/// headquarters 3, current level 0 and no rating give 4, 1 and 0.
		/// </summary>
		public static object _new(global::evtedor.core.DataStorage storage, global::evtedor.modules.player.CurrentLevelProvider levelProvider, global::System.String _reasonType, global::System.String _reasonSubType, global::System.String _reason) {
			// The userId check runs first, so a missing user id throws before any other state is
			// read.
			object self = Runtime.getField(storage.data, "self", 1280347020, true);
			string userData = (self != null) ? Runtime.toString(Runtime.getField(self, "userId", 1106197254, true)) : null;
			global::System.String userId;
			if (userData != null) {
				userId = userData;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/stats/LocationReskinStat.hx:23: characters 26-57)");
			}
			// self is looked up again before each group of fields. Every lookup reads the same
			// storage.data entry and then tolerates a missing self.
			self = Runtime.getField(storage.data, "self", 1280347020, true);
			object player = (self != null) ? Runtime.getField(self, "player", 934865761, true) : null;
			object rating;
			if (player != null) {
				rating = Runtime.getField(player, "rating", 998913053, true);
			}
			else {
				rating = null;
			}
			// getCurrentLevel appears to be zero-based here, since one is added before the value
			// is stored; level 0 is reported as 1.
			int idx = (levelProvider.getCurrentLevel() + 1);
			self = Runtime.getField(storage.data, "self", 1280347020, true);
			object v = (self != null) ? Runtime.getField(self, "tournament", 1585520105, true) : null;
			object league;
			if (v != null) {
				league = Runtime.getField_f(v, "league", 376426415, true);
			}
			else {
				league = null;
			}
			// League is stored as a string of its integer value. A missing tournament or league
			// gives "0", and league 2 gives "2".
			global::System.String league1 = global::haxe.root.Std.@string((object) ((league != null) ? Runtime.toInt(league) : 0));
			self = Runtime.getField(storage.data, "self", 1280347020, true);
			object levels = (self != null) ? Runtime.getField(self, "levels", 609205871, true) : null;
			object level = (levels != null) ? global::haxe.root.Reflect.field(levels, "headquarters") : null;
			object result = null;
			object ds = new DynamicObject(new int[]{376426415, 607936670, 682615030}, new object[]{league1, _reasonType, _reasonSubType}, new int[]{412912059, 473285433, 705660104}, new double[]{((double) (((level != null) ? Runtime.toInt(level) : 0) + 1) ), ((double) (idx) ), ((double) ((rating != null) ? Runtime.toInt(rating) : 0) )});
			result = new DynamicObject(new int[]{1088435744, 1738964913, 1836776262}, new object[]{"locationReskin", userId, ds}, new int[0], new double[0]);
			// The reason field is optional. It is written into params only when a non-null reason
			// string is passed, so callers passing null get no reason field at all.
			if (_reason != null) {
				Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "reason", 2090667972, (object) _reason);
			}
			return result;
		}
		
	}
}


namespace evtedor.modules.stats._ResourceChangeStat {
	/// <summary>
	/// Holds only static members; _new returns a resourceChange event, and the other methods write
	/// into an event built by _new.
	/// </summary>
	public sealed class ResourceChangeStat_Impl_ {
		
		public ResourceChangeStat_Impl_() {
		}
		
		
		/// <summary>
		/// Builds a resourceChange event in four passes over reason._hx_index. The first pass sets
		/// reasonType and the second sets subType. Next come the shared player fields, StatUtils
		/// resources and clan data. Then the cohortGroup pass and a per-variant pass add optional
		/// params fields. fillAbilityDiceData runs last, so it can see whether a count was set.
		/// </summary>
		public static object _new(global::evtedor.core.DataStorage storage, global::evtedor.modules.player.CurrentLevelProvider levelProvider, ResourceChangeReason reason, PlayerModule player, SubscriptionsModule subscriptionModule, double currentTime) {
			global::System.String reasonType;
			// Most variants report their constructor name as reasonType. Only BattleVictory and
			// ClanChestReward build a different value.
			switch(reason._hx_index) {
				case 40:
				{
					// A battle victory reports only "PvP" or "PvE", depending on the pvp flag. The
					// battle type goes into subType below.
					reasonType = (((ResourceChangeReason_BattleVictory) (reason) ).pvp ? ("PvP") : ("PvE"));
					break;
				}
				
				
				case 90:
				{
					// ClanChestReward joins the constructor name, week and points with
					// underscores; week 3 and points 150 give the constructor name followed by
					// "_3_150".
					reasonType = Runtime.concat(Runtime.concat(Runtime.concat(Runtime.concat(global::haxe.root.Type.enumConstructor(reason), "_"), Runtime.toString((object) ((ResourceChangeReason_ClanChestReward) (reason) ).week)), "_"), Runtime.toString((object) ((ResourceChangeReason_ClanChestReward) (reason) ).points));
					break;
				}
				
				
				default:
				{
					reasonType = global::haxe.root.Type.enumConstructor(reason);
					break;
				}
				
			}
			
			// Each index from 0 to 108 sets subType, either to a variant field or to an empty
			// string. Any index outside that range leaves subType null.
			global::System.String subType = null;
			switch(reason._hx_index) {
				case 0:
				{
					subType = ((ResourceChangeReason_MapItemBuildStart) (reason) ).defId;
					break;
				}
				
				
				case 1:
				{
					subType = ((ResourceChangeReason_MapItemBuildAbort) (reason) ).defId;
					break;
				}
				
				
				case 2:
				{
					subType = ((ResourceChangeReason_MapItemBuildSpeedup) (reason) ).defId;
					break;
				}
				
				
				case 3:
				{
					subType = ((ResourceChangeReason_MapItemBuildComplete) (reason) ).defId;
					break;
				}
				
				
				case 4:
				{
					subType = ((ResourceChangeReason_MapItemUpgradeStart) (reason) ).defId;
					break;
				}
				
				
				case 5:
				{
					subType = ((ResourceChangeReason_MapItemUpgradeInstant) (reason) ).defId;
					break;
				}
				
				
				case 6:
				{
					subType = ((ResourceChangeReason_MapItemUpgradeAbort) (reason) ).defId;
					break;
				}
				
				
				case 7:
				{
					subType = ((ResourceChangeReason_MapItemUpgradeSpeedup) (reason) ).defId;
					break;
				}
				
				
				case 8:
				{
					subType = ((ResourceChangeReason_MapItemUpgradeComplete) (reason) ).defId;
					break;
				}
				
				
				case 9:
				{
					subType = ((ResourceChangeReason_Production) (reason) ).defId;
					break;
				}
				
				
				case 10:
				{
					subType = ((ResourceChangeReason_ObstacleClear) (reason) ).defId;
					break;
				}
				
				
				case 11:
				{
					subType = ((ResourceChangeReason_AchievementCollect) (reason) ).achievementId;
					break;
				}
				
				
				case 12:
				{
					subType = ((ResourceChangeReason_UnitRecruitStart) (reason) ).unitId;
					break;
				}
				
				
				case 13:
				{
					subType = ((ResourceChangeReason_UnitRecruitInstant) (reason) ).unitId;
					break;
				}
				
				
				case 14:
				{
					subType = ((ResourceChangeReason_UnitRecruitAbort) (reason) ).unitId;
					break;
				}
				
				
				case 15:
				{
					subType = ((ResourceChangeReason_UnitRecruitSpeedup) (reason) ).unitId;
					break;
				}
				
				
				case 19:
				{
					subType = ((ResourceChangeReason_ResearchStart) (reason) ).id;
					break;
				}
				
				
				case 20:
				{
					subType = ((ResourceChangeReason_ResearchInstant) (reason) ).id;
					break;
				}
				
				
				case 21:
				{
					subType = ((ResourceChangeReason_ResearchAbort) (reason) ).id;
					break;
				}
				
				
				case 22:
				{
					subType = ((ResourceChangeReason_ResearchSpeedup) (reason) ).id;
					break;
				}
				
				
				case 23:
				{
					subType = ((ResourceChangeReason_ResearchComplete) (reason) ).id;
					break;
				}
				
				
				case 24:
				{
					subType = ((ResourceChangeReason_StartContract) (reason) ).id;
					break;
				}
				
				
				case 27:
				{
					subType = ((ResourceChangeReason_ContractSpeedUp) (reason) ).id;
					break;
				}
				
				
				case 28:
				{
					subType = ((ResourceChangeReason_ContractReward) (reason) ).id;
					break;
				}
				
				
				case 29:
				{
					subType = ((ResourceChangeReason_SkipMissionQuest) (reason) ).id;
					break;
				}
				
				
				case 30:
				{
					// Numeric variant fields such as refresh number, fuse, slot count, position,
					// id, place and amount go through Std.string, so subType is always a string or
					// null.
					subType = global::haxe.root.Std.@string((object) ((ResourceChangeReason_BlackMarketRefresh) (reason) ).refreshNumber);
					break;
				}
				
				
				case 31:
				{
					subType = ((ResourceChangeReason_BlackMarketBuying) (reason) ).id;
					break;
				}
				
				
				case 32:
				{
					subType = ((ResourceChangeReason_CraftStart) (reason) ).consumableId;
					break;
				}
				
				
				case 33:
				{
					subType = ((ResourceChangeReason_CraftSpeedup) (reason) ).consumableId;
					break;
				}
				
				
				case 34:
				{
					subType = ((ResourceChangeReason_CraftAbort) (reason) ).consumableId;
					break;
				}
				
				
				case 36:
				{
					subType = ((ResourceChangeReason_PaymentService) (reason) ).productId;
					break;
				}
				
				
				case 37:
				{
					subType = ((ResourceChangeReason_Offer) (reason) ).offerType;
					break;
				}
				
				
				case 40:
				{
					// For a battle victory, subType is the constructor name of the nested battle
					// type enum, not a plain field.
					subType = global::haxe.root.Type.enumConstructor(((ResourceChangeReason_BattleVictory) (reason) ).type);
					break;
				}
				
				
				case 42:
				{
					subType = ((ResourceChangeReason_CellOpen) (reason) ).cellId;
					break;
				}
				
				
				case 43:
				{
					subType = ((ResourceChangeReason_KeyItemRepairStart) (reason) ).cellId;
					break;
				}
				
				
				case 44:
				{
					subType = ((ResourceChangeReason_KeyItemRepairSpeedup) (reason) ).cellId;
					break;
				}
				
				
				case 46:
				{
					subType = ((ResourceChangeReason_ChestBuy) (reason) ).defId;
					break;
				}
				
				
				case 47:
				{
					subType = ((ResourceChangeReason_ChestOpen) (reason) ).defId;
					break;
				}
				
				
				case 48:
				{
					subType = ((ResourceChangeReason_QuestReward) (reason) ).questId;
					break;
				}
				
				
				case 49:
				{
					subType = global::haxe.root.Std.@string((object) ((ResourceChangeReason_HeroTombCollect) (reason) ).fuse);
					break;
				}
				
				
				case 50:
				{
					subType = ((ResourceChangeReason_NewHero) (reason) ).heroId;
					break;
				}
				
				
				case 51:
				{
					subType = ((ResourceChangeReason_SetSlotSkill) (reason) ).heroId;
					break;
				}
				
				
				case 52:
				{
					subType = ((ResourceChangeReason_HeroBoost) (reason) ).heroId;
					break;
				}
				
				
				case 54:
				{
					subType = ((ResourceChangeReason_ChangeRareSkill) (reason) ).oldSkill;
					break;
				}
				
				
				case 55:
				{
					subType = global::haxe.root.Std.@string((object) ((ResourceChangeReason_OpenSlotSkill) (reason) ).slotSkillsCount);
					break;
				}
				
				
				case 56:
				{
					subType = ((ResourceChangeReason_HeroFuse) (reason) ).heroId;
					break;
				}
				
				
				case 57:
				{
					subType = ((ResourceChangeReason_HeroDeathSpeedup) (reason) ).heroId;
					break;
				}
				
				
				case 58:
				{
					subType = ((ResourceChangeReason_ConsumableSpend) (reason) ).materialId;
					break;
				}
				
				
				case 59:
				{
					subType = ((ResourceChangeReason_BuffActivate) (reason) ).buffId;
					break;
				}
				
				
				case 61:
				{
					subType = global::haxe.root.Std.@string((object) ((ResourceChangeReason_Tournament) (reason) ).position);
					break;
				}
				
				
				case 63:
				{
					subType = ((ResourceChangeReason_VideoOfferReward) (reason) ).offerType;
					break;
				}
				
				
				case 73:
				{
					subType = ((ResourceChangeReason_ClanMapItemBuildSpeedup) (reason) ).defId;
					break;
				}
				
				
				case 74:
				{
					subType = ((ResourceChangeReason_ClanMapItemUpgradeSpeedup) (reason) ).defId;
					break;
				}
				
				
				case 76:
				{
					subType = ((ResourceChangeReason_PurchaseByGold) (reason) ).resType;
					break;
				}
				
				
				case 77:
				{
					subType = ((ResourceChangeReason_NpcChain) (reason) ).subType;
					break;
				}
				
				
				// These variants carry no sub-type value, so an empty string is reported instead
				// of null.
				case 16:
				case 17:
				case 18:
				case 25:
				case 26:
				case 35:
				case 38:
				case 39:
				case 41:
				case 45:
				case 53:
				case 60:
				case 62:
				case 64:
				case 65:
				case 66:
				case 67:
				case 68:
				case 69:
				case 70:
				case 71:
				case 72:
				case 75:
				case 78:
				case 79:
				case 80:
				case 81:
				case 85:
				case 86:
				case 87:
				case 88:
				case 90:
				case 91:
				case 94:
				case 95:
				case 101:
				case 102:
				case 105:
				case 106:
				case 107:
				{
					subType = ((string) (string.Empty) );
					break;
				}
				
				
				case 82:
				{
					subType = ((ResourceChangeReason_OfferWall) (reason) ).adsProvider;
					break;
				}
				
				
				case 83:
				{
					subType = ((ResourceChangeReason_ChangeHeroAbilitySlotType) (reason) ).heroId;
					break;
				}
				
				
				case 84:
				{
					subType = ((ResourceChangeReason_CreateRareHero) (reason) ).heroId;
					break;
				}
				
				
				case 89:
				{
					// ResourceSaleOffer joins resource and amount with an underscore; resource
					// "wood" with amount 500 gives "wood_500".
					subType = Runtime.concat(Runtime.concat(Runtime.concat(((string) (string.Empty) ), ((ResourceChangeReason_ResourceSaleOffer) (reason) ).resource), "_"), Runtime.toString((object) ((ResourceChangeReason_ResourceSaleOffer) (reason) ).amount));
					break;
				}
				
				
				case 92:
				{
					subType = ((ResourceChangeReason_LotteryReset) (reason) ).tokenOrigin;
					break;
				}
				
				
				case 93:
				{
					subType = ((ResourceChangeReason_LotteryRun) (reason) ).tokenOrigin;
					break;
				}
				
				
				case 96:
				{
					subType = ((ResourceChangeReason_ReturnReward) (reason) ).id;
					break;
				}
				
				
				case 97:
				{
					subType = ((ResourceChangeReason_StorageItemSold) (reason) ).id;
					break;
				}
				
				
				case 98:
				{
					subType = ((ResourceChangeReason_InformantReset) (reason) ).id;
					break;
				}
				
				
				case 99:
				{
					subType = global::haxe.root.Std.@string((object) ((ResourceChangeReason_HeadHunterMilestone) (reason) ).id);
					break;
				}
				
				
				case 100:
				{
					subType = global::haxe.root.Std.@string((object) ((ResourceChangeReason_HeadHunterEvent) (reason) ).place);
					break;
				}
				
				
				case 103:
				{
					subType = ((ResourceChangeReason_CompetitionReward) (reason) ).competitionId;
					break;
				}
				
				
				case 104:
				{
					subType = global::haxe.root.Std.@string((object) ((ResourceChangeReason_DuelCompetitionEnergy) (reason) ).amount);
					break;
				}
				
				
				case 108:
				{
					subType = ((ResourceChangeReason_SicarioExpired) (reason) ).heroId;
					break;
				}
				
			}
			
			// The active tier id for "narcosClub" at currentTime is stored as a number in params,
			// with -1 when there is no active tier.
			object activeTierId = subscriptionModule.getActiveSubscriptionTier("narcosClub", currentTime);
			object self = Runtime.getField(storage.data, "self", 1280347020, true);
			// A missing self or userId throws here. This happens after both reason switches and
			// before any params object exists.
			string userData = (self != null) ? Runtime.toString(Runtime.getField(self, "userId", 1106197254, true)) : null;
			global::System.String userId;
			if (userData != null) {
				userId = userData;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/stats/ResourceChangeStat.hx:189: characters 26-57)");
			}
			self = Runtime.getField(storage.data, "self", 1280347020, true);
			object playerData = (self != null) ? Runtime.getField(self, "player", 934865761, true) : null;
			object rating;
			if (playerData != null) {
				rating = Runtime.getField(playerData, "rating", 998913053, true);
			}
			else {
				rating = null;
			}
			int idx = (levelProvider.getCurrentLevel() + 1);
			self = Runtime.getField(storage.data, "self", 1280347020, true);
			object v = (self != null) ? Runtime.getField(self, "tournament", 1585520105, true) : null;
			object league;
			if (v != null) {
				league = Runtime.getField_f(v, "league", 376426415, true);
			}
			else {
				league = null;
			}
			global::System.String league1 = global::haxe.root.Std.@string((object) ((league != null) ? Runtime.toInt(league) : 0));
			self = Runtime.getField(storage.data, "self", 1280347020, true);
			object levels = (self != null) ? Runtime.getField(self, "levels", 609205871, true) : null;
			object level = (levels != null) ? global::haxe.root.Reflect.field(levels, "headquarters") : null;
			object result = null;
			// reasonAr starts as an empty dynamic object; nothing in this method adds fields to
			// it.
			object reasonAr = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			// Params carry the league string, reasonType, subType and the empty reasonAr. Four
			// numbers follow: headquarters level + 1, current level + 1, rating (0 when missing)
			// and the subscription tier (-1 when missing).
			object ds = new DynamicObject(new int[]{376426415, 607936670, 682615030, 925862506}, new object[]{league1, reasonType, subType, reasonAr}, new int[]{412912059, 473285433, 705660104, 772865650}, new double[]{((double) (((level != null) ? Runtime.toInt(level) : 0) + 1) ), ((double) (idx) ), ((double) ((rating != null) ? Runtime.toInt(rating) : 0) ), ((double) ((activeTierId != null) ? Runtime.toInt(activeTierId) : -1) )});
			object ev = ((object) (ds) );
			// The outer event keeps the reason enum value itself next to the event name, user id
			// and params.
			result = new DynamicObject(new int[]{1088435744, 1738964913, 1836776262, 2090667972}, new object[]{"resourceChange", userId, ev, reason}, new int[0], new double[0]);
			// Resources and clan data are written before the reason-specific fields. All later
			// setField calls therefore act on a params object that already holds them.
			StatUtils.fillPlayerResources(Runtime.getField(result, "params", 1836776262, true), storage, player);
			StatUtils.fillClanData(Runtime.getField(result, "params", 1836776262, true), storage);
			global::System.String cohortGroup;
			// Only sale-related variants and NpcChain supply a cohort group. All others give null,
			// and no cohortGroup field is written.
			switch(reason._hx_index) {
				case 5:
				{
					cohortGroup = ((ResourceChangeReason_MapItemUpgradeInstant) (reason) ).saleGroup;
					break;
				}
				
				
				case 19:
				{
					cohortGroup = ((ResourceChangeReason_ResearchStart) (reason) ).saleGroup;
					break;
				}
				
				
				case 20:
				{
					cohortGroup = ((ResourceChangeReason_ResearchInstant) (reason) ).saleGroup;
					break;
				}
				
				
				case 46:
				{
					cohortGroup = ((ResourceChangeReason_ChestBuy) (reason) ).saleGroup;
					break;
				}
				
				
				case 53:
				{
					cohortGroup = ((ResourceChangeReason_ChangeSlotSkill) (reason) ).saleGroup;
					break;
				}
				
				
				case 77:
				{
					// For NpcChain the cohort group comes from its value field. ResourceSaleOffer
					// uses discountGroup instead of saleGroup.
					cohortGroup = ((ResourceChangeReason_NpcChain) (reason) ).value;
					break;
				}
				
				
				case 89:
				{
					cohortGroup = ((ResourceChangeReason_ResourceSaleOffer) (reason) ).discountGroup;
					break;
				}
				
				
				default:
				{
					cohortGroup = null;
					break;
				}
				
			}
			
			if (cohortGroup != null) {
				Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "cohortGroup", 1213626314, (object) cohortGroup);
			}
			// Adds the per-variant fields. Map-item variants add buildingLevel from newLvl,
			// research variants add newLevel, and the remaining listed variants add quest, hero,
			// score, position or clan hunt fields. Unlisted variants add nothing.
			switch(reason._hx_index) {
				case 0:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "buildingLevel", 693845616, (object) ((ResourceChangeReason_MapItemBuildStart) (reason) ).newLvl);
					break;
				}
				
				
				case 2:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "buildingLevel", 693845616, (object) ((ResourceChangeReason_MapItemBuildSpeedup) (reason) ).newLvl);
					break;
				}
				
				
				case 4:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "buildingLevel", 693845616, (object) ((ResourceChangeReason_MapItemUpgradeStart) (reason) ).newLvl);
					break;
				}
				
				
				case 5:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "buildingLevel", 693845616, (object) ((ResourceChangeReason_MapItemUpgradeInstant) (reason) ).newLvl);
					break;
				}
				
				
				case 7:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "buildingLevel", 693845616, (object) ((ResourceChangeReason_MapItemUpgradeSpeedup) (reason) ).newLvl);
					break;
				}
				
				
				case 19:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "newLevel", 363682052, (object) ((ResourceChangeReason_ResearchStart) (reason) ).newLevel);
					break;
				}
				
				
				case 20:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "newLevel", 363682052, (object) ((ResourceChangeReason_ResearchInstant) (reason) ).newLevel);
					break;
				}
				
				
				case 21:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "newLevel", 363682052, (object) ((ResourceChangeReason_ResearchAbort) (reason) ).newLevel);
					break;
				}
				
				
				case 22:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "newLevel", 363682052, (object) ((ResourceChangeReason_ResearchSpeedup) (reason) ).newLevel);
					break;
				}
				
				
				case 23:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "newLevel", 363682052, (object) ((ResourceChangeReason_ResearchComplete) (reason) ).newLevel);
					break;
				}
				
				
				case 29:
				{
					// For a skipped mission, questId and difficulty are written only when
					// non-null, but count is always written. fillAbilityDiceData then leaves count
					// unchanged.
					global::System.String difficulty = ((ResourceChangeReason_SkipMissionQuest) (reason) ).difficulty;
					global::System.String id = ((ResourceChangeReason_SkipMissionQuest) (reason) ).id;
					if (id != null) {
						Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "questId", 378472541, (object) id);
					}
					
					if (difficulty != null) {
						Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "difficulty", 1200508475, (object) Runtime.concat("", difficulty));
					}
					
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "count", 1248019663, (object) ((ResourceChangeReason_SkipMissionQuest) (reason) ).count);
					break;
				}
				
				
				case 54:
				{
					// ChangeRareSkill reports the rare hero definition as heroId, and its heroFuse
					// as heroRank.
					global::System.String heroDef = ((ResourceChangeReason_ChangeRareSkill) (reason) ).rareHeroDef;
					if (heroDef != null) {
						Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "heroId", 138734197, (object) Runtime.concat("", heroDef));
					}
					
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "heroLevel", 783688490, (object) ((ResourceChangeReason_ChangeRareSkill) (reason) ).heroLevel);
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "heroRank", 1495086790, (object) ((ResourceChangeReason_ChangeRareSkill) (reason) ).heroFuse);
					break;
				}
				
				
				case 61:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "position", 1257939113, (object) ((ResourceChangeReason_Tournament) (reason) ).position);
					break;
				}
				
				
				case 68:
				{
					int newLvl = ((ResourceChangeReason_TalentUpgrade) (reason) ).newLvl;
					int oldLevel = ((ResourceChangeReason_TalentUpgrade) (reason) ).oldLevel;
					// talentId joins the talent id with the old level; id "t1", old level 2 and
					// new level 3 give "t1_2" and newLevel 3. When old and new levels are equal,
					// newLevel is not written.
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "talentId", 1267663335, (object) Runtime.concat(Runtime.concat(Runtime.concat(((string) (string.Empty) ), ((ResourceChangeReason_TalentUpgrade) (reason) ).id), "_"), Runtime.toString((object) oldLevel)));
					if (oldLevel != newLvl) {
						Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "newLevel", 363682052, (object) newLvl);
					}
					
					break;
				}
				
				
				case 77:
				{
					// Each NpcChain field is copied only when non-null. eventId is written as
					// defId and score as userScore, so absent values leave no params field.
					global::System.String uniqueClanHHId = ((ResourceChangeReason_NpcChain) (reason) ).groupId;
					global::System.String questId = ((ResourceChangeReason_NpcChain) (reason) ).questId;
					global::System.String difficulty = ((ResourceChangeReason_NpcChain) (reason) ).difficulty;
					global::System.String stage = ((ResourceChangeReason_NpcChain) (reason) ).stage;
					object score = ((object) (((ResourceChangeReason_NpcChain) (reason) ).score) );
					global::System.String defId = ((ResourceChangeReason_NpcChain) (reason) ).eventId;
					if (defId != null) {
						Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "defId", 1461859584, (object) defId);
					}
					
					if (score != null) {
						Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "userScore", 581705991, score);
					}
					
					if (stage != null) {
						Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "stage", 67857086, (object) stage);
					}
					
					if (difficulty != null) {
						Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "difficulty", 1200508475, (object) Runtime.concat("", difficulty));
					}
					
					if (questId != null) {
						Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "questId", 378472541, (object) questId);
					}
					
					if (uniqueClanHHId != null) {
						Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "uniqueClanHHId", 950505986, (object) uniqueClanHHId);
					}
					
					break;
				}
				
				
				case 89:
				{
					int discount = ((ResourceChangeReason_ResourceSaleOffer) (reason) ).discount;
					// A positive discount is stored under stage as a string, so discount 20 gives
					// stage "20". A zero or negative discount writes nothing.
					if (discount > 0) {
						Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "stage", 67857086, (object) global::haxe.root.Std.@string((object) discount));
					}
					
					break;
				}
				
				
				case 99:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "uniqueClanHHId", 950505986, (object) ((ResourceChangeReason_HeadHunterMilestone) (reason) ).uniqueClanHHId);
					break;
				}
				
				
				case 101:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "uniqueClanHHId", 950505986, (object) ((ResourceChangeReason_HeadHunterBaseAttack) (reason) ).uniqueClanHHId);
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "userScore", 581705991, (object) ((ResourceChangeReason_HeadHunterBaseAttack) (reason) ).score);
					break;
				}
				
				
				case 102:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "uniqueClanHHId", 950505986, (object) ((ResourceChangeReason_HeadHunterNewOpponentSpeedUp) (reason) ).uniqueClanHHId);
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "baseLevel", 38256563, (object) ((ResourceChangeReason_HeadHunterNewOpponentSpeedUp) (reason) ).baseLevel);
					break;
				}
				
				
				case 103:
				{
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "position", 1257939113, (object) ((ResourceChangeReason_CompetitionReward) (reason) ).place);
					Runtime.setField(Runtime.getField(result, "params", 1836776262, true), "userScore", 581705991, (object) ((ResourceChangeReason_CompetitionReward) (reason) ).score);
					break;
				}
				
				
				default:
				{
					break;
				}
				
			}
			
			// This must stay after the per-variant switch, because it fills count only when no
			// variant has already set it.
			fillAbilityDiceData(result, storage);
			return result;
		}
		
		
		/// <summary>
		/// Fills params.count only when it is still null. The value is the player's abilityDice
		/// count from heroBoostConsumables, or 0 when self, the consumables or the entry is
		/// missing. A count set earlier, as for a skipped mission, is kept.
		/// </summary>
		public static void fillAbilityDiceData(object this1, global::evtedor.core.DataStorage storage) {
			if (Runtime.getField(Runtime.getField(this1, "params", 1836776262, true), "count", 1248019663, true) == null) {
				object self = Runtime.getField(storage.data, "self", 1280347020, true);
				object boosted = (self != null) ? Runtime.getField(self, "heroBoostConsumables", 758636583, true) : null;
				object v = (boosted != null) ? global::haxe.root.Reflect.field(boosted, "abilityDice") : null;
				Runtime.setField(Runtime.getField(this1, "params", 1836776262, true), "count", 1248019663, (object) ((v != null) ? Runtime.toInt(v) : 0));
			}
			
		}
		
		
		/// <summary>
		/// Sets uniqueClanWarId in the event's params. Calling it again replaces the earlier value.
		/// </summary>
		public static void setClanWarId(object this1, global::System.String id) {
			Runtime.setField(Runtime.getField(this1, "params", 1836776262, true), "uniqueClanWarId", 228605468, (object) id);
		}
		
		
		/// <summary>
		/// Forwards to StatUtils.spendItem with the event's params. this1 must be an event built by
		/// _new, so that a params field exists.
		/// </summary>
		public static void spendItem(object this1, global::System.String itemName, global::System.String itemType, int amount) {
			StatUtils.spendItem(Runtime.getField(this1, "params", 1836776262, true), itemName, itemType, amount);
		}
		
		
		/// <summary>
		/// Forwards to StatUtils.receiveItem with the event's params object, which it passes along
		/// unchanged.
		/// </summary>
		public static void receiveItem(object this1, global::System.String itemName, global::System.String itemType, int amount) {
			StatUtils.receiveItem(Runtime.getField(this1, "params", 1836776262, true), itemName, itemType, amount);
		}
		
		
		/// <summary>
		/// Forwards to StatUtils.spendResource with the event's params; the resource name and
		/// amount are passed through unchanged.
		/// </summary>
		public static void spendResource(object this1, global::System.String res, int amount) {
			StatUtils.spendResource(Runtime.getField(this1, "params", 1836776262, true), res, amount);
		}
		
		
		/// <summary>
		/// Forwards to StatUtils.receiveResource with the event's params; the resource name and
		/// amount are passed through unchanged.
		/// </summary>
		public static void receiveResource(object this1, global::System.String res, int amount) {
			StatUtils.receiveResource(Runtime.getField(this1, "params", 1836776262, true), res, amount);
		}
		
	}
}
