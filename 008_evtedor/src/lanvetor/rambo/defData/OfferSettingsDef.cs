/*
 * Splits offer settings into a global part and a local part, each parsed by its own def from the
 * matching required field of the raw object.
 */
using haxe.root;

namespace lanvetor.rambo.defData {
	public class OfferSettingsDef {
		protected lanvetor.rambo.defData.OfferSettingsDef_global _global;
		
		protected lanvetor.rambo.defData.LocalOfferSettingsDef _local;
		
		
		public OfferSettingsDef(object value ) {
			this._global = new lanvetor.rambo.defData.OfferSettingsDef_global(global::haxe.lang.Runtime.getField(value, "global", 665989475, true));
			this._local = new lanvetor.rambo.defData.LocalOfferSettingsDef(global::haxe.lang.Runtime.getField(value, "local", 2029046123, true));
		}
		
		
		public lanvetor.rambo.defData.LocalOfferSettingsDef local {
			get { return this._get_local(); }
		}
		
		
		public lanvetor.rambo.defData.OfferSettingsDef_global @global {
			get { return this._get_global(); }
		}
		
		
		protected lanvetor.rambo.defData.OfferSettingsDef_global _get_global() {
			return this._global;
		}
		
		
		protected lanvetor.rambo.defData.LocalOfferSettingsDef _get_local() {
			return this._local;
		}
		
		
	}
}
