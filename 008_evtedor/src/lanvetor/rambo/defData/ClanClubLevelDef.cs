/*
 * Adds nothing to MapItemLevelDef, passing the raw value to its constructor.
 */
namespace lanvetor.rambo.defData {
	public class ClanClubLevelDef : MapItemLevelDef {
		public ClanClubLevelDef( object value ) : base( value ) {
		}
	}
}
