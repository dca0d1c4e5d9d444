/*
 * Holds one string, view, read from the raw config object at construction and returned unchanged
 * by its getter.
 */
using haxe.root;

namespace lanvetor.rambo.defData {
	public class NpcDef {
		protected string _view;
		
		
		public NpcDef(object value ) {
			this._view = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "view", 1313813093, true));
		}
		
		
		public string view {
			get { return this._get_view(); }
		}
		
		
		protected string _get_view() {
			return this._view;
		}
		
		
	}
}
