/*
 * Converts a hero skill definition into typed values: required description strings and type, a
 * required effects array, an optional stackup flag and an optional upgradeLevels array. Both
 * arrays are filled from the end so each element keeps its source index. The two arrays differ
 * when their key is absent. effects is read without a check and is assigned whenever construction
 * succeeds. upgradeLevels stays null when its key is missing and is an empty array only when
 * present but empty.
 */
namespace lanvetor.rambo.defData {
	public class HeroSkillDef {
		protected string _additionalDesc;
		protected string _desc;
		protected lanvetor.rambo.defData.HeroSkillEffectDef[] _effects;
		protected string _shortDesc;
		/// <summary>
		/// Three states: null when absent, otherwise true or false from toBool.
		/// </summary>
		protected bool? _stackup;
		protected string _type;
		protected lanvetor.rambo.defData.HeroSkillUpgradeLevelDef[] _upgradeLevels;
		public HeroSkillDef(global::System.Object value) {
			this._additionalDesc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "additionalDesc", 64848600, true));
			this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			// Cast to a Haxe array; anything else throws InvalidCastException and the skill is not
			// built.
			global::haxe.root.Array effectsSource = (global::haxe.root.Array) global::haxe.lang.Runtime.getField(value, "effects", 776725698, true);
			int effectsCount = effectsSource.length;
			lanvetor.rambo.defData.HeroSkillEffectDef[] effectsResult = new lanvetor.rambo.defData.HeroSkillEffectDef[effectsCount];
			while(effectsCount-- > 0) {
				effectsResult[effectsCount] = (lanvetor.rambo.defData.HeroSkillEffectDef) new lanvetor.rambo.defData.HeroSkillEffectDef(effectsSource.__get(effectsCount));
			}
			this._effects = effectsResult;
			this._shortDesc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "shortDesc", 321453293, true));
			if (global::haxe.root.Reflect.hasField(value, "stackup")) {
				this._stackup = ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "stackup", 724184995, true)));
			}
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			// Checked for presence first, so callers must test upgradeLevels for null before
			// reading its Length.
			if (global::haxe.root.Reflect.hasField(value, "upgradeLevels")) {
				global::haxe.root.Array upgradeLevelsSource = (global::haxe.root.Array) global::haxe.lang.Runtime.getField(value, "upgradeLevels", 627655723, true);
				int upgradeLevelsCount = upgradeLevelsSource.length;
				lanvetor.rambo.defData.HeroSkillUpgradeLevelDef[] upgradeLevelsResult = new lanvetor.rambo.defData.HeroSkillUpgradeLevelDef[upgradeLevelsCount];
				while(upgradeLevelsCount-- > 0) {
					// Each level object is handed whole to HeroSkillUpgradeLevelDef in source
					// order, so source index 0 becomes result index 0.
					upgradeLevelsResult[upgradeLevelsCount] = (lanvetor.rambo.defData.HeroSkillUpgradeLevelDef) new lanvetor.rambo.defData.HeroSkillUpgradeLevelDef(upgradeLevelsSource.__get(upgradeLevelsCount));
				}
				this._upgradeLevels = upgradeLevelsResult;
			}
		}
		/// <summary>
		/// Returns the stored array itself, so changing an element is seen by every later reader.
		/// </summary>
		public lanvetor.rambo.defData.HeroSkillUpgradeLevelDef[] upgradeLevels {
			get {
				return  this._get_upgradeLevels();
			}
		}
		public string type {
			get {
				return  this._get_type();
			}
		}
		public bool? stackup {
			get {
				return  this._get_stackup();
			}
		}
		public string shortDesc {
			get {
				return  this._get_shortDesc();
			}
		}
		public lanvetor.rambo.defData.HeroSkillEffectDef[] effects {
			get {
				return  this._get_effects();
			}
		}
		public string desc {
			get {
				return  this._get_desc();
			}
		}
		public string additionalDesc {
			get {
				return  this._get_additionalDesc();
			}
		}
		protected string _get_additionalDesc() {
			return  this._additionalDesc;
		}
		protected string _get_desc() {
			return  this._desc;
		}
		protected lanvetor.rambo.defData.HeroSkillEffectDef[] _get_effects() {
			return  this._effects;
		}
		protected string _get_shortDesc() {
			return  this._shortDesc;
		}
		protected bool? _get_stackup() {
			return  this._stackup;
		}
		protected string _get_type() {
			return  this._type;
		}
		protected lanvetor.rambo.defData.HeroSkillUpgradeLevelDef[] _get_upgradeLevels() {
			return  this._upgradeLevels;
		}
	}
}
