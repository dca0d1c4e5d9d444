/*
 * Reads a free chest entry: a required chest string, a required integer dailySession, and two
 * optional strings, desc and hidesChest, which are left null when absent.
 */
namespace lanvetor.rambo.defData
{
	public class UniqueFreeChestsDef
	{
		protected string _chest;
		protected int _dailySession;
		protected string _desc;
		protected string _hidesChest;

		public UniqueFreeChestsDef(object value)
		{
			_chest = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			// The double that is read is cast to int, which drops any fraction, so 2.5 becomes 2.
			_dailySession = (int)(haxe.lang.Runtime.getField_f(value, "dailySession", 1228020861, true));
			if (haxe.root.Reflect.hasField(value, "desc"))
			{
				_desc = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
			if (haxe.root.Reflect.hasField(value, "hidesChest"))
			{
				// hidesChest is stored as given. Nothing here checks that it matches any other
				// chest entry.
				_hidesChest = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "hidesChest", 920635280, true));
			}
		}
		public string hidesChest
		{
			get
			{
				return _get_hidesChest();
			}
		}

		public string desc
		{
			get
			{
				return _get_desc();
			}
		}

		public int dailySession
		{
			get
			{
				return _get_dailySession();
			}
		}

		public string chest
		{
			get
			{
				return _get_chest();
			}
		}

		protected string _get_chest()
		{
			return _chest;
		}

		protected int _get_dailySession()
		{
			return _dailySession;
		}

		protected string _get_desc()
		{
			return _desc;
		}

		protected string _get_hidesChest()
		{
			return _hidesChest;
		}
	}
}
