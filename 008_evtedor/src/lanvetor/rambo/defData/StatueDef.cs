/*
 * Holds the perk data for a statue. It is built by passing the raw perksData field to PerkDataDef
 * and exposed unchanged through one property.
 */
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class StatueDef {
		public  StatueDef(object value) {
			this._perksData = new lanvetor.rambo.defData.PerkDataDef(haxe.lang.Runtime.getField(value, "perksData", 194292879, true));
		}
		
		
		protected lanvetor.rambo.defData.PerkDataDef _perksData;
		public lanvetor.rambo.defData.PerkDataDef perksData {
			get {
				return this._get_perksData();
			}
		}
		
		
		protected lanvetor.rambo.defData.PerkDataDef _get_perksData() {
			return this._perksData;
		}
	}
}
