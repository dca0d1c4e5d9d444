/*
 * Reads one offer from a raw config object: an optional restriction made through
 * ChildClassFactory, a required Options block of reward choices, and a required tier string.
 */
using haxe.root;

namespace lanvetor.rambo.defData {
	public class OfferDef {
		protected lanvetor.rambo.defData.RestrictionsDef _restriction;
		
		protected lanvetor.rambo.defData.Options _rewardOptions;
		
		protected string _tier;
		
		
		public OfferDef(object value ) {
			// A missing restriction leaves _restriction null, so users of the restriction property
			// must handle null.
			if (global::haxe.root.Reflect.hasField(value, "restriction")) {
				object restrictionObject = global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true);
				this._restriction = ((global::lanvetor.rambo.defData.RestrictionsDef) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", restrictionObject)) );
			}
			
			// Options parses its own offset, option list and selection strategy from this nested
			// object.
			this._rewardOptions = new lanvetor.rambo.defData.Options(global::haxe.lang.Runtime.getField(value, "rewardOptions", 945691567, true));
			this._tier = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "tier", 1291633954, true));
		}
		
		
		public string tier {
			get { return this._get_tier(); }
		}
		
		
		public lanvetor.rambo.defData.Options rewardOptions {
			get { return this._get_rewardOptions(); }
		}
		
		
		public lanvetor.rambo.defData.RestrictionsDef restriction {
			get { return this._get_restriction(); }
		}
		
		
		protected lanvetor.rambo.defData.RestrictionsDef _get_restriction() {
			return this._restriction;
		}
		
		
		protected lanvetor.rambo.defData.Options _get_rewardOptions() {
			return this._rewardOptions;
		}
		
		
		protected string _get_tier() {
			return this._tier;
		}
		
		
	}
}
