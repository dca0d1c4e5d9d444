/*
 * Wraps any dynamic value in a new Vector as a one-argument function object; __hx_current holds a
 * shared instance that callers create on first use.
 */
using lanvetor.rambo.vector;
using System;
using Array = System.Array;
using haxe.root;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.gameData{
	public class MapLayout_new_711__Fun : haxe.lang.Function {
		
		public    MapLayout_new_711__Fun()
			    : base(1, 0){
		}
		
		
		public static   MapLayout_new_711__Fun __hx_current;
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			// The undefined marker means the argument came in the numeric slot, so that boxed
			// number is used.
			object v = (( __fn_dyn1 == ((object) (haxe.lang.Runtime.undefined) )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v);
		}
		
		
		public   global::lanvetor.rambo.vector.Vector Delegate(object v){
			return new global::lanvetor.rambo.vector.Vector(v);
		}
		
	}
}
