/*
 * Holds a purchase slotId, totalReals and wallId read from a dynamic Haxe object, and updates them
 * one field at a time through Dispatch, raising the matching change event. OfferSrData builds on
 * it, and the virtual Dispatch lets a subclass run this key handling before its own.
 */
using System;

namespace lanvetor.rambo.gameData {
	public class SrPurchaseInfo : global::lanvetor.rambo.gameData.IDispatcher {
		public SrPurchaseInfo(object value) {
			// The numeric fields are read as doubles and cast to int, which drops any fraction;
			// all three fields are read without a presence check.
			this._slotId = ((int) (global::haxe.lang.Runtime.getField_f(value, "slotId", 1946687865, true)) );
			this._totalReals = ((int) (global::haxe.lang.Runtime.getField_f(value, "totalReals", 1834720497, true)) );
			this._wallId = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "wallId", 906720133, true))) );
		}
		
		public int slotId {
			get {
				return this._get_slotId();
			}
		}
		
		
		public int totalReals {
			get {
				return this._get_totalReals();
			}
		}
		
		
		public string wallId {
			get {
				return this._get_wallId();
			}
		}
		
		
		public event global::System.Action<string> wallIdChanged;
		
		public event global::System.Action<int> totalRealsChanged;
		
		public event global::System.Action<int> slotIdChanged;
		
		protected int _slotId;
		
		protected int _totalReals;
		
		protected string _wallId;
		
		protected int _get_slotId() {
			return this._slotId;
		}
		
		
		protected int _get_totalReals() {
			return this._totalReals;
		}
		
		
		protected string _get_wallId() {
			return this._wallId;
		}
		
		/// <summary>
		/// Pops the field name; these fields are leaves, so a path with keys left below throws. An
		/// unknown name is pushed back and false is returned, which OfferSrData relies on to try
		/// its own keys.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string a = path.Pop();
			bool last = path.Count > 0;
			switch (a) {
				case "slotId":
				{
					if (!last) {
						// Uses Runtime.toInt here, whereas the constructor uses a direct cast; the
						// event receives the stored value.
						this._slotId = global::haxe.lang.Runtime.toInt(value);
						if (this.slotIdChanged != null) {
							{
								this.slotIdChanged(this._slotId);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: slotId");
					}
					break;
				}
				
				
				case "totalReals":
				{
					if (!last) {
						this._totalReals = global::haxe.lang.Runtime.toInt(value);
						if (this.totalRealsChanged != null) {
							{
								this.totalRealsChanged(this._totalReals);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: totalReals");
					}
					break;
				}
				
				
				case "wallId":
				{
					if (!last) {
						this._wallId = ((string) (global::haxe.lang.Runtime.toString(value)) );
						if (this.wallIdChanged != null) {
							{
								this.wallIdChanged(this._wallId);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: wallId");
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
