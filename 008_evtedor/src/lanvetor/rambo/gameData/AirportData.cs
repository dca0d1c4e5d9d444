/*
 * Holds an airport's contract slots, its completed-contract count and its last overhead time,
 * built once from a loosely typed object and then kept current by Dispatch. The constructor copies
 * only the keys found in the source object, so absent ones keep their defaults. Dispatch takes a
 * change path as a stack of field names. When the path ends at a field, it replaces that field and
 * raises its event. When the path goes deeper, it hands the rest to the slots dictionary.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The airport's contract slots (stored under slots), how many contracts were completed today
	/// (completedCount) and when its overhead resources were last collected.
	/// </summary>
	public class AirportData : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Every key is optional, so after construction contractSlots can be null and
		/// completedContractsCount 0.
		/// </summary>
		public AirportData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "slots"))
			{
				// Slot keys arrive as strings and are parsed to ints, so a key "3" becomes slot 3.
				// Each value is wrapped in a ContractSlotData.
				this._contractSlots = new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => new global::lanvetor.rambo.gameData.ContractSlotData(v), global::haxe.lang.Runtime.getField(value, "slots", 2127323317, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "completedCount"))
			{
				this._completedContractsCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "completedCount", 1812699972, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastOverheadTime"))
			{
				// A null in the source stays null rather than becoming 0, which keeps it apart
				// from a zero time.
				this._lastOverheadTime = ( (global::haxe.lang.Runtime.getField(value, "lastOverheadTime", 1093973527, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastOverheadTime", 1093973527, true))) );
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData>> contractSlotsChanged;
		public global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData> contractSlots { get { return this._get_contractSlots(); } }
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData> _get_contractSlots() { return this._contractSlots; }
		
		public event global::System.Action<int> completedContractsCountChanged;
		public int completedContractsCount { get { return this._get_completedContractsCount(); } }
		protected int _get_completedContractsCount() { return this._completedContractsCount; }
		
		public event global::System.Action<double?> lastOverheadTimeChanged;
		public double? lastOverheadTime { get { return this._get_lastOverheadTime(); } }
		protected double? _get_lastOverheadTime() { return this._lastOverheadTime; }
		
		/// <summary>
		/// Pops the top name of path. tmp then tells whether more names lie below it, which means
		/// the change targets something inside that field. Returns true when the name belongs to
		/// this class. Example: a stack holding "slots" over "2" pops "slots", sees one name left,
		/// and forwards "2" and value to the dictionary.
		/// </summary>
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
						// A null value sets the dictionary to null. Otherwise a new one is built
						// from value with the constructor's key and value conversions. The event
						// fires after assignment, so handlers reading contractSlots see the new
						// dictionary.
						this._contractSlots = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => new global::lanvetor.rambo.gameData.ContractSlotData(v), value) );
						if (this.contractSlotsChanged != null)
						{
							this.contractSlotsChanged(this._contractSlots);
						}
					}
					else
					{
						// The property is used without a null check, so the dictionary must
						// already exist. The nested result is not used, and contractSlotsChanged
						// is not raised for a change inside the dictionary.
						this.contractSlots.Dispatch(path, value);
					}
				}
				break;
				case "completedCount":
				{
					if (!tmp)
					{
						this._completedContractsCount = global::haxe.lang.Runtime.toInt(value);
						if (this.completedContractsCountChanged != null)
						{
							this.completedContractsCountChanged(this._completedContractsCount);
						}
					}
					else
					{
						// A count has no children, so a deeper path is rejected.
						throw new global::System.Exception("Invalid change dispatch: completedCount");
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
					// Restores the popped name so the caller gets the stack back as it was and can
					// try another target.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData> _contractSlots;
		protected int _completedContractsCount;
		protected double? _lastOverheadTime;
	}
}
