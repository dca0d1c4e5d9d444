/*
 * Holds a cell restriction with a single id that can be updated through Dispatch. A change to id
 * raises idChanged. Any other name is pushed back and reported as not handled.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A global map cell that must be captured or opened first.
	/// </summary>
	public class CellRestriction : global::lanvetor.rambo.gameData.IDispatcher
	{
		public CellRestriction(object value)
		{
			// id is read without a hasField check and converted with toString.
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
		}
		
		public event global::System.Action<string> idChanged;
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		/// <summary>
		/// The path must hold exactly one name, id, to succeed; a deeper path throws, and any other
		/// name returns false with the stack unchanged.
		/// </summary>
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
				default:
				{
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _id;
	}
}
