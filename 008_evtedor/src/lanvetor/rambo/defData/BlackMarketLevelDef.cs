/*
 * Black market level that, after the MapItemLevelDef base constructor runs, adds a required
 * reputationLimits object copied into a string-to-int dictionary.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class BlackMarketLevelDef : global::lanvetor.rambo.defData.MapItemLevelDef {

		public BlackMarketLevelDef(object value) : base(value) {
			object limitsSource = global::haxe.lang.Runtime.getField(value, "reputationLimits", 418646513, true);
			global::System.Collections.Generic.Dictionary<string, int> limits = new global::System.Collections.Generic.Dictionary<string, int>();
			 int limitIndex = 0;
			 // Reflect.fields supplies the key names of the limits object; an object with no
			 // fields leaves the dictionary empty, not null.
			 global::haxe.root.Array limitKeys = global::haxe.root.Reflect.fields(limitsSource);
			while (( limitIndex < limitKeys.length )) {
				 string key = global::haxe.lang.Runtime.toString(limitKeys.__get(limitIndex));
				limitIndex = (limitIndex + 1);
				// Each field name becomes a key, and its value goes through toInt. Dictionary.Add
				// throws if a key repeats. A fresh dictionary is built for each level, so levels
				// do not share limits.
				limits.Add(key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(limitsSource, key)));
			}
			this._reputationLimits = limits;
		}
		
		protected global::System.Collections.Generic.Dictionary<string, int> _reputationLimits;
		
		public global::System.Collections.Generic.Dictionary<string, int> reputationLimits { get {
			return this._get_reputationLimits();
		} }
		
		protected global::System.Collections.Generic.Dictionary<string, int> _get_reputationLimits() {
			return this._reputationLimits;
		}
		
		
	}
}
