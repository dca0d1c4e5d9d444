/*
 * Extends the map item with the id of a blueprint. The id is read optionally from the same input
 * object the base constructor receives and is changed through Dispatch.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The workshop map item: the blueprint it crafts now.
	/// </summary>
	public class Workshop : global::lanvetor.rambo.gameData.MapItem
	{
		public Workshop(object value) : base(value)
		{
			// blueprintId stays null when the key is missing.
			if (global::haxe.root.Reflect.hasField(value, "blueprintId"))
			{
				this._blueprintId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "blueprintId", 1912562190, true));
			}
		}
		
		public event global::System.Action<string> blueprintIdChanged;
		public string blueprintId { get { return this._get_blueprintId(); } }
		protected string _get_blueprintId() { return this._blueprintId; }
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// The base class gets the path first. The top name is tried here only when the base
			// returns false, which works because every Dispatch here pushes the popped name back
			// before returning false.
			if (base.Dispatch(path, value))
			{
				return true;
			}
			
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "blueprintId":
				{
					if (!tmp)
					{
						this._blueprintId = global::haxe.lang.Runtime.toString(value);
						if (this.blueprintIdChanged != null)
						{
							this.blueprintIdChanged(this._blueprintId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: blueprintId");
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
		
		protected string _blueprintId;
	}
}
