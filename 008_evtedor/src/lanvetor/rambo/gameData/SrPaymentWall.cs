/*
 * Models a payment wall with a type string and a keyed collection of SrProductData, built from a
 * dynamic Haxe object. The constructor and the products case of Dispatch both build a
 * DispatchingDictionary from two small function objects: one returns keys as strings unchanged,
 * and one wraps each raw value in SrProductData. These function objects are held in static
 * __hx_current fields, created on first need and reused afterwards. Dispatch either replaces a
 * whole field or, for a path that goes deeper into products, forwards the rest of the path to the
 * dictionary.
 */
using System;

namespace lanvetor.rambo.gameData {
	public class SrPaymentWall : global::lanvetor.rambo.gameData.IDispatcher {
		public SrPaymentWall(object value) {
			// Creates the shared key function once; later constructions reuse the instance stored
			// in the static field.
			global::lanvetor.rambo.gameData.SrPaymentWall_new_711__Fun_0 keyFun = global::lanvetor.rambo.gameData.SrPaymentWall_new_711__Fun_0.__hx_current;
			if (keyFun == null) {
				keyFun = new global::lanvetor.rambo.gameData.SrPaymentWall_new_711__Fun_0();
				global::lanvetor.rambo.gameData.SrPaymentWall_new_711__Fun_0.__hx_current = keyFun;
			}
			global::lanvetor.rambo.gameData.SrPaymentWall_new_711__Fun valueFun = global::lanvetor.rambo.gameData.SrPaymentWall_new_711__Fun.__hx_current;
			if (valueFun == null) {
				valueFun = new global::lanvetor.rambo.gameData.SrPaymentWall_new_711__Fun();
				global::lanvetor.rambo.gameData.SrPaymentWall_new_711__Fun.__hx_current = valueFun;
			}
			// The dictionary receives the key function, the value factory and the raw products
			// object, with both functions bound through their Delegate methods as Func values.
			this._products = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.SrProductData, global::lanvetor.rambo.gameData.SrProductData>(new global::System.Func<string, string>(keyFun.Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.SrProductData>(valueFun.Delegate), global::haxe.lang.Runtime.getField(value, "products", 1307662948, true));
			this._type = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true))) );
		}
		
		public string type {
			get {
				return this._get_type();
			}
		}
		
		
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.SrProductData, global::lanvetor.rambo.gameData.SrProductData> products {
			get {
				return this._get_products();
			}
		}
		
		
		public event global::System.Action<string> typeChanged;
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.SrProductData, global::lanvetor.rambo.gameData.SrProductData>> productsChanged;
		
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.SrProductData, global::lanvetor.rambo.gameData.SrProductData> _products;
		
		protected string _type;
		
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.SrProductData, global::lanvetor.rambo.gameData.SrProductData> _get_products() {
			return this._products;
		}
		
		
		protected string _get_type() {
			return this._type;
		}
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string a = path.Pop();
			bool last = path.Count > 0;
			switch (a) {
				case "products":
				{
					// With no keys left, the whole products collection is rebuilt from value using
					// the Dispatch-side function objects, and productsChanged is raised with the
					// new dictionary.
					if (!last) {
						global::lanvetor.rambo.gameData.SrPaymentWall_Dispatch_711__Fun_0 keyFun = global::lanvetor.rambo.gameData.SrPaymentWall_Dispatch_711__Fun_0.__hx_current;
						if (keyFun == null) {
							keyFun = new global::lanvetor.rambo.gameData.SrPaymentWall_Dispatch_711__Fun_0();
							global::lanvetor.rambo.gameData.SrPaymentWall_Dispatch_711__Fun_0.__hx_current = keyFun;
						}
						global::lanvetor.rambo.gameData.SrPaymentWall_Dispatch_711__Fun valueFun = global::lanvetor.rambo.gameData.SrPaymentWall_Dispatch_711__Fun.__hx_current;
						if (valueFun == null) {
							valueFun = new global::lanvetor.rambo.gameData.SrPaymentWall_Dispatch_711__Fun();
							global::lanvetor.rambo.gameData.SrPaymentWall_Dispatch_711__Fun.__hx_current = valueFun;
						}
						this._products = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.SrProductData, global::lanvetor.rambo.gameData.SrProductData>(new global::System.Func<string, string>(keyFun.Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.SrProductData>(valueFun.Delegate), value);
						if (this.productsChanged != null) {
							{
								this.productsChanged(this._products);
							}
						}
					}
					 else {
						// With keys remaining, the rest of the path goes to the current dictionary
						// through the products getter; its return value is ignored, this case
						// still reports true, and productsChanged is not raised.
						this.products.Dispatch(path, value);
					}
					break;
				}
				
				
				case "type":
				{
					if (!last) {
						this._type = ((string) (global::haxe.lang.Runtime.toString(value)) );
						if (this.typeChanged != null) {
							{
								this.typeChanged(this._type);
							}
						}
					}
					 else {
						// type is a leaf, so a deeper path cannot be applied and throws.
						throw new global::System.Exception("Invalid change dispatch: type");
					}
					break;
				}
				
				
				default:
				{
					path.Push(a);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
	
	/// <summary>
	/// Key function that returns its argument as a string, unchanged.
	/// </summary>
	public class SrPaymentWall_new_711__Fun_0 : global::haxe.lang.Function {
		public SrPaymentWall_new_711__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// A number passed through the float slot is boxed and converted by Runtime.toString;
			// otherwise the object slot is converted the same way.
			string k = ((string) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1))) );
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
		/// <summary>
		/// Shared instance read by the SrPaymentWall constructor; null until first use.
		/// </summary>
		public static SrPaymentWall_new_711__Fun_0 __hx_current;
	}
	
	/// <summary>
	/// Value factory that wraps one raw product entry in a new SrProductData.
	/// </summary>
	public class SrPaymentWall_new_711__Fun : global::haxe.lang.Function {
		public SrPaymentWall_new_711__Fun() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object v = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			return this.Delegate(v);
		}
		
		
		public global::lanvetor.rambo.gameData.SrProductData Delegate(object v) {
			return new global::lanvetor.rambo.gameData.SrProductData(v);
		}
		
		public static SrPaymentWall_new_711__Fun __hx_current;
	}
	
	/// <summary>
	/// Same key conversion as the constructor's key function, kept as a separate type with its own
	/// shared instance for the products case in Dispatch.
	/// </summary>
	public class SrPaymentWall_Dispatch_711__Fun_0 : global::haxe.lang.Function {
		public SrPaymentWall_Dispatch_711__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			string k = ((string) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1))) );
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
		public static SrPaymentWall_Dispatch_711__Fun_0 __hx_current;
	}
	
	/// <summary>
	/// Dispatch-side value factory; like the constructor's, it builds a new SrProductData per
	/// entry.
	/// </summary>
	public class SrPaymentWall_Dispatch_711__Fun : global::haxe.lang.Function {
		public SrPaymentWall_Dispatch_711__Fun() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object v = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			return this.Delegate(v);
		}
		
		
		public global::lanvetor.rambo.gameData.SrProductData Delegate(object v) {
			return new global::lanvetor.rambo.gameData.SrProductData(v);
		}
		
		public static SrPaymentWall_Dispatch_711__Fun __hx_current;
	}
}
