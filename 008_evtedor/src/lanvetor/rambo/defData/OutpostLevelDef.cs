/*
 * Adds nothing to MapItemLevelDef; the raw level goes straight to base.
 */
using haxe.root;

namespace lanvetor.rambo.defData {
	public class OutpostLevelDef : lanvetor.rambo.defData.MapItemLevelDef {
		public OutpostLevelDef(object value ) : base(((object) (value) )) {
		}
		
	}
}
