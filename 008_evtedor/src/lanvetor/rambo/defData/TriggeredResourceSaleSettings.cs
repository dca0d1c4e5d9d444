/*
 * Pairs a required integer hqLevel with a required resource string, both read once in the
 * constructor. hqLevel loses any fraction through the int cast.
 */
namespace lanvetor.rambo.defData
{
	public class TriggeredResourceSaleSettings
	{
		protected int _hqLevel;
		protected string _resource;

		public TriggeredResourceSaleSettings(object value)
		{
			_hqLevel = (int)(haxe.lang.Runtime.getField_f(value, "hqLevel", 412912059, true));
			_resource = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "resource", 312499406, true));
		}
		public string resource
		{
			get
			{
				return _get_resource();
			}
		}

		public int hqLevel
		{
			get
			{
				return _get_hqLevel();
			}
		}

		protected int _get_hqLevel()
		{
			return _hqLevel;
		}

		protected string _get_resource()
		{
			return _resource;
		}
	}
}
