/*
 * Holds two required integers, limit and rate, each read as a double and truncated by the cast. No
 * relation between the two is checked here.
 */
namespace lanvetor.rambo.defData
{
	public class TributeDef
	{
		protected int _limit;
		protected int _rate;

		public TributeDef(object value)
		{
			_limit = (int)(haxe.lang.Runtime.getField_f(value, "limit", 1963007803, true));
			_rate = (int)(haxe.lang.Runtime.getField_f(value, "rate", 1269060320, true));
		}
		public int rate
		{
			get
			{
				return _get_rate();
			}
		}

		public int limit
		{
			get
			{
				return _get_limit();
			}
		}

		protected int _get_limit()
		{
			return _limit;
		}

		protected int _get_rate()
		{
			return _rate;
		}
	}
}
