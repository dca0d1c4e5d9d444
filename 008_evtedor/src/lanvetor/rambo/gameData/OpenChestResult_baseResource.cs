/*
 * Holds the type and amount of a resource from an opened chest; both are required in the source
 * object. Dispatch pops a field name. For type or amount with nothing left below it, Dispatch
 * converts the value, stores it and raises the event. A deeper path throws, and an unknown name
 * goes back onto the stack with false returned.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A resource that came out of a chest.
	/// </summary>
	public class OpenChestResult_baseResource : global::lanvetor.rambo.gameData.IDispatcher
	{
		public OpenChestResult_baseResource(object value)
		{
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			// amount is read through getField_f and a cast here, whereas Dispatch converts it with
			// Runtime.toInt.
			this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
		}
		
		public event global::System.Action<string> typeChanged;
		public string type { get { return this._get_type(); } }
		protected string _get_type() { return this._type; }
		
		public event global::System.Action<int> amountChanged;
		public int amount { get { return this._get_amount(); } }
		protected int _get_amount() { return this._amount; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "type":
				{
					if (!tmp)
					{
						this._type = global::haxe.lang.Runtime.toString(value);
						if (this.typeChanged != null)
						{
							this.typeChanged(this._type);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: type");
					}
				}
				break;
				case "amount":
				{
					if (!tmp)
					{
						// amount is a plain int, so there is no null branch; handlers receive the
						// converted value.
						this._amount = global::haxe.lang.Runtime.toInt(value);
						if (this.amountChanged != null)
						{
							this.amountChanged(this._amount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: amount");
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
		
		protected string _type;
		protected int _amount;
	}
}
