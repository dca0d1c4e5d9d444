/*
 * Wraps a single receipt string read from a dynamic object. Dispatch can replace it, raising
 * receiptChanged with the new text.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// An App Store receipt.
	/// </summary>
	public class IosPaymentReceiptData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public IosPaymentReceiptData(object value)
		{
			// The receipt is read without a hasField check, so the source object is expected to
			// carry it.
			this._receipt = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "receipt", 710433976, true));
		}
		
		public event global::System.Action<string> receiptChanged;
		public string receipt { get { return this._get_receipt(); } }
		protected string _get_receipt() { return this._receipt; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "receipt":
				{
					if (!tmp)
					{
						this._receipt = global::haxe.lang.Runtime.toString(value);
						if (this.receiptChanged != null)
						{
							this.receiptChanged(this._receipt);
						}
					}
					else
					{
						// The receipt is a plain string, so any path deeper than its own name is
						// rejected.
						throw new global::System.Exception("Invalid change dispatch: receipt");
					}
				}
				break;
				default:
				{
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _receipt;
	}
}
