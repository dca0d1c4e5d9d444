/*
 * Describes one placed item. Its numeric id, definition id, level, a coordinate vector and a state
 * object are always read, and a slot id and damage state only when present. Dispatch keeps these
 * in step with change messages given as a path of field names, either replacing a field and
 * raising its event or passing deeper paths into the coords, state or damage state objects.
 * Because Dispatch is virtual and restores the path on an unknown field, a subclass can handle
 * names of its own after calling this one.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// One item placed on a map. The factory builds the subclass named for its defId.
	/// </summary>
	public class MapItem : global::lanvetor.rambo.gameData.IDispatcher
	{
		public MapItem(object value)
		{
			// Whole-number fields come through getField_f as doubles and are truncated by the int
			// cast, so 5.0 gives 5.
			this._itemId = ((int) (global::haxe.lang.Runtime.getField_f(value, "itemId", 151629774, true)) );
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			this._level = ((int) (global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
			// coords and state are built unconditionally, so the source object is expected to have
			// both; slotId and damageState stay null when missing.
			this._coords = new global::lanvetor.rambo.vector.Vector(global::haxe.lang.Runtime.getField(value, "coords", 1216652318, true));
			this._state = new global::lanvetor.rambo.gameData.MapItemState(global::haxe.lang.Runtime.getField(value, "state", 67859985, true));
			if (global::haxe.root.Reflect.hasField(value, "slotId"))
			{
				this._slotId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "slotId", 1946687865, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "damageState"))
			{
				this._damageState = new global::lanvetor.rambo.gameData.MapItemDamageState(global::haxe.lang.Runtime.getField(value, "damageState", 1684497186, true));
			}
			
		}
		
		public event global::System.Action<int> itemIdChanged;
		public int itemId { get { return this._get_itemId(); } }
		protected int _get_itemId() { return this._itemId; }
		
		public event global::System.Action<string> defIdChanged;
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public event global::System.Action<int> levelChanged;
		public int level { get { return this._get_level(); } }
		protected int _get_level() { return this._level; }
		
		public event global::System.Action<global::lanvetor.rambo.vector.Vector> coordsChanged;
		public global::lanvetor.rambo.vector.Vector coords { get { return this._get_coords(); } }
		protected global::lanvetor.rambo.vector.Vector _get_coords() { return this._coords; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.MapItemState> stateChanged;
		public global::lanvetor.rambo.gameData.MapItemState state { get { return this._get_state(); } }
		protected global::lanvetor.rambo.gameData.MapItemState _get_state() { return this._state; }
		
		public event global::System.Action<string> slotIdChanged;
		public string slotId { get { return this._get_slotId(); } }
		protected string _get_slotId() { return this._slotId; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.MapItemDamageState> damageStateChanged;
		public global::lanvetor.rambo.gameData.MapItemDamageState damageState { get { return this._get_damageState(); } }
		protected global::lanvetor.rambo.gameData.MapItemDamageState _get_damageState() { return this._damageState; }
		
		/// <summary>
		/// Returns true when the top segment names a field of this class, and false with the path
		/// unchanged otherwise.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// Example: popping "state" with "endTime" still on the stack sets this to true, so the
			// change goes into the state object rather than replacing it.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "itemId":
				{
					if (!tmp)
					{
						this._itemId = global::haxe.lang.Runtime.toInt(value);
						if (this.itemIdChanged != null)
						{
							this.itemIdChanged(this._itemId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: itemId");
					}
				}
				break;
				case "defId":
				{
					if (!tmp)
					{
						this._defId = global::haxe.lang.Runtime.toString(value);
						if (this.defIdChanged != null)
						{
							this.defIdChanged(this._defId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
				}
				break;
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
				case "coords":
				{
					if (!tmp)
					{
						// A null value removes the vector and coordsChanged reports null; later
						// nested changes to coords then have no object to go to.
						this._coords = ( (value == default(object)) ? null : new global::lanvetor.rambo.vector.Vector(value) );
						if (this.coordsChanged != null)
						{
							this.coordsChanged(this._coords);
						}
					}
					else
					{
						this.coords.Dispatch(path, value);
					}
				}
				break;
				case "state":
				{
					if (!tmp)
					{
						this._state = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.MapItemState(value) );
						if (this.stateChanged != null)
						{
							this.stateChanged(this._state);
						}
					}
					else
					{
						// Nested state changes raise the state object's own events, not
						// stateChanged here.
						this.state.Dispatch(path, value);
					}
				}
				break;
				case "slotId":
				{
					if (!tmp)
					{
						this._slotId = global::haxe.lang.Runtime.toString(value);
						if (this.slotIdChanged != null)
						{
							this.slotIdChanged(this._slotId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: slotId");
					}
				}
				break;
				case "damageState":
				{
					if (!tmp)
					{
						// Clears the damage state on null, just as the constructor leaves it null
						// when the key is missing.
						this._damageState = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.MapItemDamageState(value) );
						if (this.damageStateChanged != null)
						{
							this.damageStateChanged(this._damageState);
						}
					}
					else
					{
						// A nested change needs an existing damage state, since this branch calls
						// into it directly.
						this.damageState.Dispatch(path, value);
					}
				}
				break;
				default:
				{
					// Restoring the segment matters for subclasses: an override can call this
					// method and, on false, read the same name again from the top of the stack.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int _itemId;
		protected string _defId;
		protected int _level;
		protected global::lanvetor.rambo.vector.Vector _coords;
		protected global::lanvetor.rambo.gameData.MapItemState _state;
		protected string _slotId;
		protected global::lanvetor.rambo.gameData.MapItemDamageState _damageState;
	}
}
