/*
 * Holds the start time, score and event id that mini game state carries, and keeps them current
 * from change messages. The constructor copies whichever of the three fields the source object
 * has. After that, only Dispatch changes them: it pops a field name off the path stack, stores the
 * converted value and raises that field's Changed event. Unknown names are pushed back and
 * reported with false, so a caller or subclass can route the path elsewhere.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// State every mini game keeps.
	/// </summary>
	public class CommonMiniGameData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public CommonMiniGameData(object value)
		{
			// A field missing from the source leaves its backing value null, and a field that is
			// present but null also ends up null instead of being converted.
			if (global::haxe.root.Reflect.hasField(value, "startTime"))
			{
				this._startTime = ( (global::haxe.lang.Runtime.getField(value, "startTime", 99632527, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "startTime", 99632527, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "score"))
			{
				this._score = ( (global::haxe.lang.Runtime.getField(value, "score", 2027516754, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "score", 2027516754, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "eventId"))
			{
				this._eventId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "eventId", 110805653, true));
			}
			
		}
		
		public event global::System.Action<double?> startTimeChanged;
		public double? startTime { get { return this._get_startTime(); } }
		protected double? _get_startTime() { return this._startTime; }
		
		public event global::System.Action<int?> scoreChanged;
		public int? score { get { return this._get_score(); } }
		protected int? _get_score() { return this._score; }
		
		public event global::System.Action<string> eventIdChanged;
		public string eventId { get { return this._get_eventId(); } }
		protected string _get_eventId() { return this._eventId; }
		
		/// <summary>
		/// Returns true when the top name is one of this class's fields and the value was stored,
		/// and that name stays consumed. Example: a stack holding only "score" with a value of 40
		/// sets _score to 40 and calls scoreChanged with 40.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// If any names remain under the popped one, the change targets something inside the
			// field. All three fields are leaves, so each case throws when this is true.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "startTime":
				{
					if (!tmp)
					{
						this._startTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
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
				case "score":
				{
					if (!tmp)
					{
						this._score = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.scoreChanged != null)
						{
							this.scoreChanged(this._score);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: score");
					}
				}
				break;
				case "eventId":
				{
					if (!tmp)
					{
						this._eventId = global::haxe.lang.Runtime.toString(value);
						if (this.eventIdChanged != null)
						{
							this.eventIdChanged(this._eventId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: eventId");
					}
				}
				break;
				default:
				{
					// Pushing the name back leaves the stack exactly as the caller passed it.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected double? _startTime;
		protected int? _score;
		protected string _eventId;
	}
}
