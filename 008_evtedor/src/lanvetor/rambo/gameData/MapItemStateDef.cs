/*
 * Holds two optional prefab ids for one item state, read from a loosely typed object. Dispatch
 * later replaces them one at a time, and each replacement is followed by its event.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// How a map item looks in one of its states: its prefab and the extra prefab.
	/// </summary>
	public class MapItemStateDef : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// A missing key leaves its id null, so a state may have a prefab id without an extra one,
		/// or neither.
		/// </summary>
		public MapItemStateDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "prefabId"))
			{
				this._prefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "prefabId", 1744026495, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "extraPrefabId"))
			{
				this._extraPrefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "extraPrefabId", 196944431, true));
			}
			
		}
		
		public event global::System.Action<string> prefabIdChanged;
		public string prefabId { get { return this._get_prefabId(); } }
		protected string _get_prefabId() { return this._prefabId; }
		
		public event global::System.Action<string> extraPrefabIdChanged;
		public string extraPrefabId { get { return this._get_extraPrefabId(); } }
		protected string _get_extraPrefabId() { return this._extraPrefabId; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "prefabId":
				{
					if (!tmp)
					{
						// The new id is stored before prefabIdChanged is raised, so listeners read
						// the current value.
						this._prefabId = global::haxe.lang.Runtime.toString(value);
						if (this.prefabIdChanged != null)
						{
							this.prefabIdChanged(this._prefabId);
						}
					}
					else
					{
						// Ids are plain strings, so a path that continues past them is refused
						// with an exception.
						throw new global::System.Exception("Invalid change dispatch: prefabId");
					}
				}
				break;
				case "extraPrefabId":
				{
					if (!tmp)
					{
						this._extraPrefabId = global::haxe.lang.Runtime.toString(value);
						if (this.extraPrefabIdChanged != null)
						{
							this.extraPrefabIdChanged(this._extraPrefabId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: extraPrefabId");
					}
				}
				break;
				default:
				{
					// Pushes the name back so the stack is unchanged when false is returned.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _prefabId;
		protected string _extraPrefabId;
	}
}
