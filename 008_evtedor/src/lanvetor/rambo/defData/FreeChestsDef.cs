/*
 * Builds typed, read-only definition objects from loosely typed parsed data. Each constructor
 * takes the raw object, reads named fields through the haxe runtime and stores converted copies:
 * scalars become string, int or double, nested objects become child definition classes, arrays
 * become C# arrays, and key/value objects become Dictionary instances. Optional fields are guarded
 * by Reflect.hasField and stay null when absent, while required ones are read directly. Subclasses
 * run their base constructor first and override the base types' _init_tiers or _init_levels hooks
 * to build concrete level arrays. The two headhunting classes also apply later in-place updates
 * through a path stack and raise change events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using haxe.root;

namespace lanvetor.rambo.defData {
/// <summary>
/// Chest settings: a required chest string, an optional next number and a required timeoutType
/// block whose own fields are optional.
/// </summary>
public class FreeChestsDef {
	
	/// <summary>
	/// Reads chest and timeoutType unconditionally, but reads next only when present, so an absent
	/// next stays null and can be told apart from an explicit 0.
	/// </summary>
	public FreeChestsDef(object value) {
		_chest = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
		if (Reflect.hasField(value, "next")) _next = (int?)haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "next", 1224901875, true));
		// The timeoutType object itself must be passed, yet both of its members may be missing, so
		// callers must null-check daily and timeout separately.
		_timeoutType = new FreeChestsDef_timeoutType(haxe.lang.Runtime.getField(value, "timeoutType", 1995546107, true));
	}
	
	/// <summary>
	/// Each public property forwards to a protected getter that returns the backing field
	/// unchanged; nothing in this class writes the fields after the constructor.
	/// </summary>
	public FreeChestsDef_timeoutType timeoutType { get { return _get_timeoutType(); } }
	public int? next { get { return _get_next(); } }
	public string chest { get { return _get_chest(); } }
	
	protected string _chest;
	protected int? _next;
	protected FreeChestsDef_timeoutType _timeoutType;
	
	protected string _get_chest() {
		return _chest;
	}
	
	protected int? _get_next() {
		return _next;
	}
	
	protected FreeChestsDef_timeoutType _get_timeoutType() {
		return _timeoutType;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Holds the timing rule for a chest as either a daily block, a flat timeout, both, or neither; the
/// constructor neither requires one nor forbids both.
/// </summary>
public class FreeChestsDef_timeoutType {
	
	public FreeChestsDef_timeoutType(object value) {
		if (Reflect.hasField(value, "daily")) _daily = new FreeChestsDef_timeoutType_daily(haxe.lang.Runtime.getField(value, "daily", 1417658329, true));
		if (Reflect.hasField(value, "timeout")) _timeout = (double?)haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "timeout", 1492589217, true));
	}
	
	public double? timeout { get { return _get_timeout(); } }
	public FreeChestsDef_timeoutType_daily daily { get { return _get_daily(); } }
	
	protected FreeChestsDef_timeoutType_daily _daily;
	protected double? _timeout;
	
	protected FreeChestsDef_timeoutType_daily _get_daily() {
		return _daily;
	}
	
	protected double? _get_timeout() {
		return _timeout;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Both fields are required here. getField_f yields a double, so the (int) cast on count truncates
/// toward zero: a count of 2.9 becomes 2.
/// </summary>
public class FreeChestsDef_timeoutType_daily {
	
	public FreeChestsDef_timeoutType_daily(object value) {
		_count = (int)haxe.lang.Runtime.getField_f(value, "count", 1248019663, true);
		_timeout = haxe.lang.Runtime.getField_f(value, "timeout", 1492589217, true);
	}
	
	public double timeout { get { return _get_timeout(); } }
	public int count { get { return _get_count(); } }
	
	protected int _count;
	protected double _timeout;
	
	protected int _get_count() {
		return _count;
	}
	
	protected double _get_timeout() {
		return _timeout;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Recruiting feature settings layered on ActivatedFeatureDef, adding a promo tooltip cooldown and
/// supplying recruiting-specific tiers.
/// </summary>
public class FreeRecruitingDef : ActivatedFeatureDef {
	
	public FreeRecruitingDef(object value) : base(value) {
		_promoTooltipCooldown = haxe.lang.Runtime.getField_f(value, "promoTooltipCooldown", 1276629951, true);
	}
	
	public double promoTooltipCooldown { get { return _get_promoTooltipCooldown(); } }
	
	protected double _promoTooltipCooldown;
	
	protected double _get_promoTooltipCooldown() {
		return _promoTooltipCooldown;
	}
	
	/// <summary>
	/// Builds FreeRecruitingTierDef objects but returns them typed as ActivatedFeatureTierDef[], so
	/// callers cast elements back to read cost and dailyLimit. Because of array covariance, storing
	/// any other tier type into this array later throws ArrayTypeMismatchException.
	/// </summary>
	protected override ActivatedFeatureTierDef[] _init_tiers(object value) {
		// A value that is not a haxe Array makes this cast throw InvalidCastException.
		haxe.root.Array a = (haxe.root.Array) value;
		int count = a.length;
		FreeRecruitingTierDef[] ret = new FreeRecruitingTierDef[count];
		while (count-- > 0) ret[count] = new FreeRecruitingTierDef(a.__get(count));
		return ret;
	}
}
}

namespace lanvetor.rambo.defData {
public class FreeRecruitingTierDef : ActivatedFeatureTierDef {
	
	/// <summary>
	/// cost and dailyLimit are both required and truncated from double to int by the cast.
	/// </summary>
	public FreeRecruitingTierDef(object value) : base(value) {
		_cost = (int)haxe.lang.Runtime.getField_f(value, "cost", 1103412813, true);
		_dailyLimit = (int)haxe.lang.Runtime.getField_f(value, "dailyLimit", 1957412002, true);
	}
	
	public int dailyLimit { get { return _get_dailyLimit(); } }
	public int cost { get { return _get_cost(); } }
	
	protected int _cost;
	protected int _dailyLimit;
	
	protected int _get_cost() {
		return _cost;
	}
	
	protected int _get_dailyLimit() {
		return _dailyLimit;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Freeze-bullet skill data on top of MultiplierSkillDef: two required per-level duration arrays, a
/// required stat name, and optional defId and global flag.
/// </summary>
public class FreezeBulletSkillDef : MultiplierSkillDef {
	
	public FreezeBulletSkillDef(object value) : base(value) {
		if (Reflect.hasField(value, "defId")) _defId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
		// fuseDuration is required; a missing or non-array field fails here, because the cast or
		// the length read throws before any later field is read.
		haxe.root.Array fuseSource = (haxe.root.Array) haxe.lang.Runtime.getField(value, "fuseDuration", 551470101, true);
		int fuseCount = fuseSource.length;
		double[] fuseValues = new double[fuseCount];
		while (fuseCount-- > 0) fuseValues[fuseCount] = haxe.lang.Runtime.toDouble(fuseSource.__get(fuseCount));
		_fuseDuration = fuseValues;
		// global stays null when absent, giving three states: true, false and unspecified.
		if (Reflect.hasField(value, "global")) _global = (bool?)haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "global", 665989475, true));
		// slotLevelDuration is copied the same way as fuseDuration, into its own array.
		haxe.root.Array slotSource = (haxe.root.Array) haxe.lang.Runtime.getField(value, "slotLevelDuration", 19337242, true);
		int slotCount = slotSource.length;
		double[] slotValues = new double[slotCount];
		while (slotCount-- > 0) slotValues[slotCount] = haxe.lang.Runtime.toDouble(slotSource.__get(slotCount));
		_slotLevelDuration = slotValues;
		_stat = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "stat", 1281090516, true));
	}
	
	public string stat { get { return _get_stat(); } }
	public double[] slotLevelDuration { get { return _get_slotLevelDuration(); } }
	/// <summary>
	/// The @ prefix lets the property be named global, which is otherwise a contextual keyword in
	/// C#.
	/// </summary>
	public bool? @global { get { return _get_global(); } }
	public double[] fuseDuration { get { return _get_fuseDuration(); } }
	public string defId { get { return _get_defId(); } }
	
	protected string _defId;
	protected double[] _fuseDuration;
	protected bool? _global;
	protected double[] _slotLevelDuration;
	protected string _stat;
	
	protected string _get_defId() {
		return _defId;
	}
	
	protected double[] _get_fuseDuration() {
		return _fuseDuration;
	}
	
	protected bool? _get_global() {
		return _global;
	}
	
	protected double[] _get_slotLevelDuration() {
		return _slotLevelDuration;
	}
	
	protected string _get_stat() {
		return _stat;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Sale timing pair: both cooldown and duration are required doubles read directly.
/// </summary>
public class GemSalePeriodDef {
	
	public GemSalePeriodDef(object value) {
		_cooldown = haxe.lang.Runtime.getField_f(value, "cooldown", 2040679339, true);
		_duration = haxe.lang.Runtime.getField_f(value, "duration", 344854356, true);
	}
	
	public double duration { get { return _get_duration(); } }
	public double cooldown { get { return _get_cooldown(); } }
	
	protected double _cooldown;
	protected double _duration;
	
	protected double _get_cooldown() {
		return _cooldown;
	}
	
	protected double _get_duration() {
		return _duration;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Adds a required title and description to the reward fields that CommonRewardDef reads.
/// </summary>
public class GiftDef : CommonRewardDef {
	
	public GiftDef(object value) : base(value) {
		_description = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "description", 1595738364, true));
		_title = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "title", 272307608, true));
	}
	
	public string title { get { return _get_title(); } }
	public string description { get { return _get_description(); } }
	
	protected string _description;
	protected string _title;
	
	protected string _get_description() {
		return _description;
	}
	
	protected string _get_title() {
		return _title;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Clan-base cell that adds a required emptyPrefabId to the shared cell fields.
/// </summary>
public class GlobalMapCellClanBaseDef : GlobalMapCellDef {
	
	public GlobalMapCellClanBaseDef(object value) : base(value) {
		_emptyPrefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "emptyPrefabId", 2084603692, true));
	}
	
	public string emptyPrefabId { get { return _get_emptyPrefabId(); } }
	
	protected string _emptyPrefabId;
	
	protected string _get_emptyPrefabId() {
		return _emptyPrefabId;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Shared fields for every global map cell type. Only coords and type are required; every other
/// field is left null when its key is missing, so callers must null-check them.
/// </summary>
public class GlobalMapCellDef {
	
	public GlobalMapCellDef(object value) {
		if (Reflect.hasField(value, "battleReportIcon")) _battleReportIcon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "battleReportIcon", 146553253, true));
		// The restriction is built through ChildClassFactory with a type name string and then
		// cast; if the factory returns something other than a RestrictionsDef, the cast throws
		// InvalidCastException.
		if (Reflect.hasField(value, "buyRestriction")) _buyRestriction = (RestrictionsDef) ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", haxe.lang.Runtime.getField(value, "buyRestriction", 443260518, true));
		if (Reflect.hasField(value, "captureTutorialStage")) _captureTutorialStage = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "captureTutorialStage", 903221722, true));
		if (Reflect.hasField(value, "cooldownTime")) _cooldownTime = (double?)haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "cooldownTime", 763295064, true));
		// coords is required and its raw object goes straight to the Vector constructor, so a
		// missing coords field surfaces there.
		_coords = new lanvetor.rambo.vector.Vector(haxe.lang.Runtime.getField(value, "coords", 1216652318, true));
		// Turns the cost object into a name-to-int map by walking its field names: {"gold": 100,
		// "wood": 50} gives two entries. Dictionary.Add throws ArgumentException if a key repeats.
		if (Reflect.hasField(value, "cost")) {
			object costSource = haxe.lang.Runtime.getField(value, "cost", 1103412813, true);
			Dictionary<string,int> costMap = new Dictionary<string,int>();
			int costIndex = 0;
			haxe.root.Array costKeys = Reflect.fields(costSource);
			while (costIndex < costKeys.length) {
				string costKey = haxe.lang.Runtime.toString(costKeys.__get(costIndex));
				// The index is advanced before the Add, so an Add that throws still leaves the
				// loop counter past the failing key.
				costIndex++;
				costMap.Add(costKey, haxe.lang.Runtime.toInt(Reflect.field(costSource, costKey)));
			}
			_cost = costMap;
		}
		// fogRestriction is built the same way as buyRestriction, through the factory and a cast.
		if (Reflect.hasField(value, "fogRestriction")) _fogRestriction = (RestrictionsDef) ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", haxe.lang.Runtime.getField(value, "fogRestriction", 1663583662, true));
		// Copies location into a string-to-string map, converting each value with toString.
		if (Reflect.hasField(value, "location")) {
			object locationSource = haxe.lang.Runtime.getField(value, "location", 1699114549, true);
			Dictionary<string,string> locationMap = new Dictionary<string,string>();
			int locationIndex = 0;
			haxe.root.Array locationKeys = Reflect.fields(locationSource);
			while (locationIndex < locationKeys.length) {
				string locationKey = haxe.lang.Runtime.toString(locationKeys.__get(locationIndex));
				locationIndex++;
				locationMap.Add(locationKey, haxe.lang.Runtime.toString(Reflect.field(locationSource, locationKey)));
			}
			_location = locationMap;
		}
		if (Reflect.hasField(value, "npcDefaultMapId")) _npcDefaultMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "npcDefaultMapId", 703682711, true));
		if (Reflect.hasField(value, "npcPack")) _npcPack = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "npcPack", 1544020314, true));
		// openCells becomes a string array in source order; it stays null when absent, not empty.
		if (Reflect.hasField(value, "openCells")) {
			haxe.root.Array cellSource = (haxe.root.Array) haxe.lang.Runtime.getField(value, "openCells", 921025639, true);
			int cellCount = cellSource.length;
			string[] cells = new string[cellCount];
			while (cellCount-- > 0) cells[cellCount] = haxe.lang.Runtime.toString(cellSource.__get(cellCount));
			_openCells = cells;
		}
		if (Reflect.hasField(value, "owner")) _owner = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "owner", 947296307, true));
		if (Reflect.hasField(value, "prefabId")) _prefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "prefabId", 1744026495, true));
		// type is required and is read last, so an earlier failure in another field is raised
		// before type is checked.
		_type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
	}
	
	public string type { get { return _get_type(); } }
	public string prefabId { get { return _get_prefabId(); } }
	public string owner { get { return _get_owner(); } }
	public string[] openCells { get { return _get_openCells(); } }
	public string npcPack { get { return _get_npcPack(); } }
	public string npcDefaultMapId { get { return _get_npcDefaultMapId(); } }
	public Dictionary<string,string> location { get { return _get_location(); } }
	public RestrictionsDef fogRestriction { get { return _get_fogRestriction(); } }
	public Dictionary<string,int> cost { get { return _get_cost(); } }
	public lanvetor.rambo.vector.Vector coords { get { return _get_coords(); } }
	public double? cooldownTime { get { return _get_cooldownTime(); } }
	public string captureTutorialStage { get { return _get_captureTutorialStage(); } }
	public RestrictionsDef buyRestriction { get { return _get_buyRestriction(); } }
	public string battleReportIcon { get { return _get_battleReportIcon(); } }
	
	protected string _battleReportIcon;
	protected RestrictionsDef _buyRestriction;
	protected string _captureTutorialStage;
	protected double? _cooldownTime;
	protected lanvetor.rambo.vector.Vector _coords;
	protected Dictionary<string,int> _cost;
	protected RestrictionsDef _fogRestriction;
	protected Dictionary<string,string> _location;
	protected string _npcDefaultMapId;
	protected string _npcPack;
	protected string[] _openCells;
	protected string _owner;
	protected string _prefabId;
	protected string _type;
	
	protected string _get_battleReportIcon() {
		return _battleReportIcon;
	}
	
	protected RestrictionsDef _get_buyRestriction() {
		return _buyRestriction;
	}
	
	protected string _get_captureTutorialStage() {
		return _captureTutorialStage;
	}
	
	protected double? _get_cooldownTime() {
		return _cooldownTime;
	}
	
	protected lanvetor.rambo.vector.Vector _get_coords() {
		return _coords;
	}
	
	protected Dictionary<string,int> _get_cost() {
		return _cost;
	}
	
	protected RestrictionsDef _get_fogRestriction() {
		return _fogRestriction;
	}
	
	protected Dictionary<string,string> _get_location() {
		return _location;
	}
	
	protected string _get_npcDefaultMapId() {
		return _npcDefaultMapId;
	}
	
	protected string _get_npcPack() {
		return _npcPack;
	}
	
	protected string[] _get_openCells() {
		return _openCells;
	}
	
	protected string _get_owner() {
		return _owner;
	}
	
	protected string _get_prefabId() {
		return _prefabId;
	}
	
	protected string _get_type() {
		return _type;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Cell type that always carries a heroCellReward block in addition to the shared cell fields.
/// </summary>
public class GlobalMapCellHeroPartsDef : GlobalMapCellDef {
	
	public GlobalMapCellHeroPartsDef(object value) : base(value) {
		// The block itself is required, but both of its members are optional.
		_heroCellReward = new GlobalMapCellHeroPartsDef_heroCellReward(haxe.lang.Runtime.getField(value, "heroCellReward", 1003179851, true));
	}
	
	public GlobalMapCellHeroPartsDef_heroCellReward heroCellReward { get { return _get_heroCellReward(); } }
	
	protected GlobalMapCellHeroPartsDef_heroCellReward _heroCellReward;
	
	protected GlobalMapCellHeroPartsDef_heroCellReward _get_heroCellReward() {
		return _heroCellReward;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Either reward may be null; nothing here requires at least one of parts or abilities.
/// </summary>
public class GlobalMapCellHeroPartsDef_heroCellReward {
	
	public GlobalMapCellHeroPartsDef_heroCellReward(object value) {
		if (Reflect.hasField(value, "abilities")) _abilities = new HeroCellHeroAbilitiesReward(haxe.lang.Runtime.getField(value, "abilities", 1370543240, true));
		if (Reflect.hasField(value, "parts")) _parts = new HeroCellHeroPartsReward(haxe.lang.Runtime.getField(value, "parts", 1029017888, true));
	}
	
	public HeroCellHeroPartsReward parts { get { return _get_parts(); } }
	public HeroCellHeroAbilitiesReward abilities { get { return _get_abilities(); } }
	
	protected HeroCellHeroAbilitiesReward _abilities;
	protected HeroCellHeroPartsReward _parts;
	
	protected HeroCellHeroAbilitiesReward _get_abilities() {
		return _abilities;
	}
	
	protected HeroCellHeroPartsReward _get_parts() {
		return _parts;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Adds no fields beyond the shared cell data; it exists only as a distinct type.
/// </summary>
public class GlobalMapCellInformersBaseDef : GlobalMapCellDef {
	
	public GlobalMapCellInformersBaseDef(object value) : base(value) {}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Mine cell: required capacity and rate maps, required integer heroLimit and mineLevel, and an
/// optional isSelfMine flag.
/// </summary>
public class GlobalMapCellMineDef : GlobalMapCellDef {
	
	public GlobalMapCellMineDef(object value) : base(value) {
		// Builds the capacity map in the same way as the base cost map; a repeated key makes Add
		// throw.
		object capacitySource = haxe.lang.Runtime.getField(value, "capacity", 1136329018, true);
		Dictionary<string,int> capacityMap = new Dictionary<string,int>();
		int capacityIndex = 0;
		haxe.root.Array capacityKeys = Reflect.fields(capacitySource);
		while (capacityIndex < capacityKeys.length) {
			string capacityKey = haxe.lang.Runtime.toString(capacityKeys.__get(capacityIndex));
			capacityIndex++;
			capacityMap.Add(capacityKey, haxe.lang.Runtime.toInt(Reflect.field(capacitySource, capacityKey)));
		}
		_capacity = capacityMap;
		// heroLimit and mineLevel are truncated from double by the int cast.
		_heroLimit = (int)haxe.lang.Runtime.getField_f(value, "heroLimit", 827600097, true);
		// isSelfMine stays null when absent, separate from an explicit false.
		if (Reflect.hasField(value, "isSelfMine")) _isSelfMine = (bool?)haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "isSelfMine", 821022281, true));
		_mineLevel = (int)haxe.lang.Runtime.getField_f(value, "mineLevel", 206537201, true);
		// The rate map is built independently of capacity, so the two may hold different key sets.
		object rateSource = haxe.lang.Runtime.getField(value, "rate", 1269060320, true);
		Dictionary<string,int> rateMap = new Dictionary<string,int>();
		int rateIndex = 0;
		haxe.root.Array rateKeys = Reflect.fields(rateSource);
		while (rateIndex < rateKeys.length) {
			string rateKey = haxe.lang.Runtime.toString(rateKeys.__get(rateIndex));
			rateIndex++;
			rateMap.Add(rateKey, haxe.lang.Runtime.toInt(Reflect.field(rateSource, rateKey)));
		}
		_rate = rateMap;
	}
	
	public Dictionary<string,int> rate { get { return _get_rate(); } }
	public int mineLevel { get { return _get_mineLevel(); } }
	public bool? isSelfMine { get { return _get_isSelfMine(); } }
	public int heroLimit { get { return _get_heroLimit(); } }
	public Dictionary<string,int> capacity { get { return _get_capacity(); } }
	
	protected Dictionary<string,int> _capacity;
	protected int _heroLimit;
	protected bool? _isSelfMine;
	protected int _mineLevel;
	protected Dictionary<string,int> _rate;
	
	protected Dictionary<string,int> _get_capacity() {
		return _capacity;
	}
	
	protected int _get_heroLimit() {
		return _heroLimit;
	}
	
	protected bool? _get_isSelfMine() {
		return _isSelfMine;
	}
	
	protected int _get_mineLevel() {
		return _mineLevel;
	}
	
	protected Dictionary<string,int> _get_rate() {
		return _rate;
	}
}
}

namespace lanvetor.rambo.defData {
public class GlobalMapCellMissionDef : GlobalMapCellDef {
	
	public GlobalMapCellMissionDef(object value) : base(value) {}
}
}

namespace lanvetor.rambo.defData {
public class GlobalMapCellNpcChainDef : GlobalMapCellDef {
	
	public GlobalMapCellNpcChainDef(object value) : base(value) {}
}
}

namespace lanvetor.rambo.defData {
public class GlobalMapCellPlayerBaseDef : GlobalMapCellDef {
	
	public GlobalMapCellPlayerBaseDef(object value) : base(value) {}
}
}

namespace lanvetor.rambo.defData {
public class GlobalMapCellStoryDef : GlobalMapCellDef {
	
	public GlobalMapCellStoryDef(object value) : base(value) {}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Temporary buff cell with a required list of consumable rewards and a required resource
/// multiplier.
/// </summary>
public class GlobalMapCellTemporaryBuffDef : GlobalMapCellDef {
	
	public GlobalMapCellTemporaryBuffDef(object value) : base(value) {
		haxe.root.Array source = (haxe.root.Array) haxe.lang.Runtime.getField(value, "rewardConsumables", 1254608705, true);
		int count = source.length;
		GlobalMapCellTemporaryBuffDef_rewardConsumables_element[] items = new GlobalMapCellTemporaryBuffDef_rewardConsumables_element[count];
		while (count-- > 0) items[count] = new GlobalMapCellTemporaryBuffDef_rewardConsumables_element(source.__get(count));
		_rewardConsumables = items;
		_rewardResourceMultiplier = haxe.lang.Runtime.getField_f(value, "rewardResourceMultiplier", 1390042430, true);
	}
	
	public double rewardResourceMultiplier { get { return _get_rewardResourceMultiplier(); } }
	public GlobalMapCellTemporaryBuffDef_rewardConsumables_element[] rewardConsumables { get { return _get_rewardConsumables(); } }
	
	protected GlobalMapCellTemporaryBuffDef_rewardConsumables_element[] _rewardConsumables;
	protected double _rewardResourceMultiplier;
	
	protected GlobalMapCellTemporaryBuffDef_rewardConsumables_element[] _get_rewardConsumables() {
		return _rewardConsumables;
	}
	
	protected double _get_rewardResourceMultiplier() {
		return _rewardResourceMultiplier;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// One consumable reward entry: amount, consumableId and weight are all required, and both numbers
/// are truncated to int.
/// </summary>
public class GlobalMapCellTemporaryBuffDef_rewardConsumables_element {
	
	public GlobalMapCellTemporaryBuffDef_rewardConsumables_element(object value) {
		_amount = (int)haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true);
		_consumableId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "consumableId", 103682910, true));
		_weight = (int)haxe.lang.Runtime.getField_f(value, "weight", 27685240, true);
	}
	
	public int weight { get { return _get_weight(); } }
	public string consumableId { get { return _get_consumableId(); } }
	public int amount { get { return _get_amount(); } }
	
	protected int _amount;
	protected string _consumableId;
	protected int _weight;
	
	protected int _get_amount() {
		return _amount;
	}
	
	protected string _get_consumableId() {
		return _consumableId;
	}
	
	protected int _get_weight() {
		return _weight;
	}
}
}

namespace lanvetor.rambo.defData {
public class GlobalMapCellZoneDef : GlobalMapCellDef {
	
	public GlobalMapCellZoneDef(object value) : base(value) {}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// The whole map: every field name under cells becomes a key, and its object is turned into a cell
/// definition.
/// </summary>
public class GlobalMapDef {
	
	public GlobalMapDef(object value) {
		object cellSource = haxe.lang.Runtime.getField(value, "cells", 1136675985, true);
		Dictionary<string,GlobalMapCellDef> cellMap = new Dictionary<string,GlobalMapCellDef>();
		int cellIndex = 0;
		haxe.root.Array cellKeys = Reflect.fields(cellSource);
		while (cellIndex < cellKeys.length) {
			string cellKey = haxe.lang.Runtime.toString(cellKeys.__get(cellIndex));
			cellIndex++;
			// The factory receives the base type name and the raw cell, and the result is stored
			// as GlobalMapCellDef, so callers test or cast it to reach subtype fields. A key
			// repeated in the fields list makes Add throw.
			cellMap.Add(cellKey, (GlobalMapCellDef) ChildClassFactory.create<object>("lanvetor.rambo.defData.GlobalMapCellDef", Reflect.field(cellSource, cellKey)));
		}
		_cells = cellMap;
	}
	
	public Dictionary<string,GlobalMapCellDef> cells { get { return _get_cells(); } }
	
	protected Dictionary<string,GlobalMapCellDef> _cells;
	
	protected Dictionary<string,GlobalMapCellDef> _get_cells() {
		return _cells;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Offer group settings: a required activityId and offers list, and an optional platform that stays
/// null when absent.
/// </summary>
public class GlobalOfferSettingsDef {
	
	public GlobalOfferSettingsDef(object value) {
		_activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "activityId", 1492434826, true));
		haxe.root.Array source = (haxe.root.Array) haxe.lang.Runtime.getField(value, "offers", 1614086999, true);
		int count = source.length;
		string[] items = new string[count];
		while (count-- > 0) items[count] = haxe.lang.Runtime.toString(source.__get(count));
		_offers = items;
		if (Reflect.hasField(value, "platform")) _platform = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "platform", 1744417459, true));
	}
	
	public string platform { get { return _get_platform(); } }
	public string[] offers { get { return _get_offers(); } }
	public string activityId { get { return _get_activityId(); } }
	
	protected string _activityId;
	protected string[] _offers;
	protected string _platform;
	
	protected string _get_activityId() {
		return _activityId;
	}
	
	protected string[] _get_offers() {
		return _offers;
	}
	
	protected string _get_platform() {
		return _platform;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Facility whose levels are GuerillaFacilityLevelDef; it adds no fields of its own.
/// </summary>
public class GuerillaFacilityDef : MapItemDef {
	
	public GuerillaFacilityDef(object value) : base(value) {}
	
	/// <summary>
	/// Returns GuerillaFacilityLevelDef objects in a MapItemLevelDef[] array, so callers cast
	/// elements to reach mapItemsLimit.
	/// </summary>
	protected override MapItemLevelDef[] _init_levels(object value) {
		haxe.root.Array a = (haxe.root.Array) value;
		int count = a.length;
		GuerillaFacilityLevelDef[] ret = new GuerillaFacilityLevelDef[count];
		while (count-- > 0) ret[count] = new GuerillaFacilityLevelDef(a.__get(count));
		return ret;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// A facility level that adds a required per-item limit map to the base level fields.
/// </summary>
public class GuerillaFacilityLevelDef : MapItemLevelDef {
	
	public GuerillaFacilityLevelDef(object value) : base(value) {
		// Converts each mapItemsLimit value with toInt; an empty object yields an empty, non-null
		// map.
		object limitSource = haxe.lang.Runtime.getField(value, "mapItemsLimit", 825248983, true);
		Dictionary<string,int> limitMap = new Dictionary<string,int>();
		int limitIndex = 0;
		haxe.root.Array limitKeys = Reflect.fields(limitSource);
		while (limitIndex < limitKeys.length) {
			string limitKey = haxe.lang.Runtime.toString(limitKeys.__get(limitIndex));
			limitIndex++;
			limitMap.Add(limitKey, haxe.lang.Runtime.toInt(Reflect.field(limitSource, limitKey)));
		}
		_mapItemsLimit = limitMap;
	}
	
	public Dictionary<string,int> mapItemsLimit { get { return _get_mapItemsLimit(); } }
	
	protected Dictionary<string,int> _mapItemsLimit;
	
	protected Dictionary<string,int> _get_mapItemsLimit() {
		return _mapItemsLimit;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Reward definition that can be updated in place after construction and announces each change
/// through an event.
/// </summary>
public class HeadhuntingRewardDef : global::lanvetor.rambo.gameData.IDispatcher {
	public event Action<HeadhuntingRewardDef_clanResource> clanResourceChanged;
	public event Action<string> statueChanged;
	
	/// <summary>
	/// Both fields are required; clanResource is wrapped in its own dispatchable object.
	/// </summary>
	public HeadhuntingRewardDef(object value) {
		_clanResource = new HeadhuntingRewardDef_clanResource(haxe.lang.Runtime.getField(value, "clanResource", 924927684, true));
		_statue = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "statue", 100394788, true));
	}
	
	public string statue { get { return _get_statue(); } }
	public HeadhuntingRewardDef_clanResource clanResource { get { return _get_clanResource(); } }
	
	protected HeadhuntingRewardDef_clanResource _clanResource;
	protected string _statue;
	
	protected HeadhuntingRewardDef_clanResource _get_clanResource() {
		return _clanResource;
	}
	
	protected string _get_statue() {
		return _statue;
	}
	
	/// <summary>
	/// Pops the first path key and treats the update as nested when keys remain. To set
	/// clanResource.amount, the caller pushes "amount" and then "clanResource"; this call pops
	/// "clanResource" and forwards the rest, and the child pops "amount" and sets it.
	/// </summary>
	public virtual bool Dispatch(Stack<string> path, object value) {
		string key = path.Pop();
		bool nested = path.Count > 0;
		switch (key) {
			case "clanResource": {
				if (!nested) {
					// Replacing the whole block creates a new object, so handlers subscribed to
					// the old instance's amountChanged or typeChanged stay on that instance and
					// hear no later changes.
					_clanResource = new HeadhuntingRewardDef_clanResource(value);
					// The event fires after the field is assigned, so a handler reading
					// clanResource already sees the new value.
					if (clanResourceChanged != null) clanResourceChanged(_clanResource);
				} else {
					clanResource.Dispatch(path, value);
				}
				break;
			}
			case "statue": {
				if (!nested) {
					_statue = haxe.lang.Runtime.toString(value);
					if (statueChanged != null) statueChanged(_statue);
				} else {
					// statue is a plain string, so a deeper path under it cannot be applied and
					// throws.
					throw new Exception("Invalid change dispatch: statue");
				}
				break;
			}
			// Pushing the key back restores the stack before returning false, so a caller can try
			// another target with the same path.
			default: { path.Push(key); return false; }
		}
		return true;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Clan resource reward whose amount and type can each be replaced later through Dispatch, with a
/// change event per field.
/// </summary>
public class HeadhuntingRewardDef_clanResource : global::lanvetor.rambo.gameData.IDispatcher {
	public event Action<int> amountChanged;
	public event Action<string> typeChanged;
	
	public HeadhuntingRewardDef_clanResource(object value) {
		// amount is truncated from double to int on construction, while Dispatch converts updates
		// with toInt.
		_amount = (int)haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true);
		_type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
	}
	
	public string type { get { return _get_type(); } }
	public int amount { get { return _get_amount(); } }
	
	protected int _amount;
	protected string _type;
	
	protected int _get_amount() {
		return _amount;
	}
	
	protected string _get_type() {
		return _type;
	}
	
	/// <summary>
	/// Both keys are leaves here: a path that still has entries after amount or type throws, and an
	/// unknown key is pushed back with a false result.
	/// </summary>
	public virtual bool Dispatch(Stack<string> path, object value) {
		string key = path.Pop();
		bool nested = path.Count > 0;
		switch (key) {
			case "amount": {
				if (!nested) {
					_amount = haxe.lang.Runtime.toInt(value);
					// The event carries the converted int, and the field is already updated when
					// handlers run.
					if (amountChanged != null) amountChanged(_amount);
				} else {
					throw new Exception("Invalid change dispatch: amount");
				}
				break;
			}
			case "type": {
				if (!nested) {
					_type = haxe.lang.Runtime.toString(value);
					if (typeChanged != null) typeChanged(_type);
				} else {
					throw new Exception("Invalid change dispatch: type");
				}
				break;
			}
			default: { path.Push(key); return false; }
		}
		return true;
	}
}
}

namespace lanvetor.rambo.defData {
/// <summary>
/// Storage-based headquarters whose levels are built through the factory and not by direct
/// construction.
/// </summary>
public class HeadquartersDef : ResourceStorageBaseDef {
	
	public HeadquartersDef(object value) : base(value) {}
	
	protected override MapItemLevelDef[] _init_levels(object value) {
		haxe.root.Array a = (haxe.root.Array) value;
		int count = a.length;
		HeadquartersLevelDef[] ret = new HeadquartersLevelDef[count];
		while (count-- > 0) ret[count] = (HeadquartersLevelDef)ChildClassFactory.create<object>("lanvetor.rambo.defData.HeadquartersLevelDef", a.__get(count));
		return ret;
	}
}
}
