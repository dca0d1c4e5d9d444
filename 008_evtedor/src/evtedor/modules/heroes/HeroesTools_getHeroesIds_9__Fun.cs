/*
 * Filter predicate for getHeroesIds: it captures the heroes map and the wanted defIds. For each
 * key it reports whether that hero's defId occurs in the list.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.modules.heroes {
	public class HeroesTools_getHeroesIds_9__Fun : Function {
		public HeroesTools_getHeroesIds_9__Fun(object heroes, Array heroDefIds) : base(1, 0) {
			this.heroes = heroes;
			this.heroDefIds = heroDefIds;
		}
		
		public object heroes;
		public Array heroDefIds;
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// The key can arrive as a number when no dynamic value is passed; either way it
			// becomes a string.
			string heroId = ( ((__fn_dyn1 == Runtime.undefined)) ? (Runtime.toString(__fn_float1)) : (Runtime.toString(__fn_dyn1)) );
			return !( (this.heroDefIds.indexOf(Runtime.toString(Runtime.getField(Reflect.@field(this.heroes, heroId), "defId", 1461859584, true)), default(object))) == ( (-1) ) );
		}
		
	}
}
