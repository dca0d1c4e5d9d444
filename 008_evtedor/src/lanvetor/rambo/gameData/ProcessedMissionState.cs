/*
 * Tracks a finished mission's end time and completion flag, first from the fields present in a
 * dynamic object and then from path-based dispatches. Dispatch pops the first path segment and
 * sets the matching field when the path ends there, then raises that field's changed event. Both
 * fields are leaves, so a deeper path throws. Any other name is pushed back and false returned.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A mission already run: when it ended.
	/// </summary>
	public class ProcessedMissionState : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ProcessedMissionState(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "endTime"))
			{
				// A null endTime is kept as null instead of being converted; the field is read
				// twice, once for the null check and once for the value.
				this._endTime = ( (global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "isCompleted"))
			{
				this._isCompleted = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isCompleted", 767121473, true));
			}
			
		}
		
		public event global::System.Action<double?> endTimeChanged;
		public double? endTime { get { return this._get_endTime(); } }
		protected double? _get_endTime() { return this._endTime; }
		
		public event global::System.Action<bool> isCompletedChanged;
		public bool isCompleted { get { return this._get_isCompleted(); } }
		protected bool _get_isCompleted() { return this._isCompleted; }
		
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
						this._endTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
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
				case "isCompleted":
				{
					if (!tmp)
					{
						// A null value sets the flag to false before the event is raised.
						this._isCompleted = ( (value == default(object)) ? false : global::haxe.lang.Runtime.toBool(value) );
						if (this.isCompletedChanged != null)
						{
							this.isCompletedChanged(this._isCompleted);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: isCompleted");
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
		
		protected double? _endTime;
		protected bool _isCompleted;
	}
}
