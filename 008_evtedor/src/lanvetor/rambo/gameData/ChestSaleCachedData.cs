/*
 * Caches what a running chest sale offers: a chest-key-to-int map and a map from key to
 * ChestSaleDef. Each map is built from the source object only when its key is present. Dispatch
 * either swaps a whole map when the path ends at its name, raising the map's Changed event, or
 * forwards the remaining path into the existing map so that single entries can change in place.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The chests a running chest sale offers and their sale values, cached when the sale starts.
	/// </summary>
	public class ChestSaleCachedData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ChestSaleCachedData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "chests"))
			{
				// Chest keys are kept as strings, and each value is converted to an int.
				this._chests = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "chests", 974865042, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "values"))
			{
				// Each entry's raw value is wrapped in a new ChestSaleDef by the value lambda.
				// Keys and stored types match, as the repeated type arguments show.
				this._values = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.defData.ChestSaleDef, global::lanvetor.rambo.defData.ChestSaleDef>((k) => k, (v) => new global::lanvetor.rambo.defData.ChestSaleDef(v), global::haxe.lang.Runtime.getField(value, "values", 1337394146, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> chestsChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> chests { get { return this._get_chests(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_chests() { return this._chests; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.defData.ChestSaleDef, global::lanvetor.rambo.defData.ChestSaleDef>> valuesChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.defData.ChestSaleDef, global::lanvetor.rambo.defData.ChestSaleDef> values { get { return this._get_values(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.defData.ChestSaleDef, global::lanvetor.rambo.defData.ChestSaleDef> _get_values() { return this._values; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "chests":
				{
					if (!tmp)
					{
						// Null clears the map. Anything else rebuilds it from scratch, replacing
						// every entry at once.
						this._chests = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.chestsChanged != null)
						{
							this.chestsChanged(this._chests);
						}
					}
					else
					{
						// With chests then a key on the stack, only that key's entry is handed on.
						// The map must exist already, or this call has nothing to forward to.
						this.chests.Dispatch(path, value);
					}
				}
				break;
				case "values":
				{
					if (!tmp)
					{
						// Like chests, a whole-map write discards the previous map object.
						// Listeners should pick up the new one from valuesChanged.
						this._values = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.defData.ChestSaleDef, global::lanvetor.rambo.defData.ChestSaleDef>((k) => k, (v) => new global::lanvetor.rambo.defData.ChestSaleDef(v), value) );
						if (this.valuesChanged != null)
						{
							this.valuesChanged(this._values);
						}
					}
					else
					{
						// A deeper path, such as values then a sale key and maybe a field inside
						// that def, continues in the existing values map.
						this.values.Dispatch(path, value);
					}
				}
				break;
				default:
				{
					// The unmatched name is restored so that the stack is unchanged when false
					// comes back.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _chests;
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.defData.ChestSaleDef, global::lanvetor.rambo.defData.ChestSaleDef> _values;
	}
}
