/*
 * Describes a battle modifier with a level, a main icon, a name and a required modification object
 * parsed into BattleModifier_modification. It also has an optional additional icon that stays null
 * when absent.
 */
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class BattleModifier {

		public BattleModifier(object value) {
			if (global::haxe.root.Reflect.hasField(value, "additionalIcon")) {
				this._additionalIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "additionalIcon", 120196096, true));
			}
			// level is read as a double and truncated to int, so 3.7 is stored as 3.
			this._level = (int) (global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true) );
			this._mainIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "mainIcon", 506813522, true));
			// The nested modification is parsed unconditionally. Which of its effects and
			// restrictions apply is decided by BattleModifier_modification's own presence checks.
			this._modification = new global::lanvetor.rambo.defData.BattleModifier_modification(global::haxe.lang.Runtime.getField(value, "modification", 363072348, true));
			this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
		}
		
		protected string _additionalIcon;
		
		public string additionalIcon { get {
			return this._get_additionalIcon();
		} }
		
		protected string _get_additionalIcon() {
			return this._additionalIcon;
		}
		
		
		protected int _level;
		
		public int level { get {
			return this._get_level();
		} }
		
		protected int _get_level() {
			return this._level;
		}
		
		
		protected string _mainIcon;
		
		public string mainIcon { get {
			return this._get_mainIcon();
		} }
		
		protected string _get_mainIcon() {
			return this._mainIcon;
		}
		
		
		protected global::lanvetor.rambo.defData.BattleModifier_modification _modification;
		
		public global::lanvetor.rambo.defData.BattleModifier_modification modification { get {
			return this._get_modification();
		} }
		
		protected global::lanvetor.rambo.defData.BattleModifier_modification _get_modification() {
			return this._modification;
		}
		
		
		protected string _name;
		
		public string name { get {
			return this._get_name();
		} }
		
		protected string _get_name() {
			return this._name;
		}
		
		
	}
}
