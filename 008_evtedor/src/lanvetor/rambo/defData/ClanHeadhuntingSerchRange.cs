/*
 * Holds one search range as three integers, startShift, endShift and count, each read from the raw
 * object and truncated toward zero by the cast.
 */
namespace lanvetor.rambo.defData
{
	public class ClanHeadhuntingSerchRange
	{
		public int startShift
		{
			get
			{
				return _get_startShift();
			}
		}
		public int endShift
		{
			get
			{
				return _get_endShift();
			}
		}
		public int count
		{
			get
			{
				return _get_count();
			}
		}
		public ClanHeadhuntingSerchRange(object value)
		{
			// The reads run in a different order from the properties, but each read is
			// independent, so neither order matters.
			_count = ((int)(haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)));
			_endShift = ((int)(haxe.lang.Runtime.getField_f(value, "endShift", 2048949927, true)));
			_startShift = ((int)(haxe.lang.Runtime.getField_f(value, "startShift", 406439104, true)));
		}
		protected int _count;
		protected int _get_count()
		{
			return this._count;
		}
		protected int _endShift;
		protected int _get_endShift()
		{
			return this._endShift;
		}
		protected int _startShift;
		protected int _get_startShift()
		{
			return this._startShift;
		}
	}
}
