/*
 * Keeps the black market's lots, a dictionary from lot key to int, and an optional auto-refresh
 * time, and updates them from change messages. The constructor reads each key only when present.
 * Dispatch either replaces a whole field when the path ends at it, or, for items, passes the rest
 * of the path on to the current dictionary.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The lots on sale in the black market and when they refresh by themselves.
	/// </summary>
	public class BlackMarketState : global::lanvetor.rambo.gameData.IDispatcher
	{
		public BlackMarketState(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "items"))
			{
				// Keys are kept as given, and the converter lambda turns each stored value into an
				// int.
				this._items = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "items", 1108126720, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "autoRefreshTime"))
			{
				// If autoRefreshTime is present but null, it stays null and is not converted.
				this._autoRefreshTime = ( (global::haxe.lang.Runtime.getField(value, "autoRefreshTime", 798162009, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "autoRefreshTime", 798162009, true))) );
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> itemsChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> items { get { return this._get_items(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_items() { return this._items; }
		
		public event global::System.Action<double?> autoRefreshTimeChanged;
		public double? autoRefreshTime { get { return this._get_autoRefreshTime(); } }
		protected double? _get_autoRefreshTime() { return this._autoRefreshTime; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "items":
				{
					if (!tmp)
					{
						// A null value clears the lots. Any other value builds a fresh dictionary,
						// so code still holding the old one keeps an object this state no longer
						// updates, and it should take the new one from itemsChanged.
						this._items = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.itemsChanged != null)
						{
							this.itemsChanged(this._items);
						}
					}
					else
					{
						// For a path of items and then a lot key, the key stays on the stack for
						// the dictionary's own Dispatch. The dictionary must already exist here.
						this.items.Dispatch(path, value);
					}
				}
				break;
				case "autoRefreshTime":
				{
					if (!tmp)
					{
						this._autoRefreshTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.autoRefreshTimeChanged != null)
						{
							this.autoRefreshTimeChanged(this._autoRefreshTime);
						}
					}
					else
					{
						// The refresh time is a single number, so a deeper path is rejected.
						throw new global::System.Exception("Invalid change dispatch: autoRefreshTime");
					}
				}
				break;
				default:
				{
					// An unknown field goes back on the stack and false is returned.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _items;
		protected double? _autoRefreshTime;
	}
}
