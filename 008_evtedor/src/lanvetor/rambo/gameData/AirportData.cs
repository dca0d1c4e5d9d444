using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The airport's contract slots and when its overhead resources were last collected.
	/// </summary>
	public class AirportData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public AirportData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "slots"))
			{
				this._slots = new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => new global::lanvetor.rambo.gameData.ContractSlotData(v), global::haxe.lang.Runtime.getField(value, "slots", 2127323317, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastOverheadTime"))
			{
				this._lastOverheadTime = ( (global::haxe.lang.Runtime.getField(value, "lastOverheadTime", 1093973527, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastOverheadTime", 1093973527, true))) );
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData>> slotsChanged;
		public global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData> contractSlots { get { return this._get_slots(); } }
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData> _get_slots() { return this._slots; }
		
		public event global::System.Action<double?> lastOverheadTimeChanged;
		public double? lastOverheadTime { get { return this._get_lastOverheadTime(); } }
		protected double? _get_lastOverheadTime() { return this._lastOverheadTime; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "slots":
				{
					if (!tmp)
					{
						this._slots = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => new global::lanvetor.rambo.gameData.ContractSlotData(v), value) );
						if (this.slotsChanged != null)
						{
							this.slotsChanged(this._slots);
						}
					}
					else
					{
						this.contractSlots.Dispatch(path, value);
					}
				}
				break;
				case "lastOverheadTime":
				{
					if (!tmp)
					{
						this._lastOverheadTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.lastOverheadTimeChanged != null)
						{
							this.lastOverheadTimeChanged(this._lastOverheadTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: lastOverheadTime");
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
		
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData> _slots;
		protected double? _lastOverheadTime;
	}
}
