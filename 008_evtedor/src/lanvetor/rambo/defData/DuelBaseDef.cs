/*
 * Builds a read-only duel club base record from a loosely typed object, copying the icon as a
 * string and the level as an integer; a missing field keeps its default, null for the icon and 0
 * for the level.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A duel club base: its icon and level.
	/// </summary>
	public class DuelBaseDef
	{
		public DuelBaseDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "icon"))
			{
				this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "level"))
			{
				this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			}
			
		}
		
		public string icon { get { return this._get_icon(); } }
		protected string _get_icon() { return this._icon; }
		
		public int level { get { return this._get_level(); } }
		protected int _get_level() { return this._level; }
		
		protected string _icon;
		protected int _level;
	}
}
