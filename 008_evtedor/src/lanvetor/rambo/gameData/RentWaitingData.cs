/*
 * Holds three numbers read from a loosely typed object and keeps them in step with later changes.
 * The constructor reads lastUpdateTime, timePassed and speed as required fields, with no presence
 * check. After that, Dispatch is the only way the values change. It takes a field path, overwrites
 * the matching field and raises that field's Changed event with the new value, so readers use the
 * properties and listen to the events.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The wait before a rented hero comes.
	/// </summary>
	public class RentWaitingData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public RentWaitingData(object value)
		{
			this._lastUpdateTime = global::haxe.lang.Runtime.getField_f(value, "lastUpdateTime", 2033732780, true);
			this._timePassed = global::haxe.lang.Runtime.getField_f(value, "timePassed", 201005917, true);
			this._speed = global::haxe.lang.Runtime.getField_f(value, "speed", 23697287, true);
		}
		
		public event global::System.Action<double> lastUpdateTimeChanged;
		public double lastUpdateTime { get { return this._get_lastUpdateTime(); } }
		protected double _get_lastUpdateTime() { return this._lastUpdateTime; }
		
		public event global::System.Action<double> timePassedChanged;
		public double timePassed { get { return this._get_timePassed(); } }
		protected double _get_timePassed() { return this._timePassed; }
		
		public event global::System.Action<double> speedChanged;
		public double speed { get { return this._get_speed(); } }
		protected double _get_speed() { return this._speed; }
		
		/// <summary>
		/// Expects the field name on top of the stack. If more segments lie below the name, the
		/// method throws, because all three values are plain numbers with no children. On an
		/// unknown name the segment is pushed back and false is returned, so the caller gets the
		/// stack unchanged and can route the update elsewhere.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "lastUpdateTime":
				{
					if (!tmp)
					{
						this._lastUpdateTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.lastUpdateTimeChanged != null)
						{
							this.lastUpdateTimeChanged(this._lastUpdateTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: lastUpdateTime");
					}
				}
				break;
				case "timePassed":
				{
					if (!tmp)
					{
						this._timePassed = global::haxe.lang.Runtime.toDouble(value);
						if (this.timePassedChanged != null)
						{
							this.timePassedChanged(this._timePassed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: timePassed");
					}
				}
				break;
				case "speed":
				{
					if (!tmp)
					{
						this._speed = global::haxe.lang.Runtime.toDouble(value);
						if (this.speedChanged != null)
						{
							this.speedChanged(this._speed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: speed");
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
		
		protected double _lastUpdateTime;
		protected double _timePassed;
		protected double _speed;
	}
}
