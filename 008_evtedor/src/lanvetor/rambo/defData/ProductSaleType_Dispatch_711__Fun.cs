/*
 * Value converter for the discount table that ProductSaleType.Dispatch rebuilds. Delegate returns
 * Runtime.toString of whatever raw value it receives.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class ProductSaleType_Dispatch_711__Fun : haxe.lang.Function
	{
		
		public static global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun __hx_current;
		
		public ProductSaleType_Dispatch_711__Fun() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// When the dynamic argument is Runtime.undefined, the numeric argument is boxed and
			// used instead.
			object v2 = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (( (object) (__fn_float1) )) : (( (object) (((object) (__fn_dyn1)) ) )) );
			return this.Delegate(v2);
		}
		
		
		public string Delegate(object v2)
		{
			return global::haxe.lang.Runtime.toString(v2);
		}
		
	}
}
