/*
 * Tracks one research entry: an integer level, an optional new-flag and an optional state string,
 * each exposed read-only with a Changed event. The constructor requires level but copies isNew and
 * stateId only when the source has them, leaving them null otherwise. Dispatch then applies
 * single-field updates addressed by name and notifies listeners after storing the value.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The research state of one unit, action or mine: its level and whether it is new.
	/// </summary>
	public class ResearchItem : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ResearchItem(object value)
		{
			// level is read as a double and the cast truncates it, so a source value of 3.0 gives
			// 3 and 3.7 also gives 3.
			this._level = ((int) (global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
			if (global::haxe.root.Reflect.hasField(value, "isNew"))
			{
				// A field that is present with a null value gives null, not false; only a non-null
				// value goes through toBool.
				this._isNew = ( (global::haxe.lang.Runtime.getField(value, "isNew", 1095891606, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isNew", 1095891606, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "stateId"))
			{
				this._stateId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stateId", 912399436, true));
			}
			
		}
		
		public event global::System.Action<int> levelChanged;
		public int level { get { return this._get_level(); } }
		protected int _get_level() { return this._level; }
		
		public event global::System.Action<bool?> isNewChanged;
		public bool? isNew { get { return this._get_isNew(); } }
		protected bool? _get_isNew() { return this._isNew; }
		
		public event global::System.Action<string> stateIdChanged;
		public string stateId { get { return this._get_stateId(); } }
		protected string _get_stateId() { return this._stateId; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// Pops the field name. tmp is true when segments remain, which no field here accepts,
			// so such a path throws. An unknown name is pushed back and false is returned with the
			// stack as it was.
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "level":
				{
					if (!tmp)
					{
						this._level = global::haxe.lang.Runtime.toInt(value);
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
				case "isNew":
				{
					if (!tmp)
					{
						// A null value sets the flag to null, the same outcome as a
						// present-but-null field in the constructor.
						this._isNew = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.isNewChanged != null)
						{
							this.isNewChanged(this._isNew);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: isNew");
					}
				}
				break;
				case "stateId":
				{
					if (!tmp)
					{
						this._stateId = global::haxe.lang.Runtime.toString(value);
						if (this.stateIdChanged != null)
						{
							this.stateIdChanged(this._stateId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: stateId");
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
		
		protected int _level;
		protected bool? _isNew;
		protected string _stateId;
	}
}
