/*
 * Extends purchase info with an offer price and SKU, read from the same dynamic object that the
 * base constructor reads slotId, totalReals and wallId from. Dispatch lets the base handle its own
 * keys first and only then checks price and sku.
 */
using System;

namespace lanvetor.rambo.gameData {
	public class OfferSrData : global::lanvetor.rambo.gameData.SrPurchaseInfo , global::lanvetor.rambo.gameData.IDispatcher {
		public OfferSrData(object value) : base(value) {
			// getField_f yields a double, and the cast truncates toward zero, so 12.9 would become
			// 12.
			this._price = ((int) (global::haxe.lang.Runtime.getField_f(value, "price", 1217089161, true)) );
			this._sku = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "sku", 5742813, true))) );
		}
		
		public string sku {
			get {
				return this._get_sku();
			}
		}
		
		
		public int price {
			get {
				return this._get_price();
			}
		}
		
		
		public event global::System.Action<string> skuChanged;
		
		public event global::System.Action<int> priceChanged;
		
		protected int _price;
		
		protected string _sku;
		
		protected int _get_price() {
			return this._price;
		}
		
		
		protected string _get_sku() {
			return this._sku;
		}
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Order matters: when the base declines, it pushes the key back, so the Pop below sees
			// the same key again; an unknown key is pushed back here too, and false is returned.
			bool result = base.Dispatch(path, value);
			if (result) {
				return true;
			}
			string a = path.Pop();
			bool last = path.Count > 0;
			switch (a) {
				case "price":
				{
					if (!last) {
						this._price = global::haxe.lang.Runtime.toInt(value);
						if (this.priceChanged != null) {
							{
								this.priceChanged(this._price);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: price");
					}
					break;
				}
				
				
				case "sku":
				{
					if (!last) {
						this._sku = ((string) (global::haxe.lang.Runtime.toString(value)) );
						if (this.skuChanged != null) {
							{
								this.skuChanged(this._sku);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: sku");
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
}
