/*
 * Builds a hero definition from a loosely typed Haxe object, after the UnitDefBase constructor has
 * already consumed the same object. The constructor copies each field once into a protected
 * backing field. Arrays and nested objects become typed C# arrays and definition objects, numbers
 * become int or double, and text goes through the Haxe runtime's string conversion. Fields read
 * without a hasField check are required, while each optional one stays null when its key is
 * absent. Every public property reads through a protected _get_ method and none has a setter, so
 * values stay as the constructor left them.
 */
namespace lanvetor.rambo.defData {
	public class HeroDef : lanvetor.rambo.defData.UnitDefBase {
		protected string[] _abilityTypes;
		protected lanvetor.rambo.defData.HeroDef_baseStats _baseStats;
		protected lanvetor.rambo.defData.HeroBoostData _boost;
		protected string _dailyRewardIcon;
		/// <summary>
		/// Three states: null when the key is missing, otherwise the converted true or false. The
		/// other nullable fields below follow the same rule.
		/// </summary>
		protected bool? _limited;
		protected int _partCount;
		protected string _presentationDescText;
		protected lanvetor.rambo.defData.HeroDef_rareReceipt_element[] _rareReceipt;
		protected lanvetor.rambo.defData.RentableDef _rentable;
		protected lanvetor.rambo.defData.RestrictionsDef _restriction;
		protected string _skillId;
		protected double? _squadSpeedPercent;
		protected lanvetor.rambo.defData.HeroDef_starter _starter;
		protected int? _stunRemoveWeight;
		protected string _tooltipText;
		protected bool? _uniqueSubscriptionHero;
		public HeroDef(global::System.Object value) : base(value) {
			// The source is cast straight to haxe.root.Array. A value of any other type throws
			// InvalidCastException here and the whole definition is not built.
			global::haxe.root.Array abilityTypesSource = (global::haxe.root.Array) global::haxe.lang.Runtime.getField(value, "abilityTypes", 2007185007, true);
			int abilityTypesCount = abilityTypesSource.length;
			string[] abilityTypesResult = new string[abilityTypesCount];
			// Fills from the end. For a source of length 3 the test sees 3, 2 and 1 and writes
			// indexes 2, 1 and 0, so source order is kept. A zero-length source gives an empty
			// array, not null.
			while(abilityTypesCount-- > 0) {
				abilityTypesResult[abilityTypesCount] = global::haxe.lang.Runtime.toString(abilityTypesSource.__get(abilityTypesCount));
			}
			this._abilityTypes = abilityTypesResult;
			// baseStats is required and wrapped unconditionally, so the nested object must carry
			// its own damage and health.
			this._baseStats = (lanvetor.rambo.defData.HeroDef_baseStats) new lanvetor.rambo.defData.HeroDef_baseStats(global::haxe.lang.Runtime.getField(value, "baseStats", 334504014, true));
			// Optional nested objects: an absent key leaves the field null, so callers must check
			// boost before using it.
			if (global::haxe.root.Reflect.hasField(value, "boost")) {
				this._boost = (lanvetor.rambo.defData.HeroBoostData) new lanvetor.rambo.defData.HeroBoostData(global::haxe.lang.Runtime.getField(value, "boost", 922232611, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "dailyRewardIcon")) {
				this._dailyRewardIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "dailyRewardIcon", 977829825, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "limited")) {
				this._limited = ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "limited", 250870874, true)));
			}
			// getField_f yields a double, and the int cast drops the fraction toward zero, so 4.7
			// becomes 4 and -1.5 becomes -1.
			this._partCount = (int) global::haxe.lang.Runtime.getField_f(value, "partCount", 960536540, true);
			if (global::haxe.root.Reflect.hasField(value, "presentationDescText")) {
				this._presentationDescText = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "presentationDescText", 1447797656, true));
			}
			// Unlike abilityTypes, an absent rareReceipt leaves null rather than an empty array,
			// so callers must tell the two cases apart.
			if (global::haxe.root.Reflect.hasField(value, "rareReceipt")) {
				global::haxe.root.Array rareReceiptSource = (global::haxe.root.Array) global::haxe.lang.Runtime.getField(value, "rareReceipt", 928283574, true);
				int rareReceiptCount = rareReceiptSource.length;
				lanvetor.rambo.defData.HeroDef_rareReceipt_element[] rareReceiptResult = new lanvetor.rambo.defData.HeroDef_rareReceipt_element[rareReceiptCount];
				while(rareReceiptCount-- > 0) {
					// Each element object is handed whole to HeroDef_rareReceipt_element, which
					// reads its own required fields.
					rareReceiptResult[rareReceiptCount] = (lanvetor.rambo.defData.HeroDef_rareReceipt_element) new lanvetor.rambo.defData.HeroDef_rareReceipt_element(rareReceiptSource.__get(rareReceiptCount));
				}
				this._rareReceipt = rareReceiptResult;
			}
			if (global::haxe.root.Reflect.hasField(value, "rentable")) {
				this._rentable = (lanvetor.rambo.defData.RentableDef) new lanvetor.rambo.defData.RentableDef(global::haxe.lang.Runtime.getField(value, "rentable", 1720980691, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "restriction")) {
				// Built through ChildClassFactory by type name rather than by a direct
				// constructor. The returned object is cast, so anything that is not a
				// RestrictionsDef throws InvalidCastException.
				this._restriction = (lanvetor.rambo.defData.RestrictionsDef) global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			// skillId and tooltipText are required strings, read without a presence check.
			this._skillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "skillId", 857480140, true));
			if (global::haxe.root.Reflect.hasField(value, "squadSpeedPercent")) {
				// Kept as a double with no rounding, so 12.5 stays 12.5.
				this._squadSpeedPercent = ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "squadSpeedPercent", 1082569688, true)));
			}
			if (global::haxe.root.Reflect.hasField(value, "starter")) {
				this._starter = (lanvetor.rambo.defData.HeroDef_starter) new lanvetor.rambo.defData.HeroDef_starter(global::haxe.lang.Runtime.getField(value, "starter", 890972495, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "stunRemoveWeight")) {
				// The toInt result is wrapped as int?, so a present value of 0 stays distinct from
				// an absent key, which is null.
				this._stunRemoveWeight = ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "stunRemoveWeight", 662322486, true)));
			}
			this._tooltipText = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "tooltipText", 1693311824, true));
			if (global::haxe.root.Reflect.hasField(value, "uniqueSubscriptionHero")) {
				this._uniqueSubscriptionHero = ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "uniqueSubscriptionHero", 1002706664, true)));
			}
		}
		public bool? uniqueSubscriptionHero {
			get {
				return  this._get_uniqueSubscriptionHero();
			}
		}
		public string tooltipText {
			get {
				return  this._get_tooltipText();
			}
		}
		public int? stunRemoveWeight {
			get {
				return  this._get_stunRemoveWeight();
			}
		}
		public lanvetor.rambo.defData.HeroDef_starter starter {
			get {
				return  this._get_starter();
			}
		}
		public double? squadSpeedPercent {
			get {
				return  this._get_squadSpeedPercent();
			}
		}
		public string skillId {
			get {
				return  this._get_skillId();
			}
		}
		public lanvetor.rambo.defData.RestrictionsDef restriction {
			get {
				return  this._get_restriction();
			}
		}
		public lanvetor.rambo.defData.RentableDef rentable {
			get {
				return  this._get_rentable();
			}
		}
		public lanvetor.rambo.defData.HeroDef_rareReceipt_element[] rareReceipt {
			get {
				return  this._get_rareReceipt();
			}
		}
		public string presentationDescText {
			get {
				return  this._get_presentationDescText();
			}
		}
		public int partCount {
			get {
				return  this._get_partCount();
			}
		}
		public bool? limited {
			get {
				return  this._get_limited();
			}
		}
		public string dailyRewardIcon {
			get {
				return  this._get_dailyRewardIcon();
			}
		}
		public lanvetor.rambo.defData.HeroBoostData boost {
			get {
				return  this._get_boost();
			}
		}
		public lanvetor.rambo.defData.HeroDef_baseStats baseStats {
			get {
				return  this._get_baseStats();
			}
		}
		public string[] abilityTypes {
			get {
				return  this._get_abilityTypes();
			}
		}
		/// <summary>
		/// Getters return the stored references. Arrays and nested definitions handed out are the
		/// same instances held here, so changing an element returned by abilityTypes changes it for
		/// every later reader.
		/// </summary>
		protected string[] _get_abilityTypes() {
			return  this._abilityTypes;
		}
		protected lanvetor.rambo.defData.HeroDef_baseStats _get_baseStats() {
			return  this._baseStats;
		}
		protected lanvetor.rambo.defData.HeroBoostData _get_boost() {
			return  this._boost;
		}
		protected string _get_dailyRewardIcon() {
			return  this._dailyRewardIcon;
		}
		protected bool? _get_limited() {
			return  this._limited;
		}
		protected int _get_partCount() {
			return  this._partCount;
		}
		protected string _get_presentationDescText() {
			return  this._presentationDescText;
		}
		protected lanvetor.rambo.defData.HeroDef_rareReceipt_element[] _get_rareReceipt() {
			return  this._rareReceipt;
		}
		protected lanvetor.rambo.defData.RentableDef _get_rentable() {
			return  this._rentable;
		}
		protected lanvetor.rambo.defData.RestrictionsDef _get_restriction() {
			return  this._restriction;
		}
		protected string _get_skillId() {
			return  this._skillId;
		}
		protected double? _get_squadSpeedPercent() {
			return  this._squadSpeedPercent;
		}
		protected lanvetor.rambo.defData.HeroDef_starter _get_starter() {
			return  this._starter;
		}
		protected int? _get_stunRemoveWeight() {
			return  this._stunRemoveWeight;
		}
		protected string _get_tooltipText() {
			return  this._tooltipText;
		}
		protected bool? _get_uniqueSubscriptionHero() {
			return  this._uniqueSubscriptionHero;
		}
	}
}
