/*
 * Holds one product slot's six values, read from a dynamic source object, and applies later
 * path-based changes to them. The constructor reads the three required ints through getField_f and
 * reads each optional field only when its key exists. Dispatch takes a stack whose top is a field
 * name. It writes the converted value into that field and then raises the field's event with the
 * new value. Getters only return the stored fields, so the constructor and Dispatch are the only
 * writers.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// One product slot on a payment wall. adjustment, generosity and percent are optional, and
	/// price, slotId and totalReals are required when constructing.
	/// </summary>
	public class SrProductData : global::lanvetor.rambo.gameData.IDispatcher {
		public SrProductData(object value) {
			// Each optional field is read only when the key exists. An absent key leaves the field
			// null, which is different from a present key that is then converted.
			if (global::haxe.root.Reflect.hasField(value, "adjustment")) {
				// A present key is converted with toInt and wrapped as int?, so the field then
				// holds a number rather than staying null.
				this._adjustment = ((global::System.Nullable<int>) (((object) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "adjustment", 9831853, true))) )) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "generosity")) {
				this._generosity = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "generosity", 1565961581, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "percent")) {
				this._percent = ((global::System.Nullable<int>) (((object) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "percent", 2027596485, true))) )) );
			}
			
			// getField_f yields a double and the int cast truncates toward zero, so a price of
			// 12.7 is stored as 12.
			this._price = ((int) (global::haxe.lang.Runtime.getField_f(value, "price", 1217089161, true)) );
			this._slotId = ((int) (global::haxe.lang.Runtime.getField_f(value, "slotId", 1946687865, true)) );
			this._totalReals = ((int) (global::haxe.lang.Runtime.getField_f(value, "totalReals", 1834720497, true)) );
		}
		
		public System.Nullable<int> adjustment {
			get {
				return this._get_adjustment();
			}
		}
		
		
		public string generosity {
			get {
				return this._get_generosity();
			}
		}
		
		
		public System.Nullable<int> percent {
			get {
				return this._get_percent();
			}
		}
		
		
		public int price {
			get {
				return this._get_price();
			}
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
		
		
		public event global::System.Action<System.Nullable<int>> adjustmentChanged;
		
		public event global::System.Action<string> generosityChanged;
		
		public event global::System.Action<System.Nullable<int>> percentChanged;
		
		public event global::System.Action<int> priceChanged;
		
		public event global::System.Action<int> slotIdChanged;
		
		public event global::System.Action<int> totalRealsChanged;
		
		/// <summary>
		/// These backing fields are written only by the constructor and Dispatch. Derived classes
		/// can read or change them directly without raising the Changed events.
		/// </summary>
		protected global::System.Nullable<int> _adjustment;
		
		protected string _generosity;
		
		protected global::System.Nullable<int> _percent;
		
		protected int _price;
		
		protected int _slotId;
		
		protected int _totalReals;
		
		protected global::System.Nullable<int> _get_adjustment() {
			return this._adjustment;
		}
		
		
		protected string _get_generosity() {
			return this._generosity;
		}
		
		
		protected global::System.Nullable<int> _get_percent() {
			return this._percent;
		}
		
		
		protected int _get_price() {
			return this._price;
		}
		
		
		protected int _get_slotId() {
			return this._slotId;
		}
		
		
		protected int _get_totalReals() {
			return this._totalReals;
		}
		
		/// <summary>
		/// Every field here is a leaf. A path that goes deeper than one of these names throws
		/// instead of returning false.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Pop on an empty stack throws InvalidOperationException before any field changes, so
			// callers must pass at least one segment.
			string a = path.Pop();
			// last is true when segments remain after the pop. For a path holding only "price",
			// the count is 0 and the field is updated. If another segment sits below "price", the
			// count is 1 and the case throws.
			bool last = path.Count > 0;
			switch (a) {
				case "adjustment":
				{
					if (!last) {
						// Optional fields accept null in an update and become null. Required int
						// fields pass the value to toInt with no null check.
						this._adjustment = ((global::System.Nullable<int>) (((value == null) ? ((global::System.Nullable<int>) (default(global::System.Nullable<int>)) ) : ((global::System.Nullable<int>) (((int) (global::haxe.lang.Runtime.toInt(value)) ))) )) );
						// The event is raised after the assignment, so a handler that reads
						// adjustment sees the new value. The old value is not compared, so an
						// unchanged value still raises the event.
						if (this.adjustmentChanged != null) {
							{
								this.adjustmentChanged(this._adjustment);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: adjustment");
					}
					break;
				}
				
				
				case "generosity":
				{
					if (!last) {
						// A null update clears generosity to null. Any other value is stored in
						// its toString form.
						this._generosity = ((string) (((value == null) ? ((string) (default(string)) ) : global::haxe.lang.Runtime.toString(value))) );
						if (this.generosityChanged != null) {
							{
								this.generosityChanged(this._generosity);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: generosity");
					}
					break;
				}
				
				
				case "percent":
				{
					if (!last) {
						this._percent = ((global::System.Nullable<int>) (((value == null) ? ((global::System.Nullable<int>) (default(global::System.Nullable<int>)) ) : ((global::System.Nullable<int>) (((int) (global::haxe.lang.Runtime.toInt(value)) ))) )) );
						if (this.percentChanged != null) {
							{
								this.percentChanged(this._percent);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: percent");
					}
					break;
				}
				
				
				case "price":
				{
					if (!last) {
						// price has no null branch, unlike the optional fields. The null case is
						// left to whatever Runtime.toInt does.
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
				
				
				case "slotId":
				{
					if (!last) {
						// As with price, slotId has no null branch, and the converted int replaces
						// the old one.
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
				
				
				default:
				{
					// Pushing the key back leaves the stack as it was received, so the caller can
					// offer the same segment to another handler.
					path.Push(a);
					return false;
				}
				
			}
			
			// Returns true whenever a known key was applied, whether or not any handler is
			// attached.
			return true;
		}
		
	}
}
