/*
 * Compares two string keys numerically, as a two-argument callable for the Haxe runtime. Each
 * argument comes as a float/object pair. The object is used unless it is the runtime's undefined
 * marker, in which case the float is turned into a string.
 */
using System;
using haxe.lang;

namespace evtedor.modules.chests
{
	public class ChestsModule_getAllChestRewards_229__Fun : global::haxe.lang.Function
	{
		public ChestsModule_getAllChestRewards_229__Fun() : base(2, 1)
		{
		}
		
		
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			string a = ((__fn_dyn2 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((object) (__fn_float2) )) : global::haxe.lang.Runtime.toString(__fn_dyn2));
			string b = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			// Both strings are parsed as ints and compared first against second, giving ascending
			// numeric order. For "10" and "9", Reflect.compare(10, 9) is positive, so "9" sorts
			// first, unlike plain string order.
			return ((global::haxe.root.Reflect.compare(((object) (((int) (global::haxe.lang.Runtime.toDouble(global::haxe.root.Std.parseInt(((global::System.String) (b) )))) )) ), ((object) (((int) (global::haxe.lang.Runtime.toDouble(global::haxe.root.Std.parseInt(((global::System.String) (a) )))) )) ))) );
		}
		
		
		public static new global::evtedor.modules.chests.ChestsModule_getAllChestRewards_229__Fun __hx_current;
	}
}
