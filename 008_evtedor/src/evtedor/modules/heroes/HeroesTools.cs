/*
 * Picks, from a heroes map, the string ids of heroes whose defId is in a given list, keeping
 * orderedKeys order; HeroesRentModule uses this to choose heroes to toggle.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.modules.heroes {
	public class HeroesTools : HxObject {
		public HeroesTools(EmptyObject empty) {
		}
		public HeroesTools() {
			global::evtedor.modules.heroes.HeroesTools.__hx_ctor_rambo_modules_heroes_HeroesTools(this);
		}
		protected static void __hx_ctor_rambo_modules_heroes_HeroesTools(global::evtedor.modules.heroes.HeroesTools __hx_this) {
		}
		
		/// <summary>
		/// Each key is tested by the captured predicate; a hero missing defId is not guarded here.
		/// </summary>
		public static Array getHeroesIds(object heroes, Array heroDefIds) {
			return global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes).filter(new global::evtedor.modules.heroes.HeroesTools_getHeroesIds_9__Fun(heroes, heroDefIds));
		}
		
	}
}
