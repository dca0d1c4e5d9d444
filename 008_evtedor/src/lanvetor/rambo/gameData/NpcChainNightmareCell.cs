/*
 * Holds an npc-chain cell's optional level and completion flag, first filled from a dynamic object
 * and then updated in place by Dispatch. Dispatch pops one field name off the change path, stores
 * the converted value and raises that field's event. Both fields are leaves, so a deeper path
 * throws, and an unknown name is pushed back with false returned.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The nightmare state of one npc-chain cell.
	/// </summary>
	public class NpcChainNightmareCell : global::lanvetor.rambo.gameData.IDispatcher
	{
		public NpcChainNightmareCell(object value)
		{
			// A missing key leaves the field null, and a key that is present but holds null also
			// gives null rather than a converted default.
			if (global::haxe.root.Reflect.hasField(value, "level"))
			{
				this._level = ( (global::haxe.lang.Runtime.getField(value, "level", 1919096196, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "completed"))
			{
				this._completed = ( (global::haxe.lang.Runtime.getField(value, "completed", 1329111435, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "completed", 1329111435, true))) );
			}
			
		}
		
		public event global::System.Action<int?> levelChanged;
		public int? level { get { return this._get_level(); } }
		protected int? _get_level() { return this._level; }
		
		public event global::System.Action<bool?> completedChanged;
		public bool? completed { get { return this._get_completed(); } }
		protected bool? _get_completed() { return this._completed; }
		
		/// <summary>
		/// Expects a non-empty path with this object's field name on top; Stack.Pop on an empty
		/// stack throws InvalidOperationException.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// True when more segments lie below the popped name, meaning the change aims inside
			// this field, which neither field here allows.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "level":
				{
					if (!tmp)
					{
						this._level = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.levelChanged != null)
						{
							this.levelChanged(this._level);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: level");
					}
				}
				break;
				case "completed":
				{
					if (!tmp)
					{
						this._completed = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.completedChanged != null)
						{
							this.completedChanged(this._completed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: completed");
					}
				}
				break;
				default:
				{
					// Putting the name back leaves the stack as the caller passed it, so another
					// dispatcher can try the same path.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int? _level;
		protected bool? _completed;
	}
}
