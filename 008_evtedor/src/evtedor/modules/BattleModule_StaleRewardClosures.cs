namespace evtedor.modules {
	public class BattleModule_trySetConsumablesRewardFromTable_1137__Fun : haxe.lang.Function {
		
		#pragma warning disable 109
		public static new BattleModule_trySetConsumablesRewardFromTable_1137__Fun __hx_current;
		#pragma warning restore 109
		
		public BattleModule_trySetConsumablesRewardFromTable_1137__Fun() : base(1, 1) {
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The argument arrives in one of two slots: when the object slot holds the runtime's
			// undefined marker, the caller passed a raw number, so that number is boxed instead.
			object x = ((( __fn_dyn1 == (global::haxe.lang.Runtime.undefined) )) ? (((object) (__fn_float1) )) : (((object) (__fn_dyn1) )));
			// The weight field is read as a double and the int cast truncates it toward zero, so
			// 2.7 becomes 2 and is returned as 2.0.
			return ((int) (global::haxe.lang.Runtime.getField_f(x, "weight", (int) (27685240), true)) );
		}
		
	}
}


namespace evtedor.modules {
	/// <summary>
	/// Same weight accessor as the class above, kept as its own function object.
	/// </summary>
	public class BattleModule_getHeroCellReward_1313__Fun : haxe.lang.Function {
		
		#pragma warning disable 109
		public static new BattleModule_getHeroCellReward_1313__Fun __hx_current;
		#pragma warning restore 109
		
		public BattleModule_getHeroCellReward_1313__Fun() : base(1, 1) {
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object x = ((( __fn_dyn1 == (global::haxe.lang.Runtime.undefined) )) ? (((object) (__fn_float1) )) : (((object) (__fn_dyn1) )));
			// Fractional weights lose their fraction here too, so -1.5 becomes -1.
			return ((int) (global::haxe.lang.Runtime.getField_f(x, "weight", (int) (27685240), true)) );
		}
		
	}
}



namespace evtedor.modules {
	/// <summary>
	/// A third copy of the weight accessor with identical behaviour.
	/// </summary>
	public class BattleModule_getHeroCellReward_1289__Fun : haxe.lang.Function {
		
		#pragma warning disable 109
		public static new BattleModule_getHeroCellReward_1289__Fun __hx_current;
		#pragma warning restore 109
		
		public BattleModule_getHeroCellReward_1289__Fun() : base(1, 1) {
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object x = ((( __fn_dyn1 == (global::haxe.lang.Runtime.undefined) )) ? (((object) (__fn_float1) )) : (((object) (__fn_dyn1) )));
			// Any missing weight field is left to the runtime lookup to handle.
			return ((int) (global::haxe.lang.Runtime.getField_f(x, "weight", (int) (27685240), true)) );
		}
		
	}
}
