/*
 * Runs as a one-argument callback that applies a bought sale offer to the player state in the
 * captured handler's context storage. The sale's first field name picks the branch. A bonus sale
 * looks up the product's valueId among its bonuses and puts the match into slot 0 of the shared
 * saleBonusResources array. A discount sale matches data.productId against its discount values. A
 * match stores the sale under self.offers.lastSaleBought and marks any existing self.sale as
 * bought, and then self.tempIapSale is removed.
 */
using System;

namespace evtedor {
	namespace services {
		public class PaymentServiceHandler_useResult_14__Fun : haxe.lang.Function {
			
			
			/// <summary>
			/// Arity 1 tells the Haxe runtime that this callback takes one argument. The captured
			/// array is held by reference, so whoever passed it in sees what is written to its slot
			/// 0.
			/// </summary>
			public PaymentServiceHandler_useResult_14__Fun(object[] saleBonusResources, object product, object data, global::evtedor.services.PaymentServiceHandler _gthis) : base(1, 0) {
				this.saleBonusResources = saleBonusResources;
				this.product = product;
				this.data = data;
				this._gthis = _gthis;
			}
			
			
			public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
				// The runtime passes a numeric argument through the float parameter and marks the
				// dynamic one undefined, so sale holds the argument either way.
				object sale = __fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
				bool bought = default(bool);
				// Only the first field name decides the branch, so a sale with both bonus and
				// discount is handled by whichever comes first. Any other name throws.
				switch (global::haxe.lang.Runtime.toString(haxe.root.Reflect.fields(sale).__get(0))) {
					case "bonus":
					{
						object bonuses = global::haxe.lang.Runtime.getField(sale, "bonus", 922183327, true);
						bool has = global::haxe.root.Reflect.hasField(bonuses, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(product, "valueId", 1886141868, true)));
						if (has) {
							object obj = global::haxe.root.Reflect.field(bonuses, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(product, "valueId", 1886141868, true)));
							this.saleBonusResources[0] = obj;
							bought = true;
							this._gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "offers", "lastSaleBought"}), sale);
						}
						
						break;
					}
					
					
					case "discount":
					{
						object discounts = global::haxe.lang.Runtime.getField(sale, "discount", 728763585, true);
						// A product without a truthy discount flag skips matching and leaves
						// bought false, but still reaches the tempIapSale delete below.
						if (global::haxe.root.Reflect.hasField(product, "discount") && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(product, "discount", 728763585, true))) {
							bool found = false;
							global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(discounts);
							{
								int index = 0;
								while (index < keys.length) {
									string key = global::haxe.lang.Runtime.toString(keys[index]);
									index++;
									object productId = global::haxe.lang.Runtime.getField(data, "productId", 1698535658, true);
									object discountProductId = global::haxe.root.Reflect.field(discounts, key);
									if (string.Equals(global::haxe.lang.Runtime.toString(productId), global::haxe.lang.Runtime.toString(discountProductId))) {
										found = true;
										bought = true;
										this._gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "offers", "lastSaleBought"}), sale);
										break;
									}
								}
							}
							
							// Returning here skips both the self.sale flag and the tempIapSale
							// delete, so a discount sale for other products leaves the pending
							// entry in place.
							if (!found) {
								return null;
							}
						}
						
						break;
					}
					
					
					default:
					{
						throw haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				if (bought && this._gthis.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "sale"})) != null) {
					this._gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "sale", "bought"}), true);
				}
				
				this._gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "tempIapSale"}));
				return null;
			}
			
			
			public object[] saleBonusResources;
			
			public object product;
			
			public object data;
			
			public global::evtedor.services.PaymentServiceHandler _gthis;
			
		}
	}
}
