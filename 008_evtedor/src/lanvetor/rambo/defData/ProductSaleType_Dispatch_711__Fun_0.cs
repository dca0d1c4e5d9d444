/*
 * Key converter for the discount table that ProductSaleType.Dispatch rebuilds. Delegate returns
 * the key string unchanged.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class ProductSaleType_Dispatch_711__Fun_0 : haxe.lang.Function
	{
		
		public static global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_0 __hx_current;
		
		public ProductSaleType_Dispatch_711__Fun_0() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// Converts either argument to a string first, using the numeric one only when the
			// dynamic one is Runtime.undefined.
			string k2 = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (( global::haxe.lang.Runtime.toString(((object)(__fn_float1))) )) : (( global::haxe.lang.Runtime.toString(__fn_dyn1) )) );
			return this.Delegate(k2);
		}
		
		
		public string Delegate(string k2)
		{
			return k2;
		}
		
	}
}
