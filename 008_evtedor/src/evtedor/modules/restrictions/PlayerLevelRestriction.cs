/*
 * Checks a restriction record's playerLevel range against the player module's current level. When
 * playerLevel is present, minLevel is read on every check, maxLevel is optional, and both bounds
 * are inclusive. Records without playerLevel pass.
 */
#pragma warning disable 109
using haxe.lang;
namespace evtedor.modules.restrictions{
	public class PlayerLevelRestriction : global::evtedor.modules.restrictions.RestrictionCheckerBase, global::haxe.lang.IHxObject, global::evtedor.modules.restrictions.RestrictionChecker {
		
		
		public PlayerLevelRestriction(global::haxe.lang.EmptyObject empty):base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public PlayerLevelRestriction(global::evtedor.Context context):base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.modules.restrictions.PlayerLevelRestriction.__hx_ctor_rambo_modules_restrictions_PlayerLevelRestriction(this, context);
		}
		
		
		protected static void __hx_ctor_rambo_modules_restrictions_PlayerLevelRestriction(global::evtedor.modules.restrictions.PlayerLevelRestriction __hx_this, global::evtedor.Context context) {
			global::evtedor.modules.restrictions.RestrictionCheckerBase.__hx_ctor_rambo_modules_restrictions_RestrictionCheckerBase(__hx_this, context);
		}
		
		
		public virtual bool passes(object r) {
			bool result = true;
			object playerCheck = global::haxe.lang.Runtime.getField(r, "playerLevel", 2034350691, true);
			if (( playerCheck != default(object) )) {
				// For example, with minLevel 5 and maxLevel 10, current levels 5 through 10 pass.
				// Level 4 fails on the lower bound and level 11 fails on the upper bound.
				int level = this.context.modules.player.getCurrentLevel();
				if ((level < ((int) (global::haxe.lang.Runtime.getField_f(playerCheck, "minLevel", 1771733650, true)) ))) {
					result = false;
				}
				else {
					object maxLevel = global::haxe.lang.Runtime.getField(playerCheck, "maxLevel", 478177344, true);
					// The upper bound is consulted only after the lower bound holds, and a null
					// maxLevel means there is no upper limit.
					if (((( maxLevel != default(object) )) && ((level > ((int) (global::haxe.lang.Runtime.toInt(maxLevel)) ))))) {
						result = false;
					}
					
				}
				
			}
			
			return result;
		}
		
		
		public virtual object getException(object r) {
			return "Недостаточный уровень игрока";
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
