/*
 * Tagged union with two cases: Stackable at index 0 and Temporary at index 1, matching the order
 * of __hx_constructs. Each static method builds the matching subclass.
 */
#pragma warning disable 109, 162

namespace evtedor.battle.effects {
	public class Effect : global::haxe.lang.Enum {
		
		protected Effect(int index) : base(index){
		}
		
		
		protected static readonly string[] __hx_constructs = new string[]{"Stackable", "Temporary"};
		
		
		public static global::evtedor.battle.effects.Effect Stackable(global::evtedor.battle.effects.StackableEffect effect, int id, int duration) {
			return new global::evtedor.battle.effects.Effect_Stackable(effect, id, duration);
		}
		
		
		public static global::evtedor.battle.effects.Effect Temporary(int effect, int duration) {
			return new global::evtedor.battle.effects.Effect_Temporary(effect, duration);
		}
		
	}
}
