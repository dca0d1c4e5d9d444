/*
 * Holds the start time and duration of a limited reward category as doubles, each read from the
 * source object only when its key is present.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The time a limited reward category of a chest is on: its start and duration.
	/// </summary>
	public class ChestRewardCategory_limited
	{
		public ChestRewardCategory_limited(object value)
		{
			// A missing startTime or duration leaves 0.0, not null, so a caller cannot tell an
			// absent value from an explicit zero.
			if (global::haxe.root.Reflect.hasField(value, "startTime"))
			{
				this._startTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "startTime", 99632527, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "duration"))
			{
				this._duration = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "duration", 344854356, true));
			}
			
		}
		
		public double startTime { get { return this._get_startTime(); } }
		protected double _get_startTime() { return this._startTime; }
		
		public double duration { get { return this._get_duration(); } }
		protected double _get_duration() { return this._duration; }
		
		protected double _startTime;
		protected double _duration;
	}
}
