/*
 * Identity string converter. Delegate returns its argument unchanged, and the untyped entry point
 * first stringifies whichever argument is in use.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class ProductSaleType_new_711__Fun_3 : haxe.lang.Function
	{
		
		public static global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_3 __hx_current;
		
		public ProductSaleType_new_711__Fun_3() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// The dynamic argument is used unless it equals Runtime.undefined, in which case the
			// numeric one is stringified.
			string k1 = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (( global::haxe.lang.Runtime.toString(((object)(__fn_float1))) )) : (( global::haxe.lang.Runtime.toString(__fn_dyn1) )) );
			return this.Delegate(k1);
		}
		
		
		public string Delegate(string k1)
		{
			return k1;
		}
		
	}
}
