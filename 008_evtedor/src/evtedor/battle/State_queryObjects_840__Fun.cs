namespace evtedor.battle {
	/// <summary>
	/// Passes on to fn each object whose footprint lies between the squared minimum and maximum
	/// ranges of the point; keeps the query at its padded range.
	/// </summary>
	public class State_queryObjects_840__Fun : global::haxe.lang.Function {
		public State_queryObjects_840__Fun(int extRadius2, int posY, int posX, int minr, int radius, global::haxe.lang.Function fn) : base(1, 1) {
			this.extRadius2 = extRadius2;
			this.posY = posY;
			this.posX = posX;
			this.minr = minr;
			this.radius = radius;
			this.fn = fn;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.MapObject obj = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.MapObject) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.MapObject) (__fn_dyn1) )) );
			int distSq = obj.pointDistSq(this.posX, this.posY);
			if (( ( distSq >= this.minr ) && ( distSq <= this.radius ) )) {
				this.fn.__hx_invoke1_o(0.0, obj);
			}
			
			return ((double) (this.extRadius2) );
		}
		
		
		public int extRadius2;
		
		public int posY;
		
		public int posX;
		
		public int minr;
		
		public int radius;
		
		public global::haxe.lang.Function fn;
		
	}
	
	/// <summary>
	/// Calls a C# callback as a Haxe function of one map object, as ShieldGenerator passes it.
	/// </summary>
	public class State_queryObjects_Action__Fun : global::haxe.lang.Function {
		public State_queryObjects_Action__Fun(global::System.Action<global::evtedor.battle.entities.MapObject> fn) : base(1, 0) {
			this.fn = fn;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			this.fn(((global::evtedor.battle.entities.MapObject) (__fn_dyn1) ));
			return null;
		}
		
		
		public global::System.Action<global::evtedor.battle.entities.MapObject> fn;
		
	}
}
