/*
 * Tracks ticket counts by key, an optional last time and a nested wheel lottery, all built from a
 * loosely typed object. Every field is optional in the constructor. Dispatch keeps them current by
 * replacing one field and raising its event, or by forwarding deeper paths into the ticket
 * dictionary or the wheel lottery.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The lotteries the player takes part in.
	/// </summary>
	public class LotteryDataDef : global::lanvetor.rambo.gameData.IDispatcher
	{
		public LotteryDataDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "tickets"))
			{
				// Ticket keys stay as given, and each value is converted with toInt.
				this._tickets = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "tickets", 451214823, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastTime"))
			{
				// A lastTime that is present but null stays null rather than becoming 0; the field
				// is read twice, once to test it and once to convert it.
				this._lastTime = ( (global::haxe.lang.Runtime.getField(value, "lastTime", 1615193475, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastTime", 1615193475, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "wheelLottery"))
			{
				this._wheelLottery = new global::lanvetor.rambo.gameData.WheelLotteryData(global::haxe.lang.Runtime.getField(value, "wheelLottery", 1940964654, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> ticketsChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> tickets { get { return this._get_tickets(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_tickets() { return this._tickets; }
		
		public event global::System.Action<double?> lastTimeChanged;
		public double? lastTime { get { return this._get_lastTime(); } }
		protected double? _get_lastTime() { return this._lastTime; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.WheelLotteryData> wheelLotteryChanged;
		public global::lanvetor.rambo.gameData.WheelLotteryData wheelLottery { get { return this._get_wheelLottery(); } }
		protected global::lanvetor.rambo.gameData.WheelLotteryData _get_wheelLottery() { return this._wheelLottery; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "tickets":
				{
					if (!tmp)
					{
						this._tickets = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.ticketsChanged != null)
						{
							this.ticketsChanged(this._tickets);
						}
					}
					else
					{
						this.tickets.Dispatch(path, value);
					}
				}
				break;
				case "lastTime":
				{
					if (!tmp)
					{
						// Follows the same null rule as the constructor: a null value gives null,
						// while a value of 5 gives 5.0.
						this._lastTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.lastTimeChanged != null)
						{
							this.lastTimeChanged(this._lastTime);
						}
					}
					else
					{
						// A scalar has no inner fields, so a path that continues past lastTime is
						// rejected with an exception rather than ignored.
						throw new global::System.Exception("Invalid change dispatch: lastTime");
					}
				}
				break;
				case "wheelLottery":
				{
					if (!tmp)
					{
						this._wheelLottery = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.WheelLotteryData(value) );
						if (this.wheelLotteryChanged != null)
						{
							this.wheelLotteryChanged(this._wheelLottery);
						}
					}
					else
					{
						// Forwards the change into the wheel lottery without raising
						// wheelLotteryChanged, which requires a wheel lottery to be present.
						this.wheelLottery.Dispatch(path, value);
					}
				}
				break;
				default:
				{
					path.Push(field);
					return false;
				}
			}
			
			// Reached only when one of the known fields handled the change.
			return true;
		}
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _tickets;
		protected double? _lastTime;
		protected global::lanvetor.rambo.gameData.WheelLotteryData _wheelLottery;
	}
}
