/*
 * Tracks a clan-join cooldown: a required end time plus an optional kick count and time. The
 * constructor always reads endTime but reads the other two only when they are present. Dispatch
 * overwrites one field per one-segment path and raises its Changed event. None of these fields
 * nests, so any longer path throws.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// How long the player must wait before joining a clan again.
	/// </summary>
	public class ClanJoinCooldownData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanJoinCooldownData(object value)
		{
			// endTime is read with no presence check, unlike every other field in these classes,
			// so the source object is expected to carry it.
			this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
			if (global::haxe.root.Reflect.hasField(value, "kickCount"))
			{
				// A present null keeps kickCount null, and only a real value is converted to int.
				this._kickCount = ( (global::haxe.lang.Runtime.getField(value, "kickCount", 1529147177, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "kickCount", 1529147177, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "time"))
			{
				this._time = ( (global::haxe.lang.Runtime.getField(value, "time", 1291635725, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "time", 1291635725, true))) );
			}
			
		}
		
		public event global::System.Action<double> endTimeChanged;
		public double endTime { get { return this._get_endTime(); } }
		protected double _get_endTime() { return this._endTime; }
		
		public event global::System.Action<int?> kickCountChanged;
		public int? kickCount { get { return this._get_kickCount(); } }
		protected int? _get_kickCount() { return this._kickCount; }
		
		public event global::System.Action<double?> timeChanged;
		public double? time { get { return this._get_time(); } }
		protected double? _get_time() { return this._time; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "endTime":
				{
					if (!tmp)
					{
						// endTime is a plain double, so there is no null branch here, unlike
						// kickCount and time below.
						this._endTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.endTimeChanged != null)
						{
							this.endTimeChanged(this._endTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
				}
				break;
				case "kickCount":
				{
					if (!tmp)
					{
						// A null clears kickCount. Otherwise, for example, a value of 2 is stored
						// as 2 and then sent to kickCountChanged.
						this._kickCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.kickCountChanged != null)
						{
							this.kickCountChanged(this._kickCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: kickCount");
					}
				}
				break;
				case "time":
				{
					if (!tmp)
					{
						// The time field follows the same null rule, turning a null into a null
						// double? instead of a number.
						this._time = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.timeChanged != null)
						{
							this.timeChanged(this._time);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: time");
					}
				}
				break;
				default:
				{
					// The name is pushed back and false is returned, so a caller can try the path
					// elsewhere.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected double _endTime;
		protected int? _kickCount;
		protected double? _time;
	}
}
