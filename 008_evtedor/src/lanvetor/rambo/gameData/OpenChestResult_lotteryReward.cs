/*
 * Holds a lottery reward from an opened chest: an optional id and a required amount. The
 * constructor leaves id null when the key is absent but reads amount unconditionally. Dispatch
 * replaces a single named field and raises its event. It throws when the path goes deeper than
 * that field, and for any other field it pushes the name back and returns false.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A lottery reward that came out of a chest.
	/// </summary>
	public class OpenChestResult_lotteryReward : global::lanvetor.rambo.gameData.IDispatcher
	{
		public OpenChestResult_lotteryReward(object value)
		{
			// Only id is guarded by hasField, so a source without an id still builds.
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
			this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
		}
		
		public event global::System.Action<string> idChanged;
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public event global::System.Action<int> amountChanged;
		public int amount { get { return this._get_amount(); } }
		protected int _get_amount() { return this._amount; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "id":
				{
					if (!tmp)
					{
						this._id = global::haxe.lang.Runtime.toString(value);
						if (this.idChanged != null)
						{
							this.idChanged(this._id);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: id");
					}
				}
				break;
				case "amount":
				{
					if (!tmp)
					{
						// The event fires on every dispatch, without comparing against the old
						// amount.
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
		
		protected string _id;
		protected int _amount;
	}
}
