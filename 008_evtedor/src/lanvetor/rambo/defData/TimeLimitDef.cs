/*
 * Holds a start and an end time, both required and read as doubles, exposed through read-only
 * properties.
 */
namespace lanvetor.rambo.defData
{
	public class TimeLimitDef
	{
		protected double _endTime;
		protected double _startTime;

		public TimeLimitDef(object value)
		{
			// No check relates the two values, so an end earlier than the start is stored as
			// given.
			_endTime = haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
			_startTime = haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
		}
		public double startTime
		{
			get
			{
				return _get_startTime();
			}
		}

		public double endTime
		{
			get
			{
				return _get_endTime();
			}
		}

		protected double _get_endTime()
		{
			return _endTime;
		}

		protected double _get_startTime()
		{
			return _startTime;
		}
	}
}
