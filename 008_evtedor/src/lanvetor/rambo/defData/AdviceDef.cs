/*
 * Wraps one advice entry: a required condition object parsed into AdviceConditionDef, plus short
 * and long description strings. All three are read unconditionally in the constructor and returned
 * unchanged by the properties.
 */
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class AdviceDef {

		public AdviceDef(object value) {
			// condition has no presence check, so the nested object is always passed on.
			// AdviceConditionDef's own hasField checks then decide which conditions are set.
			this._condition = new global::lanvetor.rambo.defData.AdviceConditionDef(global::haxe.lang.Runtime.getField(value, "condition", 2083776923, true));
			this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			this._longDesc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "longDesc", 534617581, true));
		}
		
		protected global::lanvetor.rambo.defData.AdviceConditionDef _condition;
		
		public global::lanvetor.rambo.defData.AdviceConditionDef condition { get {
			return this._get_condition();
		} }

		protected global::lanvetor.rambo.defData.AdviceConditionDef _get_condition() {
			return this._condition;
		}
		
		
		protected string _desc;
		
		public string desc { get {
			return this._get_desc();
		} }
		
		protected string _get_desc() {
			return this._desc;
		}
		
		
		protected string _longDesc;
		
		public string longDesc { get {
			return this._get_longDesc();
		} }
		
		protected string _get_longDesc() {
			return this._longDesc;
		}
		
		
	}
}
