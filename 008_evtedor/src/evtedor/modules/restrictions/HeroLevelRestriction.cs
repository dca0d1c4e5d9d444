/*
 * Checks a restriction record's heroLevel requirement against the player's stored hero. When
 * heroLevel carries a heroId, the hero is looked up in context storage under self.heroes by the
 * string form of that id, and its stored level is compared with the required level. Records
 * without heroLevel, or with heroLevel but no heroId, pass. getException returns one fixed message
 * for ensureRestrictionsMet to throw.
 */
#pragma warning disable 109
using haxe.lang;
namespace evtedor.modules.restrictions{
	public class HeroLevelRestriction : global::evtedor.modules.restrictions.RestrictionCheckerBase, global::haxe.lang.IHxObject, global::evtedor.modules.restrictions.RestrictionChecker {
		
		
		public HeroLevelRestriction(global::haxe.lang.EmptyObject empty):base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public HeroLevelRestriction(global::evtedor.Context context):base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.modules.restrictions.HeroLevelRestriction.__hx_ctor_rambo_modules_restrictions_HeroLevelRestriction(this, context);
		}
		
		
		protected static void __hx_ctor_rambo_modules_restrictions_HeroLevelRestriction(global::evtedor.modules.restrictions.HeroLevelRestriction __hx_this, global::evtedor.Context context) {
			global::evtedor.modules.restrictions.RestrictionCheckerBase.__hx_ctor_rambo_modules_restrictions_RestrictionCheckerBase(__hx_this, context);
		}
		
		
		public virtual bool passes(object r) {
			bool result = true;
			object hero = global::haxe.lang.Runtime.getField(r, "heroLevel", 783688490, true);
			if (( hero != default(object) )) {
				object heroId = global::haxe.lang.Runtime.getField(hero, "heroId", 138734197, true);
				// A missing heroId becomes -1, which turns the check off. An explicit heroId of -1
				// is treated the same way.
				int heroIdInt = ( (( heroId != default(object) )) ? (global::haxe.lang.Runtime.toInt(heroId)) : (-1) );
				if ((heroIdInt != -1)) {
					object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object heroes = ( (( self != default(object) )) ? (global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true)) : (default(object)) );
					// Heroes are keyed by the decimal string of the id; for example, heroId 7 is
					// read from self.heroes["7"].
					object heroInSlot = ( (( heroes != default(object) )) ? (global::haxe.root.Reflect.field(heroes, global::haxe.root.Std.@string(heroIdInt))) : (default(object)) );
					object heroFromSlot = default(object);
					// If no stored hero has that id, the check throws "Value is null!" instead of
					// returning false, so areRestrictionsMet throws in that case too.
					if ((heroInSlot != default(object))) {
						heroFromSlot = heroInSlot;
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/restrictions/HeroLevelRestriction.hx:11: characters 28-75)");
					}
					// The stored level plus one must reach the required level. A stored level of 4
					// passes a requirement of 5 (4 + 1 = 5 >= 5) but fails a requirement of 6.
					result = (( ((int) (global::haxe.lang.Runtime.getField_f(heroFromSlot, "level", 1919096196, true)) ) + 1 ) >= ((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) ));
				}
				
			}
			
			return result;
		}
		
		
		public virtual object getException(object r) {
			return "Недостаточный уровень героя";
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1492167897:{
					return new global::haxe.lang.Closure(this, "getException", 1492167897);
				}
				
				
				case 1848759167:{
					return new global::haxe.lang.Closure(this, "passes", 1848759167);
				}
				
				
				default:{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 1492167897:{
					return this.getException(dynargs[0]);
				}
				
				
				case 1848759167:{
					return this.passes(dynargs[0]);
				}
				
				
				default:{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
	}
}
