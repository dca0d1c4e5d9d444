/*
 * Keeps one integer option, lastCommandId, read from a dynamic object at construction and updated
 * afterwards through Dispatch, which raises lastCommandIdChanged after each assignment.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Options the client keeps in the state.
	/// </summary>
	public class PlayerData_options : global::lanvetor.rambo.gameData.IDispatcher
	{
		public PlayerData_options(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "lastCommandId"))
			{
				// Without the field, _lastCommandId keeps the int default of 0.
				this._lastCommandId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "lastCommandId", 1256043728, true));
			}
			
		}
		
		public event global::System.Action<int> lastCommandIdChanged;
		public int lastCommandId { get { return this._get_lastCommandId(); } }
		protected int _get_lastCommandId() { return this._lastCommandId; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "lastCommandId":
				{
					if (!tmp)
					{
						this._lastCommandId = global::haxe.lang.Runtime.toInt(value);
						if (this.lastCommandIdChanged != null)
						{
							this.lastCommandIdChanged(this._lastCommandId);
						}
					}
					else
					{
						// lastCommandId is a leaf value, so a path that goes past it is rejected
						// with an exception rather than ignored.
						throw new global::System.Exception("Invalid change dispatch: lastCommandId");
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
		
		protected int _lastCommandId;
	}
}
