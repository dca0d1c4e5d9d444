/*
 * Wraps one raw powerPlaces entry as an integer maxPlace and a double percent, both read once in
 * the constructor and returned unchanged by the properties.
 */
namespace lanvetor.rambo.defData
{
	public class ClanDef_powerPlaces_element
	{
		public int maxPlace
		{
			get
			{
				return _get_maxPlace();
			}
		}
		public double percent
		{
			get
			{
				return _get_percent();
			}
		}
		public ClanDef_powerPlaces_element(object value)
		{
			// The cast truncates toward zero, so 2.7 becomes 2.
			_maxPlace = ((int)(haxe.lang.Runtime.getField_f(value, "maxPlace", 1856718723, true)));
			_percent = haxe.lang.Runtime.getField_f(value, "percent", 2027596485, true);
		}
		protected int _maxPlace;
		protected int _get_maxPlace()
		{
			return this._maxPlace;
		}
		protected double _percent;
		protected double _get_percent()
		{
			return this._percent;
		}
	}
}
