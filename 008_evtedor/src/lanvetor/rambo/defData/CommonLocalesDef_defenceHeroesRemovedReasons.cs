/*
 * Reads the clanRemoved and statueRemoved keys of a dynamic object as strings in the constructor.
 * No presence check guards either key. The values are exposed only through read-only properties,
 * so they stay fixed once the object is built.
 */
namespace lanvetor.rambo.defData
{
	using haxe.lang;
	
	public class CommonLocalesDef_defenceHeroesRemovedReasons
	{
		public CommonLocalesDef_defenceHeroesRemovedReasons(object value)
		{
			_clanRemoved = Runtime.toString(Runtime.getField(value, "clanRemoved", 920987242, true));
			_statueRemoved = Runtime.toString(Runtime.getField(value, "statueRemoved", 1338526940, true));
		}
		protected string _statueRemoved = default(string);
		protected string _clanRemoved = default(string);
	    public string statueRemoved { get {return _get_statueRemoved();}}
	    public string clanRemoved { get {return _get_clanRemoved();}}
		
		protected string _get_clanRemoved() {return _clanRemoved;}
		
		protected string _get_statueRemoved() {return _statueRemoved;}
	
	}
}
