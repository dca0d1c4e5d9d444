/*
 * Adds a required integer duration to the tower level fields parsed by TowerLevelDef.
 */
namespace lanvetor.rambo.defData
{
	public class TimeTowerLevelDef : TowerLevelDef
	{
		protected int _duration;

		public TimeTowerLevelDef(object value): base(value)
		{
			// The double that is read is cast to int, which truncates toward zero, so 2.9 becomes
			// 2.
			_duration = (int)(haxe.lang.Runtime.getField_f(value, "duration", 344854356, true));
		}
		public int duration
		{
			get
			{
				return _get_duration();
			}
		}

		protected int _get_duration()
		{
			return _duration;
		}
	}
}
