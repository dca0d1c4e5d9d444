/*
 * Holds the current advice id and its data string, filled once from a loosely typed object and
 * later updated through Dispatch. Each update writes the field first and then raises that field's
 * change event, so handlers already see the new value. The constructor raises no events.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The advice shown to the player now, and what it refers to.
	/// </summary>
	public class AdviceData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public AdviceData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "data"))
			{
				this._data = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "data", 1113806378, true));
			}
			
		}
		
		public event global::System.Action<int> idChanged;
		public int id { get { return this._get_id(); } }
		protected int _get_id() { return this._id; }
		
		public event global::System.Action<string> dataChanged;
		public string data { get { return this._get_data(); } }
		protected string _get_data() { return this._data; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// Pop throws on an empty stack, so the path must hold at least one name. tmp is true
			// when names remain below this one, which is an error for these plain fields.
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "id":
				{
					if (!tmp)
					{
						this._id = global::haxe.lang.Runtime.toInt(value);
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
				case "data":
				{
					if (!tmp)
					{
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
				default:
				{
					// An unknown name is pushed back and false is returned, which leaves the path
					// as it came so the caller can pass it elsewhere.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int _id;
		protected string _data;
	}
}
