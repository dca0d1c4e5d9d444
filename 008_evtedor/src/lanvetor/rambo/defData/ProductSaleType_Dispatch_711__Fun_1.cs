/*
 * Value converter for the bonus table that ProductSaleType.Dispatch rebuilds. Each raw bonus entry
 * becomes an inner DispatchingDictionary<string, int, int?>: its string keys pass through the
 * _Fun_3 converter, and its values are turned into ints by the _Fun_2 converter. Both converters
 * are fetched from their static caches on every call.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class ProductSaleType_Dispatch_711__Fun_1 : haxe.lang.Function
	{
		
		public static global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_1 __hx_current;
		
		public ProductSaleType_Dispatch_711__Fun_1() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// A Runtime.undefined dynamic argument falls back to the boxed numeric one, as in the
			// other converters.
			object v = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (( (object) (__fn_float1) )) : (( (object) (((object) (__fn_dyn1)) ) )) );
			return this.Delegate(v);
		}
		
		
		/// <summary>
		/// Creates a new inner table on each call, and only the two converter objects are shared
		/// through __hx_current.
		/// </summary>
		public global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>> Delegate(object v)
		{
			global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_3 keyFun;
			if (( global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_3.__hx_current != null ))
			{
				keyFun = global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_3.__hx_current;
			}
			else
			{
				keyFun = new global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_3();
				global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_3.__hx_current = keyFun;
			}
			
			System.Func<string, string> key = new System.Func<string, string>(keyFun.Delegate);
			global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_2 valueFun;
			if (( global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_2.__hx_current != null ))
			{
				valueFun = global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_2.__hx_current;
			}
			else
			{
				valueFun = new global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_2();
				global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_2.__hx_current = valueFun;
			}
			
			// The raw entry v goes to the inner table together with the key delegate and the int
			// value delegate.
			return new global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>(key, new System.Func<object, int>(valueFun.Delegate), v);
		}
		
	}
}
