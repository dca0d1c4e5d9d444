using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The parameters a duel club ran with when it started.
	/// </summary>
	public class DuelClubParameters : global::lanvetor.rambo.gameData.IDispatcher
	{
		public DuelClubParameters(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "energyLimit"))
			{
				this._energyLimit = ( (global::haxe.lang.Runtime.getField(value, "energyLimit", 1307906387, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "energyLimit", 1307906387, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "energyRestoreTime"))
			{
				this._energyRestoreTime = ( (global::haxe.lang.Runtime.getField(value, "energyRestoreTime", 721400467, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "energyRestoreTime", 721400467, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "opponentsCount"))
			{
				this._opponentsCount = ( (global::haxe.lang.Runtime.getField(value, "opponentsCount", 785285305, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "opponentsCount", 785285305, true))) );
			}
			
		}
		
		public event global::System.Action<int?> energyLimitChanged;
		public int? energyLimit { get { return this._get_energyLimit(); } }
		protected int? _get_energyLimit() { return this._energyLimit; }
		
		public event global::System.Action<double?> energyRestoreTimeChanged;
		public double? energyRestoreTime { get { return this._get_energyRestoreTime(); } }
		protected double? _get_energyRestoreTime() { return this._energyRestoreTime; }
		
		public event global::System.Action<int?> opponentsCountChanged;
		public int? opponentsCount { get { return this._get_opponentsCount(); } }
		protected int? _get_opponentsCount() { return this._opponentsCount; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "energyLimit":
				{
					if (!tmp)
					{
						this._energyLimit = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.energyLimitChanged != null)
						{
							this.energyLimitChanged(this._energyLimit);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: energyLimit");
					}
				}
				break;
				case "energyRestoreTime":
				{
					if (!tmp)
					{
						this._energyRestoreTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.energyRestoreTimeChanged != null)
						{
							this.energyRestoreTimeChanged(this._energyRestoreTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: energyRestoreTime");
					}
				}
				break;
				case "opponentsCount":
				{
					if (!tmp)
					{
						this._opponentsCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.opponentsCountChanged != null)
						{
							this.opponentsCountChanged(this._opponentsCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: opponentsCount");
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
		
		protected int? _energyLimit;
		protected double? _energyRestoreTime;
		protected int? _opponentsCount;
	}
}
