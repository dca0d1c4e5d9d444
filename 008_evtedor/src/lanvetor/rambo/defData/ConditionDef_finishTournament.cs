/*
 * Holds a tournament condition with an optional count and an optional place, both int?, so an
 * absent or null key reads as null. After construction they change only through Dispatch. Dispatch
 * accepts a path of exactly one known name, swaps the value, raises its Changed event and returns
 * true.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Condition: finish tournaments at a place.
	/// </summary>
	public class ConditionDef_finishTournament : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ConditionDef_finishTournament(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "count"))
			{
				this._count = ( (global::haxe.lang.Runtime.getField(value, "count", 1248019663, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "place"))
			{
				// Same null rule as count: place is converted with Runtime.toInt only when the raw
				// value is not null.
				this._place = ( (global::haxe.lang.Runtime.getField(value, "place", 1150153927, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "place", 1150153927, true))) );
			}
			
		}
		
		public event global::System.Action<int?> countChanged;
		public int? count { get { return this._get_count(); } }
		protected int? _get_count() { return this._count; }
		
		public event global::System.Action<int?> placeChanged;
		public int? place { get { return this._get_place(); } }
		protected int? _get_place() { return this._place; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// A path such as place then x still has a name after the pop, which leads to the
			// exception in that case.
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
				case "place":
				{
					if (!tmp)
					{
						// placeChanged fires with the new value on every set, whether or not it
						// differs from the old one.
						this._place = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.placeChanged != null)
						{
							this.placeChanged(this._place);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: place");
					}
				}
				break;
				default:
				{
					// Unknown names go back on the stack, so the caller gets the path unchanged
					// together with the false result.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int? _count;
		protected int? _place;
	}
}
