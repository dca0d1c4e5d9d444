/*
 * Keeps map-item data plus an optional string-to-int accumulated bonus dictionary, and applies
 * path-addressed updates to it. The constructor builds the dictionary only when the source object
 * has that field. Dispatch first offers the path to the base item. Otherwise it either replaces
 * the whole dictionary and raises the change event, or forwards the rest of the path into the
 * dictionary.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData
{
	public  class ResGenerator : MapItem, IDispatcher
	{
		protected DispatchingDictionary<string, int, int?> _accumulatedBonus;
		
		public    ResGenerator(object value) : base(@value)
		{
			// Without this field, _accumulatedBonus stays null, so the getter can return null.
			if (global::haxe.root.Reflect.hasField(@value, "accumulatedBonus")) {
				this._accumulatedBonus = new DispatchingDictionary<string, int, int?>(k => k, v => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(@value, "accumulatedBonus", 1245937341, true));
			}
		}
		
		
		#region accumulatedBonus
		public event System.Action<DispatchingDictionary<string, int, int?>> accumulatedBonusChanged;
		public  DispatchingDictionary<string, int, int?> accumulatedBonus
		{
			get
			{
				return this._get_accumulatedBonus();
			}
			
		}
		
		
		protected  DispatchingDictionary<string, int, int?> _get_accumulatedBonus() {
			return ((DispatchingDictionary<string, int, int?>) (this._accumulatedBonus) );
		}
		
		
		#endregion
		
		
		public override     bool Dispatch(Stack<string> path, object value)
		{
			// The base class gets the first chance at the path; if it consumes it, this class
			// changes nothing.
			if (base.Dispatch(path, value)) {
				return true;
			}
			
			string key = path.Pop();
			// isLast is true when segments remain after popping this key, so false means the path
			// ends here and the whole value is replaced.
			bool isLast = path.Count > 0;
			if (key == "accumulatedBonus") {
				if (!isLast) {
					DispatchingDictionary<string, int, int?> newValue = default(DispatchingDictionary<string, int, int?>);
					// A null value clears the dictionary instead of building an empty one.
					if (value == null) {
						newValue = null;
					}
					else {
						newValue = new DispatchingDictionary<string, int, int?>(k => k, v => global::haxe.lang.Runtime.toInt(v), value);
					}
					
					this._accumulatedBonus = newValue;
					if (this.accumulatedBonusChanged != null) {
						this.accumulatedBonusChanged(this._accumulatedBonus);
					}
					
				}
				else {
					this.accumulatedBonus.Dispatch(path, value);
				}
				
			}
			else {
				// The key is pushed back so the caller gets the stack unchanged when this class
				// does not handle the key.
				path.Push(key);
				return false;
			}
			
			return true;
		}
		
		
	}
}
