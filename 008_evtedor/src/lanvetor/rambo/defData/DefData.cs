using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The game definitions the client reads, by kind: each kind is there when the defs have it.
	/// </summary>
	public class DefData
	{
		public DefData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "heroes"))
			{
				this._heroes = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.HeroDef>(global::haxe.lang.Runtime.getField(value, "heroes", 138740456, true), (k) => k, (v) => new global::lanvetor.rambo.defData.HeroDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "mapItems"))
			{
				this._mapItems = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.MapItemDef>(global::haxe.lang.Runtime.getField(value, "mapItems", 961485764, true), (k) => k, (v) => ((global::lanvetor.rambo.defData.MapItemDef) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.MapItemDef", v)) ));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "units"))
			{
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
				this._heroFuses = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.HeroFuseLevelDef>(global::haxe.lang.Runtime.getField(value, "heroFuses", 1155517272, true), (v) => new global::lanvetor.rambo.defData.HeroFuseLevelDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroExpertiseLevels"))
			{
				this._heroExpertiseLevels = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.ExpertiseLevelDef>(global::haxe.lang.Runtime.getField(value, "heroExpertiseLevels", 1465160454, true), (v) => new global::lanvetor.rambo.defData.ExpertiseLevelDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "playerLevelsTable"))
			{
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
				this._events = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.EventDef>(global::haxe.lang.Runtime.getField(value, "events", 376065817, true), (k) => k, (v) => new global::lanvetor.rambo.defData.EventDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "statues"))
			{
				this._statues = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.StatueDef>(global::haxe.lang.Runtime.getField(value, "statues", 913201359, true), (k) => k, (v) => new global::lanvetor.rambo.defData.StatueDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "freeChestSettings"))
			{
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
				this._advices = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.AdviceDef>(global::haxe.lang.Runtime.getField(value, "advices", 1951229563, true), (k) => k, (v) => new global::lanvetor.rambo.defData.AdviceDef(v));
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
				this._clanPerksTrees = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.model.ClanPerksTreeDef>(global::haxe.lang.Runtime.getField(value, "clanPerksTrees", 1311026886, true), (k) => k, (v) => new global::lanvetor.model.ClanPerksTreeDef(v));
			}
			
		}
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroDef> heroes { get { return this._get_heroes(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroDef> _get_heroes() { return this._heroes; }
		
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
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.EventDef> events { get { return this._get_events(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.EventDef> _get_events() { return this._events; }
		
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
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.AdviceDef> advices { get { return this._get_advices(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.AdviceDef> _get_advices() { return this._advices; }
		
		public global::lanvetor.rambo.defData.TemporaryBuffCellSettingsDef temporaryBuffCellSettings { get { return this._get_temporaryBuffCellSettings(); } }
		protected global::lanvetor.rambo.defData.TemporaryBuffCellSettingsDef _get_temporaryBuffCellSettings() { return this._temporaryBuffCellSettings; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkTypeDef> perkTypes { get { return this._get_perkTypes(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkTypeDef> _get_perkTypes() { return this._perkTypes; }
		
		public global::lanvetor.rambo.defData.ClanDonateLevelDef[] clanDonateLevels { get { return this._get_clanDonateLevels(); } }
		protected global::lanvetor.rambo.defData.ClanDonateLevelDef[] _get_clanDonateLevels() { return this._clanDonateLevels; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.model.ClanPerksTreeDef> clanPerksTrees { get { return this._get_clanPerksTrees(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.model.ClanPerksTreeDef> _get_clanPerksTrees() { return this._clanPerksTrees; }
		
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
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.EventDef> _events;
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
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.AdviceDef> _advices;
		protected global::lanvetor.rambo.defData.TemporaryBuffCellSettingsDef _temporaryBuffCellSettings;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkTypeDef> _perkTypes;
		protected global::lanvetor.rambo.defData.ClanDonateLevelDef[] _clanDonateLevels;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.model.ClanPerksTreeDef> _clanPerksTrees;
	}
}
