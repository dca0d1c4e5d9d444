/*
 * Holds the shared locale strings by wrapping the nested defenceHeroesRemovedReasons object when
 * the object is built. Unlike the optional fields in other definitions, no presence check guards
 * this key, so it is always read.
 */
namespace lanvetor.rambo.defData
{
	using haxe.lang;
	
	public class CommonLocalesDef
	{
		public CommonLocalesDef(object value)
		{
			_defenceHeroesRemovedReasons = new CommonLocalesDef_defenceHeroesRemovedReasons(Runtime.getField(value, "defenceHeroesRemovedReasons", 843433255, true));
		}
		protected CommonLocalesDef_defenceHeroesRemovedReasons _defenceHeroesRemovedReasons = default(CommonLocalesDef_defenceHeroesRemovedReasons);
	    public CommonLocalesDef_defenceHeroesRemovedReasons defenceHeroesRemovedReasons { get {return _get_defenceHeroesRemovedReasons();}}
		
		protected CommonLocalesDef_defenceHeroesRemovedReasons _get_defenceHeroesRemovedReasons() {return _defenceHeroesRemovedReasons;}
	
	}
}
