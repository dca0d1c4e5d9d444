/*
 * Holds a Google Play purchase receipt, read from a loosely typed object and updated in place
 * through Dispatch. It keeps the purchase data and signature plus an optional product id and order
 * id. Each property has a matching event, which Dispatch raises after it replaces the field. No
 * field here has children, so a path longer than one name throws.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A Google Play receipt: the purchase data and its signature.
	/// </summary>
	public class AndroidPaymentReceiptData : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// data and signature are read without a presence check. productId and orderId stay null
		/// when their keys are missing.
		/// </summary>
		public AndroidPaymentReceiptData(object value)
		{
			this._data = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "data", 1113806378, true));
			this._signature = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "signature", 359375608, true));
			if (global::haxe.root.Reflect.hasField(value, "productId"))
			{
				this._productId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "productId", 1698535658, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "orderId"))
			{
				this._orderId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "orderId", 1940451337, true));
			}
			
		}
		
		public event global::System.Action<string> dataChanged;
		public string data { get { return this._get_data(); } }
		protected string _get_data() { return this._data; }
		
		public event global::System.Action<string> signatureChanged;
		public string signature { get { return this._get_signature(); } }
		protected string _get_signature() { return this._signature; }
		
		public event global::System.Action<string> productIdChanged;
		public string productId { get { return this._get_productId(); } }
		protected string _get_productId() { return this._productId; }
		
		public event global::System.Action<string> orderIdChanged;
		public string orderId { get { return this._get_orderId(); } }
		protected string _get_orderId() { return this._orderId; }
		
		/// <summary>
		/// Pops the field name, and tmp is true when more names remain below it. Returns true after
		/// a field is replaced and its event raised. Returns false, with the name pushed back, for
		/// a name this class does not know.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "data":
				{
					if (!tmp)
					{
						// The string is stored before dataChanged runs, so a handler reading data
						// sees the new value.
						this._data = global::haxe.lang.Runtime.toString(value);
						if (this.dataChanged != null)
						{
							this.dataChanged(this._data);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: data");
					}
				}
				break;
				case "signature":
				{
					if (!tmp)
					{
						this._signature = global::haxe.lang.Runtime.toString(value);
						if (this.signatureChanged != null)
						{
							this.signatureChanged(this._signature);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: signature");
					}
				}
				break;
				case "productId":
				{
					if (!tmp)
					{
						this._productId = global::haxe.lang.Runtime.toString(value);
						if (this.productIdChanged != null)
						{
							this.productIdChanged(this._productId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: productId");
					}
				}
				break;
				case "orderId":
				{
					if (!tmp)
					{
						this._orderId = global::haxe.lang.Runtime.toString(value);
						if (this.orderIdChanged != null)
						{
							this.orderIdChanged(this._orderId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: orderId");
					}
				}
				break;
				default:
				{
					// Pushing the name back leaves the stack as it came in, so the caller can try
					// elsewhere.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _data;
		protected string _signature;
		protected string _productId;
		protected string _orderId;
	}
}
