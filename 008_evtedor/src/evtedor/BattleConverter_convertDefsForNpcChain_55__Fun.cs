/*
 * A one-argument callback that passes the converter it receives to BattleConverter.getStateHeroes,
 * together with the context and map items captured when it was built. It returns null.
 */
using haxe.lang;
using evtedor.battle;

namespace evtedor {
	public class BattleConverter_convertDefsForNpcChain_55__Fun : Function {
		
		public BattleConverter_convertDefsForNpcChain_55__Fun(object mapItems1, Context context1) : base(1, 0) {
			this.mapItems1 = mapItems1;
			this.context1 = context1;
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// The argument is cast to Function whichever slot carries it. A value of another type
			// makes the cast throw.
			Function converter = __fn_dyn1 == Runtime.undefined ? ((Function) (((object) (__fn_float1)))) : ((Function) (__fn_dyn1));
			BattleConverter.getStateHeroes(this.context1, this.mapItems1, converter);
			return default(object);
		}
		
		public object mapItems1;
		
		public Context context1;
	}
}
