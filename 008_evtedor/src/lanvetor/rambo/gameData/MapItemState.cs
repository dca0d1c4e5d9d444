/*
 * Holds a state id with a start and end time for a map item, all three read without presence
 * checks. Dispatch replaces one of them per change message and raises the matching event. None of
 * the fields has inner parts, so a path that goes deeper throws.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// What a map item is doing (idle, building, upgrading...) and over which time span.
	/// </summary>
	public class MapItemState : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// All three keys are read unconditionally; the times come from getField_f as doubles and
		/// are stored as they are, without a cast.
		/// </summary>
		public MapItemState(object value)
		{
			this._stateId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stateId", 912399436, true));
			this._startTime = global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
			this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
		}
		
		public event global::System.Action<string> stateIdChanged;
		public string stateId { get { return this._get_stateId(); } }
		protected string _get_stateId() { return this._stateId; }
		
		public event global::System.Action<double> startTimeChanged;
		public double startTime { get { return this._get_startTime(); } }
		protected double _get_startTime() { return this._startTime; }
		
		public event global::System.Action<double> endTimeChanged;
		public double endTime { get { return this._get_endTime(); } }
		protected double _get_endTime() { return this._endTime; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// True only if segments remain after the popped name, which every case here treats as
			// an error.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "stateId":
				{
					if (!tmp)
					{
						this._stateId = global::haxe.lang.Runtime.toString(value);
						if (this.stateIdChanged != null)
						{
							this.stateIdChanged(this._stateId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: stateId");
					}
				}
				break;
				case "startTime":
				{
					if (!tmp)
					{
						// startTime and endTime are set by separate messages, so between them a
						// listener may see a new start paired with the old end.
						this._startTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.startTimeChanged != null)
						{
							this.startTimeChanged(this._startTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: startTime");
					}
				}
				break;
				case "endTime":
				{
					if (!tmp)
					{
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
				default:
				{
					// Leaves the path as received and returns false for any other name.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _stateId;
		protected double _startTime;
		protected double _endTime;
	}
}
