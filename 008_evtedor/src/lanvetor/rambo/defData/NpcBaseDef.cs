/*
 * Captures an entry's name and integer level from a dynamic record, once. Both are read
 * unconditionally, and the int cast truncates the level from a double, so 4.8 becomes 4.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class NpcBaseDef
	{
		public    NpcBaseDef(object value)
		{
			this._level = ((int) (Runtime.getField_f(value, "level", 1919096196, true)) );
			this._name = Runtime.toString(Runtime.getField(value, "name", 1224700491, true));
		}
		
		
		public     string name
		{
			get{ return this._get_name(); }
		}
		
		
		public     int level
		{
			get{ return this._get_level(); }
		}
		
		
		 protected   int _level;
		
		 protected   string _name;
		
		
		 protected   int _get_level()
		{
			return this._level;
		}
		
		
		 protected   string _get_name()
		{
			return this._name;
		}
		
	}
}
