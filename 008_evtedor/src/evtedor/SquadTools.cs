/*
 * Static checks on a squad held as a dynamic object. Units come from the squad's own units
 * collection, and hero availability is looked up in the player's stored hero data; isEmpty and
 * isStaffed combine the two tests.
 */
using haxe.lang;
namespace evtedor{
	public class SquadTools : haxe.lang.HxObject {
		
		public SquadTools(haxe.lang.EmptyObject empty){
		}
		
		public SquadTools() {
			global::evtedor.SquadTools.__hx_ctor_rambo_SquadTools(this);
		}
		
		
		protected static   void __hx_ctor_rambo_SquadTools(global::evtedor.SquadTools __hx_this) {
		}
		
		
		/// <summary>
		/// A squad with no units field, or with a units count of zero or less, counts as having no
		/// units.
		/// </summary>
		public static   bool hasUnits(object squad) {
			object value = ((object) (global::haxe.lang.Runtime.getField(squad, "units", 652700015, true)) );
			if (( value != default(object) )) {
				return ( ((int) (global::haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)) ) > 0 );
			}
			else {
				return false;
			}
			
		}
		
		
		/// <summary>
		/// The squad's hero id becomes a string key into self.heroes. For hero id 7, the entry
		/// under "7" must exist and have no deathEndTime, so a hero whose death end time is set
		/// counts as absent.
		/// </summary>
		public static   bool hasHero(object squad, global::evtedor.core.DataStorage storage) {
			object value = ((object) (global::haxe.lang.Runtime.getField(squad, "heroId", 138734197, true)) );
			if (( value != default(object) )) {
				object value1 = ((object) (global::haxe.lang.Runtime.getField(storage.data, "self", 1280347020, true)) );
				object value2 = ((object) (( value1 == default(object) ? ((object) (default(object))) : global::haxe.lang.Runtime.getField(value1, "heroes", 138740456, true) )) );
				object value3 = ((object) (( value2 == default(object) ? ((object) (default(object))) : global::haxe.root.Reflect.field(value2, global::haxe.root.Std.@string(((object) (global::haxe.lang.Runtime.toInt(value)) ))) )) );
				// A missing self, missing heroes map or missing hero entry gives null here, which
				// returns false.
				return ( ( value3 != default(object) ) && ( global::haxe.lang.Runtime.getField(value3, "deathEndTime", 823340212, true) == default(object) ) );
			}
			 else {
				return false;
			}
			
		}
		
		
		/// <summary>
		/// Empty means neither units nor an available hero, so a squad with only a hero is not
		/// empty.
		/// </summary>
		public static   bool isEmpty(object squad, global::evtedor.core.DataStorage storage) {
			if (!( global::evtedor.SquadTools.hasUnits(squad) )) {
				return !( global::evtedor.SquadTools.hasHero(squad, storage) );
			}
			else {
				return false;
			}
			
		}
		
		
		public static   bool isStaffed(object squad, global::evtedor.core.DataStorage storage) {
			if (global::evtedor.SquadTools.hasUnits(squad)) {
				return global::evtedor.SquadTools.hasHero(squad, storage);
			}
			else {
				return false;
			}
			
		}
		
		
	}
}
