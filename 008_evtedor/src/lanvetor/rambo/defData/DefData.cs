/*
 * Turns one raw definitions object into typed lookups, all read once in the constructor. Each
 * known key is checked with hasField. When present, it becomes a string-keyed dictionary, an
 * int-keyed dictionary, an array or a single settings object, and every nested entry is built on
 * the spot by its own def constructor. Missing keys leave their fields null, so any getter may
 * return null. There is no Dispatch and no event: getters hand out the stored instances, so a
 * change made through one is seen by every reader.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The game definitions the client reads, by kind: each kind is there when the defs have it.
	/// </summary>
	public class DefData
	{
		/// <summary>
		/// The blocks are independent and none reads a field set by another, so their order does
		/// not matter. Any nested constructor that throws stops the whole build, and no DefData is
		/// produced.
		/// </summary>
		public DefData(object value)
		{
			// Each block tests only that the key exists. When it does not, the field keeps its
			// default of null and nothing is thrown. When it does, its value goes to the converter
			// whatever it holds.
			if (global::haxe.root.Reflect.hasField(value, "heroes"))
			{
				// Keys are copied unchanged and each value gets its own HeroDef built from that
				// raw entry. For example, a raw heroes object with keys a and b gives a two-entry
				// dictionary in which heroes["a"] is made from the a entry. Indexing with any
				// other key throws KeyNotFoundException, so uncertain lookups should use
				// TryGetValue.
				this._heroes = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.HeroDef>(global::haxe.lang.Runtime.getField(value, "heroes", 138740456, true), (k) => k, (v) => new global::lanvetor.rambo.defData.HeroDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "mapItems"))
			{
				// Unlike the other maps, values come from ChildClassFactory, which is given the
				// name lanvetor.rambo.defData.MapItemDef and the raw entry. Whatever it returns is
				// cast to MapItemDef, so an object of an unrelated type makes the cast throw
				// InvalidCastException and aborts the constructor, while a null result becomes a
				// null entry.
				this._mapItems = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.MapItemDef>(global::haxe.lang.Runtime.getField(value, "mapItems", 961485764, true), (k) => k, (v) => ((global::lanvetor.rambo.defData.MapItemDef) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.MapItemDef", v)) ));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "units"))
			{
				// The key converter is the identity, so no trimming or case change happens on the
				// way in; lookups must use the keys exactly as the source spells them.
				this._units = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.UnitDef>(global::haxe.lang.Runtime.getField(value, "units", 652700015, true), (k) => k, (v) => new global::lanvetor.rambo.defData.UnitDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "chests"))
			{
				this._chests = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.ChestDef>(global::haxe.lang.Runtime.getField(value, "chests", 974865042, true), (k) => k, (v) => new global::lanvetor.rambo.defData.ChestDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroBoostConsumables"))
			{
				this._heroBoostConsumables = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.HeroBoostConsumableDef>(global::haxe.lang.Runtime.getField(value, "heroBoostConsumables", 758636583, true), (k) => k, (v) => new global::lanvetor.rambo.defData.HeroBoostConsumableDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroAbilityCards"))
			{
				this._heroAbilityCards = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.HeroAbilityCardDef>(global::haxe.lang.Runtime.getField(value, "heroAbilityCards", 143020467, true), (k) => k, (v) => new global::lanvetor.rambo.defData.HeroAbilityCardDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "npcChains"))
			{
				// This is a single object, not a map: one NpcChains is built from the whole raw
				// value. When the key is absent, npcChains stays null rather than holding
				// defaults, so code reading its members must check for null first.
				this._npcChains = new global::lanvetor.rambo.defData.NpcChains(global::haxe.lang.Runtime.getField(value, "npcChains", 714946835, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clan"))
			{
				this._clan = new global::lanvetor.rambo.defData.ClanDef(global::haxe.lang.Runtime.getField(value, "clan", 1103259606, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "commonVariables"))
			{
				this._commonVariables = new global::lanvetor.rambo.defData.CommonVariablesDef(global::haxe.lang.Runtime.getField(value, "commonVariables", 1553125388, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroSkills"))
			{
				// heroSkills is a map built per entry. skillSlotsSettings further down is one
				// separate object read from its own key, so each needs its own null check.
				this._heroSkills = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.HeroSkillDef>(global::haxe.lang.Runtime.getField(value, "heroSkills", 1761422684, true), (k) => k, (v) => new global::lanvetor.rambo.defData.HeroSkillDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "products"))
			{
				this._products = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.ProductDef>(global::haxe.lang.Runtime.getField(value, "products", 1307662948, true), (k) => k, (v) => new global::lanvetor.rambo.defData.ProductDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "workshopAbilitiesUpgradeSettings"))
			{
				this._workshopAbilitiesUpgradeSettings = new global::lanvetor.rambo.defData.WorkshopAbilitiesUpgradeSettings(global::haxe.lang.Runtime.getField(value, "workshopAbilitiesUpgradeSettings", 519725662, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "tournament"))
			{
				this._tournament = new global::lanvetor.rambo.defData.TournamentDef(global::haxe.lang.Runtime.getField(value, "tournament", 1585520105, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "subscriptions"))
			{
				this._subscriptions = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.SubscriptionDef>(global::haxe.lang.Runtime.getField(value, "subscriptions", 182336182, true), (k) => k, (v) => new global::lanvetor.rambo.defData.SubscriptionDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroFuses"))
			{
				// Arrays come from DataConvert.array, with one HeroFuseLevelDef built per raw
				// element. There are no keys, so entries are reached only by index.
				this._heroFuses = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.HeroFuseLevelDef>(global::haxe.lang.Runtime.getField(value, "heroFuses", 1155517272, true), (v) => new global::lanvetor.rambo.defData.HeroFuseLevelDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroExpertiseLevels"))
			{
				// heroExpertiseLevels is an array read from its own key, separate from
				// expertiseSettings below. Either may be present without the other.
				this._heroExpertiseLevels = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.ExpertiseLevelDef>(global::haxe.lang.Runtime.getField(value, "heroExpertiseLevels", 1465160454, true), (v) => new global::lanvetor.rambo.defData.ExpertiseLevelDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "playerLevelsTable"))
			{
				// A position in this array is the only handle on an entry. For example, with three
				// raw elements the valid indexes are 0 to 2, and any other index throws
				// IndexOutOfRangeException.
				this._playerLevelsTable = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.PlayerLevelDef>(global::haxe.lang.Runtime.getField(value, "playerLevelsTable", 640798014, true), (v) => new global::lanvetor.rambo.defData.PlayerLevelDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "actions"))
			{
				this._actions = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.ActionDef>(global::haxe.lang.Runtime.getField(value, "actions", 1731068925, true), (k) => k, (v) => new global::lanvetor.rambo.defData.ActionDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "globalMap"))
			{
				this._globalMap = new global::lanvetor.rambo.defData.GlobalMapDef(global::haxe.lang.Runtime.getField(value, "globalMap", 1487753465, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "baseSkins"))
			{
				this._baseSkins = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.BaseSkinDef>(global::haxe.lang.Runtime.getField(value, "baseSkins", 235094405, true), (k) => k, (v) => new global::lanvetor.rambo.defData.BaseSkinDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "troopsTemplates"))
			{
				this._troopsTemplates = new global::lanvetor.rambo.defData.TroopsTemplatesDef(global::haxe.lang.Runtime.getField(value, "troopsTemplates", 1793287960, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "skillSlotsSettings"))
			{
				this._skillSlotsSettings = new global::lanvetor.rambo.defData.SkillSlotsSettings(global::haxe.lang.Runtime.getField(value, "skillSlotsSettings", 814721639, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "informersEvent"))
			{
				this._informersEvent = new global::lanvetor.rambo.defData.InformersEventDef(global::haxe.lang.Runtime.getField(value, "informersEvent", 1877541757, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "battleModifiers"))
			{
				this._battleModifiers = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.BattleModifier>(global::haxe.lang.Runtime.getField(value, "battleModifiers", 1729610980, true), (k) => k, (v) => new global::lanvetor.rambo.defData.BattleModifier(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "offerSettings"))
			{
				this._offerSettings = new global::lanvetor.rambo.defData.OfferSettingsDef(global::haxe.lang.Runtime.getField(value, "offerSettings", 2066487967, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "expertiseSettings"))
			{
				this._expertiseSettings = new global::lanvetor.rambo.defData.ExpertiseSettings(global::haxe.lang.Runtime.getField(value, "expertiseSettings", 982382228, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "events"))
			{
				// These are EventParameters values keyed by id. No C# event is involved, and
				// nothing here is raised when the map changes.
				this._events = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.EventParameters>(global::haxe.lang.Runtime.getField(value, "events", 376065817, true), (k) => k, (v) => new global::lanvetor.rambo.defData.EventParameters(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "statues"))
			{
				this._statues = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.StatueDef>(global::haxe.lang.Runtime.getField(value, "statues", 913201359, true), (k) => k, (v) => new global::lanvetor.rambo.defData.StatueDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "freeChestSettings"))
			{
				// freeChestSettings and renameSettings below use the types
				// DefData_freeChestSettings and DefData_renameSettings. Like every single object
				// here, each is made only when its key is present.
				this._freeChestSettings = new global::lanvetor.rambo.defData.DefData_freeChestSettings(global::haxe.lang.Runtime.getField(value, "freeChestSettings", 552353912, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "renameSettings"))
			{
				this._renameSettings = new global::lanvetor.rambo.defData.DefData_renameSettings(global::haxe.lang.Runtime.getField(value, "renameSettings", 1217073793, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "competitions"))
			{
				this._competitions = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.CompetitionDef>(global::haxe.lang.Runtime.getField(value, "competitions", 1796990164, true), (k) => k, (v) => new global::lanvetor.rambo.defData.CompetitionDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "ads"))
			{
				this._ads = new global::lanvetor.rambo.defData.AdsDef(global::haxe.lang.Runtime.getField(value, "ads", 4846128, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "activatedFeatures"))
			{
				this._activatedFeatures = new global::lanvetor.rambo.defData.ActivatedFeaturesDef(global::haxe.lang.Runtime.getField(value, "activatedFeatures", 643859310, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "npcBases"))
			{
				// npcBases is a flat string-keyed map. hhBases further down puts an int-keyed
				// level above a map of this shape.
				this._npcBases = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.NpcBaseDef>(global::haxe.lang.Runtime.getField(value, "npcBases", 458050977, true), (k) => k, (v) => new global::lanvetor.rambo.defData.NpcBaseDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lotteries"))
			{
				this._lotteries = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.LotteryDef>(global::haxe.lang.Runtime.getField(value, "lotteries", 1996120359, true), (k) => k, (v) => new global::lanvetor.rambo.defData.LotteryDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "locations"))
			{
				this._locations = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.LocationDef>(global::haxe.lang.Runtime.getField(value, "locations", 945422494, true), (k) => k, (v) => new global::lanvetor.rambo.defData.LocationDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "achievements"))
			{
				this._achievements = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.AchievementDef>(global::haxe.lang.Runtime.getField(value, "achievements", 107716900, true), (k) => k, (v) => new global::lanvetor.rambo.defData.AchievementDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "advices"))
			{
				this._advices = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.AdviceDef>(global::haxe.lang.Runtime.getField(value, "advices", 1951229563, true), (v) => new global::lanvetor.rambo.defData.AdviceDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "temporaryBuffCellSettings"))
			{
				this._temporaryBuffCellSettings = new global::lanvetor.rambo.defData.TemporaryBuffCellSettingsDef(global::haxe.lang.Runtime.getField(value, "temporaryBuffCellSettings", 20523721, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "perkTypes"))
			{
				this._perkTypes = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.PerkTypeDef>(global::haxe.lang.Runtime.getField(value, "perkTypes", 1430017195, true), (k) => k, (v) => new global::lanvetor.rambo.defData.PerkTypeDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanDonateLevels"))
			{
				this._clanDonateLevels = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.ClanDonateLevelDef>(global::haxe.lang.Runtime.getField(value, "clanDonateLevels", 782466612, true), (v) => new global::lanvetor.rambo.defData.ClanDonateLevelDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanPerksTrees"))
			{
				// This is the only value type taken from the lanvetor.model namespace rather than
				// defData; it is still built per entry with the key copied unchanged.
				this._clanPerksTrees = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.model.ClanPerksTreeDef>(global::haxe.lang.Runtime.getField(value, "clanPerksTrees", 1311026886, true), (k) => k, (v) => new global::lanvetor.model.ClanPerksTreeDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "invites"))
			{
				this._invites = new global::lanvetor.rambo.defData.InvitesDef(global::haxe.lang.Runtime.getField(value, "invites", 1083678346, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "headhunting"))
			{
				this._headhunting = new global::lanvetor.rambo.defData.ClanHeadhuntingSettingsDef(global::haxe.lang.Runtime.getField(value, "headhunting", 1282690319, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "hhBases"))
			{
				// Two levels: outer keys are parsed with Std.parseInt and converted to int, and
				// inner keys stay strings, each with its own HhBaseDef. For example, a raw entry 2
				// holding x gives hhBases[2]["x"]. The outer source keys must be numeric text; 07
				// and 7 both parse to 7 and so land on the same int key.
				this._hhBases = global::lanvetor.DataConvert.dictionary<int, global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HhBaseDef>>(global::haxe.lang.Runtime.getField(value, "hhBases", 985488418, true), (k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.HhBaseDef>(v, (k) => k, (v) => new global::lanvetor.rambo.defData.HhBaseDef(v)));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanChest"))
			{
				this._clanChest = new global::lanvetor.rambo.defData.ClanChestSettingsDef(global::haxe.lang.Runtime.getField(value, "clanChest", 1248560907, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanWar"))
			{
				// ClanWarDef comes from the clanData namespace, but it is built and stored like
				// the other single objects.
				this._clanWar = new global::lanvetor.rambo.clanData.ClanWarDef(global::haxe.lang.Runtime.getField(value, "clanWar", 1714289394, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rareHeroesSettings"))
			{
				this._rareHeroesSettings = new global::lanvetor.rambo.defData.RareHeroesSettings(global::haxe.lang.Runtime.getField(value, "rareHeroesSettings", 1002324141, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroAbilitySetBonuses"))
			{
				// heroAbilitySetBonuses and heroAbilityEffects below are separate maps from
				// separate keys. Either can exist without the other, so code using both must
				// handle each being null on its own.
				this._heroAbilitySetBonuses = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.HeroAbilitySetBonusDef>(global::haxe.lang.Runtime.getField(value, "heroAbilitySetBonuses", 320984635, true), (k) => k, (v) => new global::lanvetor.rambo.defData.HeroAbilitySetBonusDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroAbilityEffects"))
			{
				this._heroAbilityEffects = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.HeroAbilityEffectDef>(global::haxe.lang.Runtime.getField(value, "heroAbilityEffects", 1590075858, true), (k) => k, (v) => new global::lanvetor.rambo.defData.HeroAbilityEffectDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroBoostLevels"))
			{
				// heroBoostLevels is an array read by index, separate from the
				// heroBoostConsumables map above, which is looked up by id.
				this._heroBoostLevels = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.HeroBoostDef>(global::haxe.lang.Runtime.getField(value, "heroBoostLevels", 1491641368, true), (v) => new global::lanvetor.rambo.defData.HeroBoostDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "craftBlueprints"))
			{
				// Each blueprint goes through the CraftBlueprintDef constructor, which reads its
				// own keys as optional. A blueprint entry with no cost key therefore has a null
				// cost even though the blueprint itself is present.
				this._craftBlueprints = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.CraftBlueprintDef>(global::haxe.lang.Runtime.getField(value, "craftBlueprints", 569295488, true), (k) => k, (v) => new global::lanvetor.rambo.defData.CraftBlueprintDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "mapSlots"))
			{
				// mapSlots uses a plain MapSlotDef constructor per entry, unlike mapItems, which
				// goes through the factory and a cast.
				this._mapSlots = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.MapSlotDef>(global::haxe.lang.Runtime.getField(value, "mapSlots", 1980682361, true), (k) => k, (v) => new global::lanvetor.rambo.defData.MapSlotDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "buffs"))
			{
				this._buffs = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.BuffDef>(global::haxe.lang.Runtime.getField(value, "buffs", 988319552, true), (k) => k, (v) => new global::lanvetor.rambo.defData.BuffDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "unitMutators"))
			{
				this._unitMutators = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.UnitMutatorDef>(global::haxe.lang.Runtime.getField(value, "unitMutators", 499058165, true), (k) => k, (v) => new global::lanvetor.rambo.defData.UnitMutatorDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "missions"))
			{
				this._missions = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.MissionDef>(global::haxe.lang.Runtime.getField(value, "missions", 1621328551, true), (k) => k, (v) => new global::lanvetor.rambo.defData.MissionDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "productValues"))
			{
				this._productValues = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.ProductValueDef>(global::haxe.lang.Runtime.getField(value, "productValues", 735671409, true), (k) => k, (v) => new global::lanvetor.rambo.defData.ProductValueDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "dailyRewardsChain"))
			{
				this._dailyRewardsChain = new global::lanvetor.rambo.defData.DailyRewardsChain(global::haxe.lang.Runtime.getField(value, "dailyRewardsChain", 381241782, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "sales"))
			{
				this._sales = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.SaleDef>(global::haxe.lang.Runtime.getField(value, "sales", 2005185548, true), (k) => k, (v) => new global::lanvetor.rambo.defData.SaleDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "resourceSales"))
			{
				// resourceSales is a single ResourceSalesDef object, while sales above is a map of
				// SaleDef by id. The two are read from different keys and can each be missing.
				this._resourceSales = new global::lanvetor.rambo.defData.ResourceSalesDef(global::haxe.lang.Runtime.getField(value, "resourceSales", 650681438, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "gifts"))
			{
				this._gifts = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.GiftDef>(global::haxe.lang.Runtime.getField(value, "gifts", 335213187, true), (k) => k, (v) => new global::lanvetor.rambo.defData.GiftDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "deploy"))
			{
				this._deploy = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.DeployTypeDef>(global::haxe.lang.Runtime.getField(value, "deploy", 1837295143, true), (k) => k, (v) => new global::lanvetor.rambo.defData.DeployTypeDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "duelPowerAttacks"))
			{
				// Like the outer level of hhBases, keys go through Std.parseInt and then
				// Runtime.toInt. A raw key 5 is therefore reached as duelPowerAttacks[5], and
				// indexing with the string 5 is not possible.
				this._duelPowerAttacks = global::lanvetor.DataConvert.dictionary<int, global::lanvetor.rambo.defData.DuelPowerAttack>(global::haxe.lang.Runtime.getField(value, "duelPowerAttacks", 490348670, true), (k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => new global::lanvetor.rambo.defData.DuelPowerAttack(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "missionDialogs"))
			{
				this._missionDialogs = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.MissionDialogDef>(global::haxe.lang.Runtime.getField(value, "missionDialogs", 2119136191, true), (k) => k, (v) => new global::lanvetor.rambo.defData.MissionDialogDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanWarFirstPeriodBases"))
			{
				this._clanWarFirstPeriodBases = new global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef(global::haxe.lang.Runtime.getField(value, "clanWarFirstPeriodBases", 1711143747, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroLabels"))
			{
				this._heroLabels = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.FilterLabel>(global::haxe.lang.Runtime.getField(value, "heroLabels", 1440091033, true), (k) => k, (v) => new global::lanvetor.rambo.defData.FilterLabel(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "facebookAdCampaignEvents"))
			{
				this._facebookAdCampaignEvents = new global::lanvetor.rambo.defData.FacebookAdCampaignEventsDef(global::haxe.lang.Runtime.getField(value, "facebookAdCampaignEvents", 1664530930, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "idleParameters"))
			{
				this._idleParameters = new global::lanvetor.rambo.defData.IdleParameters(global::haxe.lang.Runtime.getField(value, "idleParameters", 1962576606, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "links"))
			{
				this._links = new global::lanvetor.rambo.defData.LinksDef(global::haxe.lang.Runtime.getField(value, "links", 1963057977, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "statisticsFilter"))
			{
				this._statisticsFilter = new global::lanvetor.rambo.defData.StatisticsFilterDef(global::haxe.lang.Runtime.getField(value, "statisticsFilter", 1680664379, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "colors"))
			{
				// Both keys and values are strings: each value is passed through Runtime.toString
				// and no further parsing is done, so colors come out exactly as the source text
				// gives them.
				this._colors = global::lanvetor.DataConvert.dictionary<string, string>(global::haxe.lang.Runtime.getField(value, "colors", 1183237552, true), (k) => k, (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "videoOfferPrizePacks"))
			{
				// A plain string array. Each element is converted with Runtime.toString and read
				// by position, with no def objects built.
				this._videoOfferPrizePacks = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "videoOfferPrizePacks", 621567497, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "mapLayouts"))
			{
				this._mapLayouts = new global::lanvetor.rambo.defData.MapLayoutsDef(global::haxe.lang.Runtime.getField(value, "mapLayouts", 1769017165, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "duelModifiersGenerationData"))
			{
				this._duelModifiersGenerationData = new global::lanvetor.rambo.defData.DuelModifiersGenerationData(global::haxe.lang.Runtime.getField(value, "duelModifiersGenerationData", 2088730086, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanInvitingParameters"))
			{
				this._clanInvitingParameters = new global::lanvetor.rambo.defData.ClanInvitingParameters(global::haxe.lang.Runtime.getField(value, "clanInvitingParameters", 2037198598, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "tutorial"))
			{
				// Each tutorial stage is kept under its source key as a TutorStage. The dictionary
				// keeps no separate record of the stages' order.
				this._tutorial = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.TutorStage>(global::haxe.lang.Runtime.getField(value, "tutorial", 45453214, true), (k) => k, (v) => new global::lanvetor.rambo.defData.TutorStage(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "activities"))
			{
				this._activities = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.ActivityParameters>(global::haxe.lang.Runtime.getField(value, "activities", 1491645421, true), (k) => k, (v) => new global::lanvetor.rambo.defData.ActivityParameters(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "blackMarketLots"))
			{
				this._blackMarketLots = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.BlackMarketLotDef>(global::haxe.lang.Runtime.getField(value, "blackMarketLots", 1581644093, true), (k) => k, (v) => new global::lanvetor.rambo.defData.BlackMarketLotDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanLevels"))
			{
				// clanLevels is read as an array, so an entry is found by its index rather than by
				// a level id key.
				this._clanLevels = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.ClanLevelDef>(global::haxe.lang.Runtime.getField(value, "clanLevels", 1038032613, true), (v) => new global::lanvetor.rambo.defData.ClanLevelDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "spawnSettings"))
			{
				// The key is spawnSettings but the type built is SpawnEnemyDef, so searches for
				// either name lead here.
				this._spawnSettings = new global::lanvetor.rambo.defData.SpawnEnemyDef(global::haxe.lang.Runtime.getField(value, "spawnSettings", 1489439294, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "globalMapCellIndex"))
			{
				// The last block: another string-to-string map, read like colors, with every value
				// converted through Runtime.toString.
				this._globalMapCellIndex = global::lanvetor.DataConvert.dictionary<string, string>(global::haxe.lang.Runtime.getField(value, "globalMapCellIndex", 1216865751, true), (k) => k, (v) => global::haxe.lang.Runtime.toString(v));
			}
			
		}
		
		/// <summary>
		/// Each public property forwards to a protected _get_ method that returns the field as
		/// stored. Neither is virtual, so the property always reads this class's field. The
		/// dictionary returned is the stored instance: adding or removing entries through it
		/// changes what every later reader of heroes sees.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroDef> heroes { get { return this._get_heroes(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroDef> _get_heroes() { return this._heroes; }
		
		/// <summary>
		/// Entries are whatever ChildClassFactory produced, so a value's runtime type may be a
		/// class derived from MapItemDef; callers can type-test it.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MapItemDef> mapItems { get { return this._get_mapItems(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MapItemDef> _get_mapItems() { return this._mapItems; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.UnitDef> units { get { return this._get_units(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.UnitDef> _get_units() { return this._units; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestDef> chests { get { return this._get_chests(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestDef> _get_chests() { return this._chests; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroBoostConsumableDef> heroBoostConsumables { get { return this._get_heroBoostConsumables(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroBoostConsumableDef> _get_heroBoostConsumables() { return this._heroBoostConsumables; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroAbilityCardDef> heroAbilityCards { get { return this._get_heroAbilityCards(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroAbilityCardDef> _get_heroAbilityCards() { return this._heroAbilityCards; }
		
		public global::lanvetor.rambo.defData.NpcChains npcChains { get { return this._get_npcChains(); } }
		protected global::lanvetor.rambo.defData.NpcChains _get_npcChains() { return this._npcChains; }
		
		public global::lanvetor.rambo.defData.ClanDef clan { get { return this._get_clan(); } }
		protected global::lanvetor.rambo.defData.ClanDef _get_clan() { return this._clan; }
		
		public global::lanvetor.rambo.defData.CommonVariablesDef commonVariables { get { return this._get_commonVariables(); } }
		protected global::lanvetor.rambo.defData.CommonVariablesDef _get_commonVariables() { return this._commonVariables; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroSkillDef> heroSkills { get { return this._get_heroSkills(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroSkillDef> _get_heroSkills() { return this._heroSkills; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ProductDef> products { get { return this._get_products(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ProductDef> _get_products() { return this._products; }
		
		public global::lanvetor.rambo.defData.WorkshopAbilitiesUpgradeSettings workshopAbilitiesUpgradeSettings { get { return this._get_workshopAbilitiesUpgradeSettings(); } }
		protected global::lanvetor.rambo.defData.WorkshopAbilitiesUpgradeSettings _get_workshopAbilitiesUpgradeSettings() { return this._workshopAbilitiesUpgradeSettings; }
		
		public global::lanvetor.rambo.defData.TournamentDef tournament { get { return this._get_tournament(); } }
		protected global::lanvetor.rambo.defData.TournamentDef _get_tournament() { return this._tournament; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.SubscriptionDef> subscriptions { get { return this._get_subscriptions(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.SubscriptionDef> _get_subscriptions() { return this._subscriptions; }
		
		/// <summary>
		/// The stored array itself is returned, not a copy, so writing an element through it
		/// changes heroFuses for every reader.
		/// </summary>
		public global::lanvetor.rambo.defData.HeroFuseLevelDef[] heroFuses { get { return this._get_heroFuses(); } }
		protected global::lanvetor.rambo.defData.HeroFuseLevelDef[] _get_heroFuses() { return this._heroFuses; }
		
		public global::lanvetor.rambo.defData.ExpertiseLevelDef[] heroExpertiseLevels { get { return this._get_heroExpertiseLevels(); } }
		protected global::lanvetor.rambo.defData.ExpertiseLevelDef[] _get_heroExpertiseLevels() { return this._heroExpertiseLevels; }
		
		public global::lanvetor.rambo.defData.PlayerLevelDef[] playerLevelsTable { get { return this._get_playerLevelsTable(); } }
		protected global::lanvetor.rambo.defData.PlayerLevelDef[] _get_playerLevelsTable() { return this._playerLevelsTable; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActionDef> actions { get { return this._get_actions(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActionDef> _get_actions() { return this._actions; }
		
		public global::lanvetor.rambo.defData.GlobalMapDef globalMap { get { return this._get_globalMap(); } }
		protected global::lanvetor.rambo.defData.GlobalMapDef _get_globalMap() { return this._globalMap; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BaseSkinDef> baseSkins { get { return this._get_baseSkins(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BaseSkinDef> _get_baseSkins() { return this._baseSkins; }
		
		public global::lanvetor.rambo.defData.TroopsTemplatesDef troopsTemplates { get { return this._get_troopsTemplates(); } }
		protected global::lanvetor.rambo.defData.TroopsTemplatesDef _get_troopsTemplates() { return this._troopsTemplates; }
		
		public global::lanvetor.rambo.defData.SkillSlotsSettings skillSlotsSettings { get { return this._get_skillSlotsSettings(); } }
		protected global::lanvetor.rambo.defData.SkillSlotsSettings _get_skillSlotsSettings() { return this._skillSlotsSettings; }
		
		public global::lanvetor.rambo.defData.InformersEventDef informersEvent { get { return this._get_informersEvent(); } }
		protected global::lanvetor.rambo.defData.InformersEventDef _get_informersEvent() { return this._informersEvent; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BattleModifier> battleModifiers { get { return this._get_battleModifiers(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BattleModifier> _get_battleModifiers() { return this._battleModifiers; }
		
		public global::lanvetor.rambo.defData.OfferSettingsDef offerSettings { get { return this._get_offerSettings(); } }
		protected global::lanvetor.rambo.defData.OfferSettingsDef _get_offerSettings() { return this._offerSettings; }
		
		public global::lanvetor.rambo.defData.ExpertiseSettings expertiseSettings { get { return this._get_expertiseSettings(); } }
		protected global::lanvetor.rambo.defData.ExpertiseSettings _get_expertiseSettings() { return this._expertiseSettings; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.EventParameters> events { get { return this._get_events(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.EventParameters> _get_events() { return this._events; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.StatueDef> statues { get { return this._get_statues(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.StatueDef> _get_statues() { return this._statues; }
		
		public global::lanvetor.rambo.defData.DefData_freeChestSettings freeChestSettings { get { return this._get_freeChestSettings(); } }
		protected global::lanvetor.rambo.defData.DefData_freeChestSettings _get_freeChestSettings() { return this._freeChestSettings; }
		
		public global::lanvetor.rambo.defData.DefData_renameSettings renameSettings { get { return this._get_renameSettings(); } }
		protected global::lanvetor.rambo.defData.DefData_renameSettings _get_renameSettings() { return this._renameSettings; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.CompetitionDef> competitions { get { return this._get_competitions(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.CompetitionDef> _get_competitions() { return this._competitions; }
		
		public global::lanvetor.rambo.defData.AdsDef ads { get { return this._get_ads(); } }
		protected global::lanvetor.rambo.defData.AdsDef _get_ads() { return this._ads; }
		
		public global::lanvetor.rambo.defData.ActivatedFeaturesDef activatedFeatures { get { return this._get_activatedFeatures(); } }
		protected global::lanvetor.rambo.defData.ActivatedFeaturesDef _get_activatedFeatures() { return this._activatedFeatures; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.NpcBaseDef> npcBases { get { return this._get_npcBases(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.NpcBaseDef> _get_npcBases() { return this._npcBases; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.LotteryDef> lotteries { get { return this._get_lotteries(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.LotteryDef> _get_lotteries() { return this._lotteries; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.LocationDef> locations { get { return this._get_locations(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.LocationDef> _get_locations() { return this._locations; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.AchievementDef> achievements { get { return this._get_achievements(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.AchievementDef> _get_achievements() { return this._achievements; }
		
		public global::lanvetor.rambo.defData.AdviceDef[] advices { get { return this._get_advices(); } }
		protected global::lanvetor.rambo.defData.AdviceDef[] _get_advices() { return this._advices; }
		
		public global::lanvetor.rambo.defData.TemporaryBuffCellSettingsDef temporaryBuffCellSettings { get { return this._get_temporaryBuffCellSettings(); } }
		protected global::lanvetor.rambo.defData.TemporaryBuffCellSettingsDef _get_temporaryBuffCellSettings() { return this._temporaryBuffCellSettings; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkTypeDef> perkTypes { get { return this._get_perkTypes(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkTypeDef> _get_perkTypes() { return this._perkTypes; }
		
		public global::lanvetor.rambo.defData.ClanDonateLevelDef[] clanDonateLevels { get { return this._get_clanDonateLevels(); } }
		protected global::lanvetor.rambo.defData.ClanDonateLevelDef[] _get_clanDonateLevels() { return this._clanDonateLevels; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.model.ClanPerksTreeDef> clanPerksTrees { get { return this._get_clanPerksTrees(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.model.ClanPerksTreeDef> _get_clanPerksTrees() { return this._clanPerksTrees; }
		
		public global::lanvetor.rambo.defData.InvitesDef invites { get { return this._get_invites(); } }
		protected global::lanvetor.rambo.defData.InvitesDef _get_invites() { return this._invites; }
		
		public global::lanvetor.rambo.defData.ClanHeadhuntingSettingsDef headhunting { get { return this._get_headhunting(); } }
		protected global::lanvetor.rambo.defData.ClanHeadhuntingSettingsDef _get_headhunting() { return this._headhunting; }
		
		/// <summary>
		/// Reaching one base takes two lookups, an int and then a string, for example
		/// hhBases[2]["x"]. Either lookup throws KeyNotFoundException when its key is absent.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HhBaseDef>> hhBases { get { return this._get_hhBases(); } }
		protected global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HhBaseDef>> _get_hhBases() { return this._hhBases; }
		
		public global::lanvetor.rambo.defData.ClanChestSettingsDef clanChest { get { return this._get_clanChest(); } }
		protected global::lanvetor.rambo.defData.ClanChestSettingsDef _get_clanChest() { return this._clanChest; }
		
		public global::lanvetor.rambo.clanData.ClanWarDef clanWar { get { return this._get_clanWar(); } }
		protected global::lanvetor.rambo.clanData.ClanWarDef _get_clanWar() { return this._clanWar; }
		
		public global::lanvetor.rambo.defData.RareHeroesSettings rareHeroesSettings { get { return this._get_rareHeroesSettings(); } }
		protected global::lanvetor.rambo.defData.RareHeroesSettings _get_rareHeroesSettings() { return this._rareHeroesSettings; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroAbilitySetBonusDef> heroAbilitySetBonuses { get { return this._get_heroAbilitySetBonuses(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroAbilitySetBonusDef> _get_heroAbilitySetBonuses() { return this._heroAbilitySetBonuses; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroAbilityEffectDef> heroAbilityEffects { get { return this._get_heroAbilityEffects(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroAbilityEffectDef> _get_heroAbilityEffects() { return this._heroAbilityEffects; }
		
		public global::lanvetor.rambo.defData.HeroBoostDef[] heroBoostLevels { get { return this._get_heroBoostLevels(); } }
		protected global::lanvetor.rambo.defData.HeroBoostDef[] _get_heroBoostLevels() { return this._heroBoostLevels; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.CraftBlueprintDef> craftBlueprints { get { return this._get_craftBlueprints(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.CraftBlueprintDef> _get_craftBlueprints() { return this._craftBlueprints; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MapSlotDef> mapSlots { get { return this._get_mapSlots(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MapSlotDef> _get_mapSlots() { return this._mapSlots; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BuffDef> buffs { get { return this._get_buffs(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BuffDef> _get_buffs() { return this._buffs; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.UnitMutatorDef> unitMutators { get { return this._get_unitMutators(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.UnitMutatorDef> _get_unitMutators() { return this._unitMutators; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionDef> missions { get { return this._get_missions(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionDef> _get_missions() { return this._missions; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ProductValueDef> productValues { get { return this._get_productValues(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ProductValueDef> _get_productValues() { return this._productValues; }
		
		public global::lanvetor.rambo.defData.DailyRewardsChain dailyRewardsChain { get { return this._get_dailyRewardsChain(); } }
		protected global::lanvetor.rambo.defData.DailyRewardsChain _get_dailyRewardsChain() { return this._dailyRewardsChain; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.SaleDef> sales { get { return this._get_sales(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.SaleDef> _get_sales() { return this._sales; }
		
		public global::lanvetor.rambo.defData.ResourceSalesDef resourceSales { get { return this._get_resourceSales(); } }
		protected global::lanvetor.rambo.defData.ResourceSalesDef _get_resourceSales() { return this._resourceSales; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.GiftDef> gifts { get { return this._get_gifts(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.GiftDef> _get_gifts() { return this._gifts; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.DeployTypeDef> deploy { get { return this._get_deploy(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.DeployTypeDef> _get_deploy() { return this._deploy; }
		
		/// <summary>
		/// The keys are ints parsed at construction, so callers index with a number, such as
		/// duelPowerAttacks[5].
		/// </summary>
		public global::System.Collections.Generic.Dictionary<int, global::lanvetor.rambo.defData.DuelPowerAttack> duelPowerAttacks { get { return this._get_duelPowerAttacks(); } }
		protected global::System.Collections.Generic.Dictionary<int, global::lanvetor.rambo.defData.DuelPowerAttack> _get_duelPowerAttacks() { return this._duelPowerAttacks; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionDialogDef> missionDialogs { get { return this._get_missionDialogs(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionDialogDef> _get_missionDialogs() { return this._missionDialogs; }
		
		public global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef clanWarFirstPeriodBases { get { return this._get_clanWarFirstPeriodBases(); } }
		protected global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef _get_clanWarFirstPeriodBases() { return this._clanWarFirstPeriodBases; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.FilterLabel> heroLabels { get { return this._get_heroLabels(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.FilterLabel> _get_heroLabels() { return this._heroLabels; }
		
		public global::lanvetor.rambo.defData.FacebookAdCampaignEventsDef facebookAdCampaignEvents { get { return this._get_facebookAdCampaignEvents(); } }
		protected global::lanvetor.rambo.defData.FacebookAdCampaignEventsDef _get_facebookAdCampaignEvents() { return this._facebookAdCampaignEvents; }
		
		public global::lanvetor.rambo.defData.IdleParameters idleParameters { get { return this._get_idleParameters(); } }
		protected global::lanvetor.rambo.defData.IdleParameters _get_idleParameters() { return this._idleParameters; }
		
		public global::lanvetor.rambo.defData.LinksDef links { get { return this._get_links(); } }
		protected global::lanvetor.rambo.defData.LinksDef _get_links() { return this._links; }
		
		public global::lanvetor.rambo.defData.StatisticsFilterDef statisticsFilter { get { return this._get_statisticsFilter(); } }
		protected global::lanvetor.rambo.defData.StatisticsFilterDef _get_statisticsFilter() { return this._statisticsFilter; }
		
		/// <summary>
		/// Returns null when the source had no colors key, not an empty dictionary.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, string> colors { get { return this._get_colors(); } }
		protected global::System.Collections.Generic.Dictionary<string, string> _get_colors() { return this._colors; }
		
		public string[] videoOfferPrizePacks { get { return this._get_videoOfferPrizePacks(); } }
		protected string[] _get_videoOfferPrizePacks() { return this._videoOfferPrizePacks; }
		
		public global::lanvetor.rambo.defData.MapLayoutsDef mapLayouts { get { return this._get_mapLayouts(); } }
		protected global::lanvetor.rambo.defData.MapLayoutsDef _get_mapLayouts() { return this._mapLayouts; }
		
		public global::lanvetor.rambo.defData.DuelModifiersGenerationData duelModifiersGenerationData { get { return this._get_duelModifiersGenerationData(); } }
		protected global::lanvetor.rambo.defData.DuelModifiersGenerationData _get_duelModifiersGenerationData() { return this._duelModifiersGenerationData; }
		
		public global::lanvetor.rambo.defData.ClanInvitingParameters clanInvitingParameters { get { return this._get_clanInvitingParameters(); } }
		protected global::lanvetor.rambo.defData.ClanInvitingParameters _get_clanInvitingParameters() { return this._clanInvitingParameters; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.TutorStage> tutorial { get { return this._get_tutorial(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.TutorStage> _get_tutorial() { return this._tutorial; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityParameters> activities { get { return this._get_activities(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityParameters> _get_activities() { return this._activities; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BlackMarketLotDef> blackMarketLots { get { return this._get_blackMarketLots(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BlackMarketLotDef> _get_blackMarketLots() { return this._blackMarketLots; }
		
		public global::lanvetor.rambo.defData.ClanLevelDef[] clanLevels { get { return this._get_clanLevels(); } }
		protected global::lanvetor.rambo.defData.ClanLevelDef[] _get_clanLevels() { return this._clanLevels; }
		
		public global::lanvetor.rambo.defData.SpawnEnemyDef spawnSettings { get { return this._get_spawnSettings(); } }
		protected global::lanvetor.rambo.defData.SpawnEnemyDef _get_spawnSettings() { return this._spawnSettings; }
		
		/// <summary>
		/// Like every getter here, this returns null when its key was missing from the raw object.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, string> globalMapCellIndex { get { return this._get_globalMapCellIndex(); } }
		protected global::System.Collections.Generic.Dictionary<string, string> _get_globalMapCellIndex() { return this._globalMapCellIndex; }
		
		/// <summary>
		/// All fields are protected and assigned only in the constructor. A subclass can overwrite
		/// them, and then the public getters return the new values.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroDef> _heroes;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MapItemDef> _mapItems;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.UnitDef> _units;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestDef> _chests;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroBoostConsumableDef> _heroBoostConsumables;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroAbilityCardDef> _heroAbilityCards;
		protected global::lanvetor.rambo.defData.NpcChains _npcChains;
		protected global::lanvetor.rambo.defData.ClanDef _clan;
		protected global::lanvetor.rambo.defData.CommonVariablesDef _commonVariables;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroSkillDef> _heroSkills;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ProductDef> _products;
		protected global::lanvetor.rambo.defData.WorkshopAbilitiesUpgradeSettings _workshopAbilitiesUpgradeSettings;
		protected global::lanvetor.rambo.defData.TournamentDef _tournament;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.SubscriptionDef> _subscriptions;
		protected global::lanvetor.rambo.defData.HeroFuseLevelDef[] _heroFuses;
		protected global::lanvetor.rambo.defData.ExpertiseLevelDef[] _heroExpertiseLevels;
		protected global::lanvetor.rambo.defData.PlayerLevelDef[] _playerLevelsTable;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActionDef> _actions;
		protected global::lanvetor.rambo.defData.GlobalMapDef _globalMap;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BaseSkinDef> _baseSkins;
		protected global::lanvetor.rambo.defData.TroopsTemplatesDef _troopsTemplates;
		protected global::lanvetor.rambo.defData.SkillSlotsSettings _skillSlotsSettings;
		protected global::lanvetor.rambo.defData.InformersEventDef _informersEvent;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BattleModifier> _battleModifiers;
		protected global::lanvetor.rambo.defData.OfferSettingsDef _offerSettings;
		protected global::lanvetor.rambo.defData.ExpertiseSettings _expertiseSettings;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.EventParameters> _events;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.StatueDef> _statues;
		protected global::lanvetor.rambo.defData.DefData_freeChestSettings _freeChestSettings;
		protected global::lanvetor.rambo.defData.DefData_renameSettings _renameSettings;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.CompetitionDef> _competitions;
		protected global::lanvetor.rambo.defData.AdsDef _ads;
		protected global::lanvetor.rambo.defData.ActivatedFeaturesDef _activatedFeatures;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.NpcBaseDef> _npcBases;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.LotteryDef> _lotteries;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.LocationDef> _locations;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.AchievementDef> _achievements;
		protected global::lanvetor.rambo.defData.AdviceDef[] _advices;
		protected global::lanvetor.rambo.defData.TemporaryBuffCellSettingsDef _temporaryBuffCellSettings;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkTypeDef> _perkTypes;
		protected global::lanvetor.rambo.defData.ClanDonateLevelDef[] _clanDonateLevels;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.model.ClanPerksTreeDef> _clanPerksTrees;
		protected global::lanvetor.rambo.defData.InvitesDef _invites;
		protected global::lanvetor.rambo.defData.ClanHeadhuntingSettingsDef _headhunting;
		/// <summary>
		/// Holds the int-keyed outer map described above; each inner dictionary is its own
		/// instance, built per outer key.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HhBaseDef>> _hhBases;
		protected global::lanvetor.rambo.defData.ClanChestSettingsDef _clanChest;
		protected global::lanvetor.rambo.clanData.ClanWarDef _clanWar;
		protected global::lanvetor.rambo.defData.RareHeroesSettings _rareHeroesSettings;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroAbilitySetBonusDef> _heroAbilitySetBonuses;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroAbilityEffectDef> _heroAbilityEffects;
		protected global::lanvetor.rambo.defData.HeroBoostDef[] _heroBoostLevels;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.CraftBlueprintDef> _craftBlueprints;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MapSlotDef> _mapSlots;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BuffDef> _buffs;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.UnitMutatorDef> _unitMutators;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionDef> _missions;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ProductValueDef> _productValues;
		protected global::lanvetor.rambo.defData.DailyRewardsChain _dailyRewardsChain;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.SaleDef> _sales;
		protected global::lanvetor.rambo.defData.ResourceSalesDef _resourceSales;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.GiftDef> _gifts;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.DeployTypeDef> _deploy;
		protected global::System.Collections.Generic.Dictionary<int, global::lanvetor.rambo.defData.DuelPowerAttack> _duelPowerAttacks;
		protected global::lanvetor.rambo.defData.ClanWarFirstPeriodBasesDef _clanWarFirstPeriodBases;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionDialogDef> _missionDialogs;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.FilterLabel> _heroLabels;
		protected global::lanvetor.rambo.defData.FacebookAdCampaignEventsDef _facebookAdCampaignEvents;
		protected global::lanvetor.rambo.defData.IdleParameters _idleParameters;
		protected global::lanvetor.rambo.defData.LinksDef _links;
		protected global::lanvetor.rambo.defData.StatisticsFilterDef _statisticsFilter;
		protected global::System.Collections.Generic.Dictionary<string, string> _colors;
		protected string[] _videoOfferPrizePacks;
		protected global::lanvetor.rambo.defData.MapLayoutsDef _mapLayouts;
		protected global::lanvetor.rambo.defData.DuelModifiersGenerationData _duelModifiersGenerationData;
		protected global::lanvetor.rambo.defData.ClanInvitingParameters _clanInvitingParameters;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.TutorStage> _tutorial;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActivityParameters> _activities;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BlackMarketLotDef> _blackMarketLots;
		protected global::lanvetor.rambo.defData.ClanLevelDef[] _clanLevels;
		protected global::lanvetor.rambo.defData.SpawnEnemyDef _spawnSettings;
		protected global::System.Collections.Generic.Dictionary<string, string> _globalMapCellIndex;
	}
}
