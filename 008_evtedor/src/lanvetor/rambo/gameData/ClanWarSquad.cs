using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A squad the player set for a clan war.
	/// </summary>
	public class ClanWarSquad : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanWarSquad(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "units"))
			{
				this._units = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "units", 652700015, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroId"))
			{
				this._heroId = ( (global::haxe.lang.Runtime.getField(value, "heroId", 138734197, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "heroId", 138734197, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "deployed"))
			{
				this._deployed = ( (global::haxe.lang.Runtime.getField(value, "deployed", 10901062, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "deployed", 10901062, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "unused"))
			{
				this._unused = ( (global::haxe.lang.Runtime.getField(value, "unused", 1803720982, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "unused", 1803720982, true))) );
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> unitsChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> units { get { return this._get_units(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_units() { return this._units; }
		
		public event global::System.Action<int?> heroIdChanged;
		public int? heroId { get { return this._get_heroId(); } }
		protected int? _get_heroId() { return this._heroId; }
		
		public event global::System.Action<bool?> deployedChanged;
		public bool? deployed { get { return this._get_deployed(); } }
		protected bool? _get_deployed() { return this._deployed; }
		
		public event global::System.Action<bool?> unusedChanged;
		public bool? unused { get { return this._get_unused(); } }
		protected bool? _get_unused() { return this._unused; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "units":
				{
					if (!tmp)
					{
						this._units = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.unitsChanged != null)
						{
							this.unitsChanged(this._units);
						}
					}
					else
					{
						this.units.Dispatch(path, value);
					}
				}
				break;
				case "heroId":
				{
					if (!tmp)
					{
						this._heroId = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.heroIdChanged != null)
						{
							this.heroIdChanged(this._heroId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: heroId");
					}
				}
				break;
				case "deployed":
				{
					if (!tmp)
					{
						this._deployed = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.deployedChanged != null)
						{
							this.deployedChanged(this._deployed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: deployed");
					}
				}
				break;
				case "unused":
				{
					if (!tmp)
					{
						this._unused = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.unusedChanged != null)
						{
							this.unusedChanged(this._unused);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: unused");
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
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _units;
		protected int? _heroId;
		protected bool? _deployed;
		protected bool? _unused;
	}
}
