/*
 * Extends MapItemLevelDef with one required clear section parsed from the same raw level object.
 */
using haxe.root;

namespace lanvetor.rambo.defData {
	public class ObstacleLevelDef : lanvetor.rambo.defData.MapItemLevelDef {
		protected lanvetor.rambo.defData.ObstacleLevelDef_clear _clear;
		
		
		public ObstacleLevelDef(object value ) : base(value) {
			// The base constructor has already run on the same value before clear is parsed.
			this._clear = new global::lanvetor.rambo.defData.ObstacleLevelDef_clear(global::haxe.lang.Runtime.getField(value, "clear", 1213952397, true));
		}
		
		
		public lanvetor.rambo.defData.ObstacleLevelDef_clear clear {
			get { return this._get_clear(); }
		}
		
		
		protected lanvetor.rambo.defData.ObstacleLevelDef_clear _get_clear() {
			return this._clear;
		}
		
	}
}
