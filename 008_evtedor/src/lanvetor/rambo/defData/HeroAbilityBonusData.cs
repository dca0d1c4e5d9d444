using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A bonus to hero abilities: its ability and stat and the value per level.
	/// </summary>
	public class HeroAbilityBonusData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public HeroAbilityBonusData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "abil"))
			{
				this._abil = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "abil", 1080584964, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "stat"))
			{
				this._stat = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stat", 1281090516, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "values"))
			{
				this._values = global::lanvetor.DataConvert.array<double>(global::haxe.lang.Runtime.getField(value, "values", 1337394146, true), (v) => global::haxe.lang.Runtime.toDouble(v));
			}
			
		}
		
		public event global::System.Action<string> abilChanged;
		public string abil { get { return this._get_abil(); } }
		protected string _get_abil() { return this._abil; }
		
		public event global::System.Action<string> statChanged;
		public string stat { get { return this._get_stat(); } }
		protected string _get_stat() { return this._stat; }
		
		public event global::System.Action<double[]> valuesChanged;
		public double[] values { get { return this._get_values(); } }
		protected double[] _get_values() { return this._values; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "abil":
				{
					if (!tmp)
					{
						this._abil = global::haxe.lang.Runtime.toString(value);
						if (this.abilChanged != null)
						{
							this.abilChanged(this._abil);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: abil");
					}
				}
				break;
				case "stat":
				{
					if (!tmp)
					{
						this._stat = global::haxe.lang.Runtime.toString(value);
						if (this.statChanged != null)
						{
							this.statChanged(this._stat);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: stat");
					}
				}
				break;
				case "values":
				{
					if (!tmp)
					{
						this._values = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<double>(value, (v) => global::haxe.lang.Runtime.toDouble(v)) );
						if (this.valuesChanged != null)
						{
							this.valuesChanged(this._values);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: values");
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
		
		protected string _abil;
		protected string _stat;
		protected double[] _values;
	}
}
