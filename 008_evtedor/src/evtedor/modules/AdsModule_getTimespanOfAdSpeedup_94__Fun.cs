/*
 * Comparator for numeric string keys. Each argument is read from its dynamic slot, or from its
 * numeric slot when the dynamic one holds Runtime.undefined. It is turned into a string and parsed
 * with Std.parseInt, and the difference of the two numbers is returned.
 */
namespace evtedor.modules
{
	/// <summary>
	/// Orders the speedup table's duration keys by their number, so "300" comes before "3600".
	/// </summary>
	public class AdsModule_getTimespanOfAdSpeedup_94__Fun : haxe.lang.Function
	{
		public static AdsModule_getTimespanOfAdSpeedup_94__Fun __hx_current;

		public AdsModule_getTimespanOfAdSpeedup_94__Fun() : base(2, 1)
		{
		}


		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			string first = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(__fn_float1) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
			string second = ( (__fn_dyn2 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(__fn_float2) : global::haxe.lang.Runtime.toString(__fn_dyn2) );
			// A negative result sorts the first key earlier: "900" against "60" gives 840, so "60"
			// comes first.
			return ((double) (( global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(first)) - global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(second)) )) );
		}
		
	}
}
