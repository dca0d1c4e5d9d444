/*
 * Records a consumable's id and count. Both are read from the source object with no presence
 * check, so the object is expected to carry both. Dispatch accepts only single-segment paths
 * naming id or count, replaces that value and raises the matching event; any other name goes back
 * on the stack with false returned.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A consumable used in an npc chain.
	/// </summary>
	public class NpcChainsConsumableRecord : global::lanvetor.rambo.gameData.IDispatcher
	{
		public NpcChainsConsumableRecord(object value)
		{
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._count = ((int) (global::haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)) );
		}
		
		public event global::System.Action<string> idChanged;
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public event global::System.Action<int> countChanged;
		public int count { get { return this._get_count(); } }
		protected int _get_count() { return this._count; }
		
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
						// No null branch is taken here; the stored id is whatever Runtime.toString
						// returns for the value.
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
				case "count":
				{
					if (!tmp)
					{
						this._count = global::haxe.lang.Runtime.toInt(value);
						if (this.countChanged != null)
						{
							this.countChanged(this._count);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: count");
					}
				}
				break;
				default:
				{
					// Pushing the name back matters because the caller gets the same stack to
					// offer to another dispatcher.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _id;
		protected int _count;
	}
}
