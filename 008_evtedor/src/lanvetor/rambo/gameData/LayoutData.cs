/*
 * Keeps a dictionary of layouts by name and the name of the current one, filled from a loosely
 * typed object and updated by path-based change messages. The dictionary turns each raw entry into
 * a layout object and can itself take nested changes. Dispatch therefore either swaps a whole
 * field or forwards the rest of the path into the dictionary.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Saved layouts of the player's base.
	/// </summary>
	public class LayoutData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public LayoutData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "layouts"))
			{
				// Keys stay as given, and the second converter wraps each value into a layout
				// object.
				this._layouts = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MapLayout, global::lanvetor.rambo.gameData.MapLayout>((k) => k, (v) => new global::lanvetor.rambo.gameData.MapLayout(v), global::haxe.lang.Runtime.getField(value, "layouts", 1222649481, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "current"))
			{
				this._current = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "current", 1273207865, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MapLayout, global::lanvetor.rambo.gameData.MapLayout>> layoutsChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MapLayout, global::lanvetor.rambo.gameData.MapLayout> layouts { get { return this._get_layouts(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MapLayout, global::lanvetor.rambo.gameData.MapLayout> _get_layouts() { return this._layouts; }
		
		public event global::System.Action<string> currentChanged;
		public string current { get { return this._get_current(); } }
		protected string _get_current() { return this._current; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "layouts":
				{
					if (!tmp)
					{
						// A null value clears the dictionary instead of building an empty one, and
						// the event then reports null.
						this._layouts = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MapLayout, global::lanvetor.rambo.gameData.MapLayout>((k) => k, (v) => new global::lanvetor.rambo.gameData.MapLayout(v), value) );
						if (this.layoutsChanged != null)
						{
							this.layoutsChanged(this._layouts);
						}
					}
					else
					{
						// Example: for a path with "layouts" on top and a key below it, "layouts"
						// is popped here and the dictionary receives the path with the key on top;
						// layoutsChanged is not raised for such inner changes.
						this.layouts.Dispatch(path, value);
					}
				}
				break;
				case "current":
				{
					if (!tmp)
					{
						this._current = global::haxe.lang.Runtime.toString(value);
						if (this.currentChanged != null)
						{
							this.currentChanged(this._current);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: current");
					}
				}
				break;
				default:
				{
					// Pushing the segment back leaves the path as it came, so a caller or an
					// override can try another handler after false.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MapLayout, global::lanvetor.rambo.gameData.MapLayout> _layouts;
		protected string _current;
	}
}
