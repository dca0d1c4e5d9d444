/*
 * Holds a clan-war condition: an optional count and an optional win flag. Both are nullable, so a
 * missing or null key stays distinct from 0 or false. Dispatch replaces one of them when the path
 * holds just its name and raises the matching event. A deeper path throws, and an unknown name
 * goes back on the stack with a false result.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Condition: finish clan wars.
	/// </summary>
	public class ConditionDef_finishClanWar : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ConditionDef_finishClanWar(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "count"))
			{
				this._count = ( (global::haxe.lang.Runtime.getField(value, "count", 1248019663, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "win"))
			{
				// Runtime.toBool is applied only when the raw value is not null, so a win key that
				// is present but null stays null.
				this._win = ( (global::haxe.lang.Runtime.getField(value, "win", 5941276, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "win", 5941276, true))) );
			}
			
		}
		
		public event global::System.Action<int?> countChanged;
		public int? count { get { return this._get_count(); } }
		protected int? _get_count() { return this._count; }
		
		public event global::System.Action<bool?> winChanged;
		public bool? win { get { return this._get_win(); } }
		protected bool? _get_win() { return this._win; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// True when more names follow. Both fields are leaves, so that case always ends in an
			// exception.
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
				case "win":
				{
					if (!tmp)
					{
						// Null clears the flag to unset; any other value is converted with
						// Runtime.toBool and then reported through winChanged.
						this._win = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.winChanged != null)
						{
							this.winChanged(this._win);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: win");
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
		protected bool? _win;
	}
}
