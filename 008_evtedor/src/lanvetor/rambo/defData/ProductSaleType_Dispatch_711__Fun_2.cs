/*
 * Value converter for inner bonus entries. Delegate turns a raw value into an int with
 * Runtime.toInt.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class ProductSaleType_Dispatch_711__Fun_2 : haxe.lang.Function
	{
		
		public static global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_2 __hx_current;
		
		public ProductSaleType_Dispatch_711__Fun_2() : base(1, 1)
		{
		}
		
		
		/// <summary>
		/// The numeric entry point returns that int widened to double, so 7 comes back as 7.0.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			object v1 = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (( (object) (__fn_float1) )) : (( (object) (((object) (__fn_dyn1)) ) )) );
			return ((double) (( this.Delegate(v1) )) );
		}
		
		
		public int Delegate(object v1)
		{
			return global::haxe.lang.Runtime.toInt(v1);
		}
		
	}
}
