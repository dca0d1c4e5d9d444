/*
 * Holds a named layout whose items map integer ids to Vector values, built from a loosely typed
 * object and then updated by path-based change dispatch. The constructor reads name only when it
 * is present, but it always builds the items dictionary from the items field. Dispatch either
 * replaces a field whole and raises its event, or hands the rest of a longer items path to the
 * dictionary. That second route changes one entry without rebuilding the map.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A saved layout: where each map item stands, by item id.
	/// </summary>
	public class MapLayout : global::lanvetor.rambo.gameData.IDispatcher
	{
		public MapLayout(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "name"))
			{
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			// Keys arrive as strings and are parsed to int, so an entry keyed "12" is stored under
			// 12. Each value is wrapped in a new Vector.
			this._items = new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.vector.Vector, global::lanvetor.rambo.vector.Vector>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => new global::lanvetor.rambo.vector.Vector(v), global::haxe.lang.Runtime.getField(value, "items", 1108126720, true));
		}
		
		public event global::System.Action<string> nameChanged;
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.vector.Vector, global::lanvetor.rambo.vector.Vector>> itemsChanged;
		public global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.vector.Vector, global::lanvetor.rambo.vector.Vector> items { get { return this._get_items(); } }
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.vector.Vector, global::lanvetor.rambo.vector.Vector> _get_items() { return this._items; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "name":
				{
					if (!tmp)
					{
						this._name = global::haxe.lang.Runtime.toString(value);
						if (this.nameChanged != null)
						{
							this.nameChanged(this._name);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: name");
					}
				}
				break;
				case "items":
				{
					if (!tmp)
					{
						this._items = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.vector.Vector, global::lanvetor.rambo.vector.Vector>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => new global::lanvetor.rambo.vector.Vector(v), value) );
						if (this.itemsChanged != null)
						{
							this.itemsChanged(this._items);
						}
					}
					else
					{
						// The dictionary must exist here: after an items dispatch with a null
						// value, _items is null and a deeper path has nowhere to go. The forwarded
						// result is not checked, so this case still returns true.
						this.items.Dispatch(path, value);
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
		
		protected string _name;
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.vector.Vector, global::lanvetor.rambo.vector.Vector> _items;
	}
}
