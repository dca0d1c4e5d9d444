using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// How a hero's stats grow with boosts.
	/// </summary>
	public class HeroBoostData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public HeroBoostData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "stats"))
			{
				this._stats = global::lanvetor.DataConvert.dictionary<string, double>(global::haxe.lang.Runtime.getField(value, "stats", 67859999, true), (k) => k, (v) => global::haxe.lang.Runtime.toDouble(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "maxLevel"))
			{
				this._maxLevel = ( (global::haxe.lang.Runtime.getField(value, "maxLevel", 478177344, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxLevel", 478177344, true))) );
			}
			
		}
		
		public event global::System.Action<global::System.Collections.Generic.Dictionary<string, double>> statsChanged;
		public global::System.Collections.Generic.Dictionary<string, double> stats { get { return this._get_stats(); } }
		protected global::System.Collections.Generic.Dictionary<string, double> _get_stats() { return this._stats; }
		
		public event global::System.Action<int?> maxLevelChanged;
		public int? maxLevel { get { return this._get_maxLevel(); } }
		protected int? _get_maxLevel() { return this._maxLevel; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "stats":
				{
					if (!tmp)
					{
						this._stats = ( (value == default(object)) ? null : global::lanvetor.DataConvert.dictionary<string, double>(value, (k) => k, (v) => global::haxe.lang.Runtime.toDouble(v)) );
						if (this.statsChanged != null)
						{
							this.statsChanged(this._stats);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: stats");
					}
				}
				break;
				case "maxLevel":
				{
					if (!tmp)
					{
						this._maxLevel = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.maxLevelChanged != null)
						{
							this.maxLevelChanged(this._maxLevel);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: maxLevel");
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
		
		protected global::System.Collections.Generic.Dictionary<string, double> _stats;
		protected int? _maxLevel;
	}
}
