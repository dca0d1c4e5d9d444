/*
 * Airport level type that adds no fields or behaviour to MapItemLevelDef.
 */
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class AirportLevelDef : global::lanvetor.rambo.defData.MapItemLevelDef {

		public AirportLevelDef(object value) : base(value) {
		}
		
	}
}
