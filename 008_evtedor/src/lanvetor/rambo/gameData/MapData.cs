/*
 * Mirrors one map: its id, owner, last item id and item dictionary are required, while builder
 * count, mine upgrades, clan, cell, npc and mine level are optional. The constructor reads
 * everything from a loosely typed object, turning item keys into ints and item values into objects
 * that a factory makes from a class name. After that, Dispatch applies changes addressed by a path
 * of field names. A path ending at a field replaces it and raises that field's event, and a longer
 * path is handed to the items or mine upgrades dictionary, which applies it itself.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The map the player looks at: its items by item id, the owner's user id and the builders.
	/// </summary>
	public class MapData : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// id, owner, lastItemId and items are read without a hasField check, so the source object
		/// is expected to carry them; the other fields stay null when absent.
		/// </summary>
		public MapData(object value)
		{
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._owner = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "owner", 947296307, true));
			if (global::haxe.root.Reflect.hasField(value, "builders"))
			{
				// A builders value that is present but null gives a null count rather than 0, so
				// callers can tell an unset count from zero.
				this._builders = ( (global::haxe.lang.Runtime.getField(value, "builders", 1405410552, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "builders", 1405410552, true))) );
			}
			
			// getField_f yields a double and the cast truncates toward zero, so 41.0 gives 41 and
			// a fractional 41.9 would also give 41.
			this._lastItemId = ((int) (global::haxe.lang.Runtime.getField_f(value, "lastItemId", 1407488708, true)) );
			// Item keys arrive as strings and are parsed to ints, for example "17" becomes 17.
			// Each value is passed with the fixed class name to ChildClassFactory.create and the
			// result is cast to MapItem, so the cast throws if the factory returns another type.
			this._items = new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.MapItem>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => ((global::lanvetor.rambo.gameData.MapItem) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.gameData.MapItem", v)) ), global::haxe.lang.Runtime.getField(value, "items", 1108126720, true));
			if (global::haxe.root.Reflect.hasField(value, "mineUpgrades"))
			{
				// Mine upgrade keys stay strings, and each value is wrapped into a MineUpgrades
				// object.
				this._mineUpgrades = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MineUpgrades, global::lanvetor.rambo.gameData.MineUpgrades>((k) => k, (v) => new global::lanvetor.rambo.gameData.MineUpgrades(v), global::haxe.lang.Runtime.getField(value, "mineUpgrades", 1962387978, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanId"))
			{
				this._clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "clanId", 84724049, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "cellId"))
			{
				this._cellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "cellId", 75664925, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "npcId"))
			{
				this._npcId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "npcId", 543626268, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "mineLevel"))
			{
				this._mineLevel = ( (global::haxe.lang.Runtime.getField(value, "mineLevel", 206537201, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "mineLevel", 206537201, true))) );
			}
			
		}
		
		public event global::System.Action<string> idChanged;
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public event global::System.Action<string> ownerChanged;
		public string owner { get { return this._get_owner(); } }
		protected string _get_owner() { return this._owner; }
		
		public event global::System.Action<int?> buildersChanged;
		public int? builders { get { return this._get_builders(); } }
		protected int? _get_builders() { return this._builders; }
		
		public event global::System.Action<int> lastItemIdChanged;
		public int lastItemId { get { return this._get_lastItemId(); } }
		protected int _get_lastItemId() { return this._lastItemId; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.MapItem>> itemsChanged;
		public global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.MapItem> items { get { return this._get_items(); } }
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.MapItem> _get_items() { return this._items; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MineUpgrades, global::lanvetor.rambo.gameData.MineUpgrades>> mineUpgradesChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MineUpgrades, global::lanvetor.rambo.gameData.MineUpgrades> mineUpgrades { get { return this._get_mineUpgrades(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MineUpgrades, global::lanvetor.rambo.gameData.MineUpgrades> _get_mineUpgrades() { return this._mineUpgrades; }
		
		public event global::System.Action<string> clanIdChanged;
		public string clanId { get { return this._get_clanId(); } }
		protected string _get_clanId() { return this._clanId; }
		
		public event global::System.Action<string> cellIdChanged;
		public string cellId { get { return this._get_cellId(); } }
		protected string _get_cellId() { return this._cellId; }
		
		public event global::System.Action<string> npcIdChanged;
		public string npcId { get { return this._get_npcId(); } }
		protected string _get_npcId() { return this._npcId; }
		
		public event global::System.Action<int?> mineLevelChanged;
		public int? mineLevel { get { return this._get_mineLevel(); } }
		protected int? _get_mineLevel() { return this._mineLevel; }
		
		/// <summary>
		/// Pops the field named on top of the path and applies the change to it. Returns true when
		/// a field here handled the change, and false, with the path restored, when the name is
		/// unknown.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// More segments below mean the change is addressed inside the field, which only the
			// two dictionaries accept.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "id":
				{
					if (!tmp)
					{
						this._id = global::haxe.lang.Runtime.toString(value);
						if (this.idChanged != null)
						{
							this.idChanged(this._id);
						}
					}
					else
					{
						// Every scalar field rejects a longer path the same way, so a message that
						// reaches inside a string or number ends the dispatch with an exception.
						throw new global::System.Exception("Invalid change dispatch: id");
					}
				}
				break;
				case "owner":
				{
					if (!tmp)
					{
						this._owner = global::haxe.lang.Runtime.toString(value);
						if (this.ownerChanged != null)
						{
							this.ownerChanged(this._owner);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: owner");
					}
				}
				break;
				case "builders":
				{
					if (!tmp)
					{
						// Mirrors the constructor: a null value clears the count, and the event is
						// raised with null.
						this._builders = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.buildersChanged != null)
						{
							this.buildersChanged(this._builders);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: builders");
					}
				}
				break;
				case "lastItemId":
				{
					if (!tmp)
					{
						// lastItemId is a plain int with no null state, unlike builders and
						// mineLevel.
						this._lastItemId = global::haxe.lang.Runtime.toInt(value);
						if (this.lastItemIdChanged != null)
						{
							this.lastItemIdChanged(this._lastItemId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: lastItemId");
					}
				}
				break;
				case "items":
				{
					if (!tmp)
					{
						// Replacing the whole item map builds every item again with the same key
						// parsing and factory as the constructor; a null value sets items to null,
						// and nested item changes then need a new map first.
						this._items = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.MapItem>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => ((global::lanvetor.rambo.gameData.MapItem) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.gameData.MapItem", v)) ), value) );
						if (this.itemsChanged != null)
						{
							this.itemsChanged(this._items);
						}
					}
					else
					{
						// Example: a path with "items" on top, then "17", then a field of that
						// item, pops "items" here and passes the path with "17" on top to the
						// dictionary; itemsChanged is not raised for such inner changes.
						this.items.Dispatch(path, value);
					}
				}
				break;
				case "mineUpgrades":
				{
					if (!tmp)
					{
						this._mineUpgrades = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MineUpgrades, global::lanvetor.rambo.gameData.MineUpgrades>((k) => k, (v) => new global::lanvetor.rambo.gameData.MineUpgrades(v), value) );
						if (this.mineUpgradesChanged != null)
						{
							this.mineUpgradesChanged(this._mineUpgrades);
						}
					}
					else
					{
						// Follows the same forwarding rule as items: the dictionary applies inner
						// upgrade changes, and mineUpgradesChanged stays silent.
						this.mineUpgrades.Dispatch(path, value);
					}
				}
				break;
				case "clanId":
				{
					if (!tmp)
					{
						this._clanId = global::haxe.lang.Runtime.toString(value);
						if (this.clanIdChanged != null)
						{
							this.clanIdChanged(this._clanId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: clanId");
					}
				}
				break;
				case "cellId":
				{
					if (!tmp)
					{
						this._cellId = global::haxe.lang.Runtime.toString(value);
						if (this.cellIdChanged != null)
						{
							this.cellIdChanged(this._cellId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: cellId");
					}
				}
				break;
				case "npcId":
				{
					if (!tmp)
					{
						this._npcId = global::haxe.lang.Runtime.toString(value);
						if (this.npcIdChanged != null)
						{
							this.npcIdChanged(this._npcId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: npcId");
					}
				}
				break;
				case "mineLevel":
				{
					if (!tmp)
					{
						this._mineLevel = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.mineLevelChanged != null)
						{
							this.mineLevelChanged(this._mineLevel);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: mineLevel");
					}
				}
				break;
				default:
				{
					// The segment is pushed back so the stack is left exactly as received when
					// nothing here matched.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Written by the constructor and by Dispatch, and exposed read-only through the
		/// properties; each change made through Dispatch is followed by the matching event.
		/// </summary>
		protected string _id;
		protected string _owner;
		protected int? _builders;
		protected int _lastItemId;
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.MapItem> _items;
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MineUpgrades, global::lanvetor.rambo.gameData.MineUpgrades> _mineUpgrades;
		protected string _clanId;
		protected string _cellId;
		protected string _npcId;
		protected int? _mineLevel;
	}
}
