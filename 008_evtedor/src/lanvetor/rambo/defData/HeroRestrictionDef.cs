/*
 * Holds up to two optional hero restrictions, one on level and one on rank, each built only when
 * its key exists. Either, both or neither may be null, so callers must check each one before use.
 * When a key is present, its object goes to the nested constructor, which reads level or rank
 * without a presence check.
 */
namespace lanvetor.rambo.defData {
	public class HeroRestrictionDef {
		protected lanvetor.rambo.defData.HeroRestrictionDef_HeroLevelGreaterThanRestriction _HeroLevelGreaterThanRestriction;
		protected lanvetor.rambo.defData.HeroRestrictionDef_HeroRankGreaterThanRestriction _HeroRankGreaterThanRestriction;
		public HeroRestrictionDef(global::System.Object value) {
			// Key names are matched exactly, including their leading capital letter.
			if (global::haxe.root.Reflect.hasField(value, "HeroLevelGreaterThanRestriction")) {
				this._HeroLevelGreaterThanRestriction = (lanvetor.rambo.defData.HeroRestrictionDef_HeroLevelGreaterThanRestriction) new lanvetor.rambo.defData.HeroRestrictionDef_HeroLevelGreaterThanRestriction(global::haxe.lang.Runtime.getField(value, "HeroLevelGreaterThanRestriction", 856154363, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "HeroRankGreaterThanRestriction")) {
				this._HeroRankGreaterThanRestriction = (lanvetor.rambo.defData.HeroRestrictionDef_HeroRankGreaterThanRestriction) new lanvetor.rambo.defData.HeroRestrictionDef_HeroRankGreaterThanRestriction(global::haxe.lang.Runtime.getField(value, "HeroRankGreaterThanRestriction", 1176344023, true));
			}
		}
		public lanvetor.rambo.defData.HeroRestrictionDef_HeroRankGreaterThanRestriction HeroRankGreaterThanRestriction {
			get {
				return  this._get_HeroRankGreaterThanRestriction();
			}
		}
		public lanvetor.rambo.defData.HeroRestrictionDef_HeroLevelGreaterThanRestriction HeroLevelGreaterThanRestriction {
			get {
				return  this._get_HeroLevelGreaterThanRestriction();
			}
		}
		protected lanvetor.rambo.defData.HeroRestrictionDef_HeroLevelGreaterThanRestriction _get_HeroLevelGreaterThanRestriction() {
			return  this._HeroLevelGreaterThanRestriction;
		}
		protected lanvetor.rambo.defData.HeroRestrictionDef_HeroRankGreaterThanRestriction _get_HeroRankGreaterThanRestriction() {
			return  this._HeroRankGreaterThanRestriction;
		}
	}
}
