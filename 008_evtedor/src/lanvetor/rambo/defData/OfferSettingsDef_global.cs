  /*
   * Reads a required list of global offer settings, converted element by element into
   * GlobalOfferSettingsDef, and an optional icon string.
   */
  using System;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class OfferSettingsDef_global {
		protected lanvetor.rambo.defData.GlobalOfferSettingsDef[] _globalOffers;
		
		protected string _icon;
		
		
		public OfferSettingsDef_global(object value ) {
			global::haxe.root.Array offersArray = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "globalOffers", 1048794394, true)) );
			int offerCount = offersArray.length;
			global::lanvetor.rambo.defData.GlobalOfferSettingsDef[] result = new global::lanvetor.rambo.defData.GlobalOfferSettingsDef[offerCount];
			// Fills from the last index to 0, so the result keeps source order; an empty list
			// gives an empty array.
			while (offerCount-- > 0) {
				result[offerCount] = new global::lanvetor.rambo.defData.GlobalOfferSettingsDef(offersArray.__get(offerCount));
			}
			this._globalOffers = result;
			// Without an icon field, icon stays null.
			if (global::haxe.root.Reflect.hasField(value, "icon")) {
				this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			}
			
		}
		
		
		public string icon {
			get { return this._get_icon(); }
		}
		
		
		public lanvetor.rambo.defData.GlobalOfferSettingsDef[] globalOffers {
			get { return this._get_globalOffers(); }
		}
		
		
		protected lanvetor.rambo.defData.GlobalOfferSettingsDef[] _get_globalOffers() {
			return this._globalOffers;
		}
		
		
		protected string _get_icon() {
			return this._icon;
		}
		
		
	}
}
