/*
 * Map item definition whose levels come from a Haxe array.
 */
using System;

namespace lanvetor.rambo.defData {
	public class ClanClubDef : MapItemDef {
		public ClanClubDef( object value ) : base( value ) {
		}

		protected override MapItemLevelDef[] _init_levels( object value ) {
			var arr = ( haxe.root.Array )value;
			var count = arr.length;
			var levels = new ClanClubLevelDef[ count ];
			while( count-- > 0 ) levels[ count ] = new ClanClubLevelDef( arr.__get( count ) );
			return levels;
		}
	}
}
