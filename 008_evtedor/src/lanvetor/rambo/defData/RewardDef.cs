using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The base of a reward: resources and chests.
	/// </summary>
	public class RewardDef : global::lanvetor.rambo.gameData.IDispatcher
	{
		public RewardDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "resources"))
			{
				this._resources = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "chests"))
			{
				this._chests = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "chests", 974865042, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> resourcesChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> resources { get { return this._get_resources(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_resources() { return this._resources; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> chestsChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> chests { get { return this._get_chests(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_chests() { return this._chests; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "resources":
				{
					if (!tmp)
					{
						this._resources = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.resourcesChanged != null)
						{
							this.resourcesChanged(this._resources);
						}
					}
					else
					{
						this.resources.Dispatch(path, value);
					}
				}
				break;
				case "chests":
				{
					if (!tmp)
					{
						this._chests = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.chestsChanged != null)
						{
							this.chestsChanged(this._chests);
						}
					}
					else
					{
						this.chests.Dispatch(path, value);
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
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _resources;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _chests;
	}
}
