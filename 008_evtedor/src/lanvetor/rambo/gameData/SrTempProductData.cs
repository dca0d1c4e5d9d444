/*
 * Holds one time-limited product entry. The constructor reads all five fields from a dynamic Haxe
 * object without checking that they exist. Dispatch later applies single-field changes addressed
 * by a stack of names and raises the matching Changed event after each store. Paths into the
 * nested product are handed on to that product's own Dispatch, so the two objects form one update
 * tree. The getters only return the stored fields, so after construction a value changes only
 * through Dispatch.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// A product offered for a limited time on a particular wall. It holds a nested SrProductData
	/// and an expiry value.
	/// </summary>
	public class SrTempProductData : global::lanvetor.rambo.gameData.IDispatcher {
		public SrTempProductData(object value) {
			this._expireAt = ((double) (global::haxe.lang.Runtime.getField_f(value, "expireAt", 396964530, true)) );
			// The nested product is built from the "product" sub-object, so its required fields
			// must be present or construction fails the same way.
			this._product = new global::lanvetor.rambo.gameData.SrProductData(global::haxe.lang.Runtime.getField(value, "product", 1912598319, true));
			// getField_f yields a double, and the int cast drops the fraction toward zero, so 3.9
			// becomes 3 and -3.9 becomes -3.
			this._slotId = ((int) (global::haxe.lang.Runtime.getField_f(value, "slotId", 1946687865, true)) );
			this._wallId = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "wallId", 906720133, true))) );
			this._wallType = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "wallType", 1841875172, true))) );
		}
		
		public string wallType {
			get {
				return this._get_wallType();
			}
		}
		
		
		public string wallId {
			get {
				return this._get_wallId();
			}
		}
		
		
		public int slotId {
			get {
				return this._get_slotId();
			}
		}
		
		
		public global::lanvetor.rambo.gameData.SrProductData product {
			get {
				return this._get_product();
			}
		}
		
		
		public double expireAt {
			get {
				return this._get_expireAt();
			}
		}
		
		
		public event global::System.Action<string> wallTypeChanged;
		
		public event global::System.Action<string> wallIdChanged;
		
		public event global::System.Action<int> slotIdChanged;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.SrProductData> productChanged;
		
		public event global::System.Action<double> expireAtChanged;
		
		protected double _expireAt;
		
		protected global::lanvetor.rambo.gameData.SrProductData _product;
		
		protected int _slotId;
		
		protected string _wallId;
		
		protected string _wallType;
		
		protected double _get_expireAt() {
			return this._expireAt;
		}
		
		
		protected global::lanvetor.rambo.gameData.SrProductData _get_product() {
			return this._product;
		}
		
		
		protected int _get_slotId() {
			return this._slotId;
		}
		
		
		protected string _get_wallId() {
			return this._wallId;
		}
		
		
		protected string _get_wallType() {
			return this._wallType;
		}
		
		/// <summary>
		/// Returns true when the top name belongs to this class and the change was applied. For an
		/// unknown name it returns false with the stack left as it was, so a caller can try another
		/// target. Example: a stack holding only "wallId" is popped, which leaves Count at 0, so
		/// the value is stored as a string and wallIdChanged fires.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string a = path.Pop();
			// Despite its name, last is true when more names remain under the popped one, meaning
			// the change is aimed inside this field rather than at it.
			bool last = path.Count > 0;
			switch (a) {
				case "expireAt":
				{
					// Scalar fields have nothing beneath them, so a longer path such as "expireAt"
					// followed by another name throws instead of being ignored.
					if (!last) {
						this._expireAt = ((double) (global::haxe.lang.Runtime.toDouble(value)) );
						// The field is stored before the event fires, so a handler that reads
						// expireAt through the property already sees the new value.
						if (this.expireAtChanged != null) {
							{
								this.expireAtChanged(this._expireAt);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: expireAt");
					}
					break;
				}
				
				
				// A path ending here replaces the whole product and raises productChanged. A
				// deeper path updates the current product in place, and only that product's own
				// field event fires.
				case "product":
				{
					if (!last) {
						// Handlers attached to the replaced product instance receive no further
						// events.
						this._product = new global::lanvetor.rambo.gameData.SrProductData(value);
						if (this.productChanged != null) {
							{
								this.productChanged(this._product);
							}
						}
					}
					 else {
						// The stack, now one name shorter, goes to the current product. Its
						// boolean result is not passed on, and this method returns true either
						// way.
						this.product.Dispatch(path, value);
					}
					break;
				}
				
				
				case "slotId":
				{
					if (!last) {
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
				
				
				case "wallType":
				{
					if (!last) {
						this._wallType = ((string) (global::haxe.lang.Runtime.toString(value)) );
						if (this.wallTypeChanged != null) {
							{
								this.wallTypeChanged(this._wallType);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: wallType");
					}
					break;
				}
				
				
				default:
				{
					// Pushing the popped name back restores the stack exactly, which an override
					// relies on before it tries its own fields.
					path.Push(a);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
