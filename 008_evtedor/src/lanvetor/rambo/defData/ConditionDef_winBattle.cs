/*
 * Holds a win-battle condition: an optional count and an optional battle type string, read from
 * whichever keys the raw object has. Dispatch handles one-name paths for either field, replacing
 * the value and raising its event. It hands back any other name with false.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Condition: win battles of a kind.
	/// </summary>
	public class ConditionDef_winBattle : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ConditionDef_winBattle(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "count"))
			{
				this._count = ( (global::haxe.lang.Runtime.getField(value, "count", 1248019663, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "battleType"))
			{
				// battleType is stored exactly as Runtime.toString returns it. Nothing here checks
				// it against a set of allowed types.
				this._battleType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "battleType", 1517674514, true));
			}
			
		}
		
		public event global::System.Action<int?> countChanged;
		public int? count { get { return this._get_count(); } }
		protected int? _get_count() { return this._count; }
		
		public event global::System.Action<string> battleTypeChanged;
		public string battleType { get { return this._get_battleType(); } }
		protected string _get_battleType() { return this._battleType; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// More names after battleType or count cannot be handled, since neither field holds
			// nested data.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "count":
				{
					if (!tmp)
					{
						this._count = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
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
				case "battleType":
				{
					if (!tmp)
					{
						// The event is raised after the assignment, so a handler that reads
						// battleType sees the new value too.
						this._battleType = global::haxe.lang.Runtime.toString(value);
						if (this.battleTypeChanged != null)
						{
							this.battleTypeChanged(this._battleType);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: battleType");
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
		
		protected int? _count;
		protected string _battleType;
	}
}
