/*
 * Keeps a string-keyed dictionary of double values, read from the "ids" field of a dynamic object
 * and then updated through Dispatch. A path ending at "ids" replaces the whole dictionary and
 * raises idsChanged; a longer path is forwarded to the dictionary's own Dispatch.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Opponents the matchmaking skips for a while, by map id.
	/// </summary>
	public class PlayerData_matchmakingCooldownedIds : global::lanvetor.rambo.gameData.IDispatcher
	{
		public PlayerData_matchmakingCooldownedIds(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "ids"))
			{
				this._ids = new global::lanvetor.DispatchingDictionary<string, double, double?>((k) => k, (v) => global::haxe.lang.Runtime.toDouble(v), global::haxe.lang.Runtime.getField(value, "ids", 5243960, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, double, double?>> idsChanged;
		public global::lanvetor.DispatchingDictionary<string, double, double?> ids { get { return this._get_ids(); } }
		protected global::lanvetor.DispatchingDictionary<string, double, double?> _get_ids() { return this._ids; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "ids":
				{
					if (!tmp)
					{
						this._ids = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, double, double?>((k) => k, (v) => global::haxe.lang.Runtime.toDouble(v), value) );
						if (this.idsChanged != null)
						{
							this.idsChanged(this._ids);
						}
					}
					else
					{
						// Forwarding needs _ids to exist already; the remaining path no longer
						// holds "ids".
						this.ids.Dispatch(path, value);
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
		
		protected global::lanvetor.DispatchingDictionary<string, double, double?> _ids;
	}
}
