/*
 * Holds an optional min and max bound read from a dynamic config object, and lets later change
 * dispatches overwrite either bound. The constructor copies a field only when hasField reports it,
 * so an absent bound stays null. Dispatch pops one path segment, stores the new value and raises
 * the matching event. An unknown segment is pushed back and Dispatch returns false, so another
 * dispatcher can try it.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// One clause of a matchmaking rule: the range an opponent must fall in.
	/// </summary>
	public class MatchmakingClause : global::lanvetor.rambo.gameData.IDispatcher
	{
		public MatchmakingClause(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "min"))
			{
				// A present field whose value is null also leaves the bound null; any other value
				// goes through toInt, so a config min of 3 gives 3.
				this._min = ( (global::haxe.lang.Runtime.getField(value, "min", 5443986, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "min", 5443986, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "max"))
			{
				this._max = ( (global::haxe.lang.Runtime.getField(value, "max", 5442212, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "max", 5442212, true))) );
			}
			
		}
		
		public event global::System.Action<int?> minChanged;
		public int? min { get { return this._get_min(); } }
		protected int? _get_min() { return this._min; }
		
		public event global::System.Action<int?> maxChanged;
		public int? max { get { return this._get_max(); } }
		protected int? _get_max() { return this._max; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// Any segment left after the popped one means the change aims below a scalar bound,
			// and the min and max cases reject that by throwing.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "min":
				{
					if (!tmp)
					{
						this._min = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.minChanged != null)
						{
							this.minChanged(this._min);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: min");
					}
				}
				break;
				case "max":
				{
					if (!tmp)
					{
						this._max = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.maxChanged != null)
						{
							this.maxChanged(this._max);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: max");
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
		
		protected int? _min;
		protected int? _max;
	}
}
