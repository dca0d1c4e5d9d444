/*
 * Describes a perk type by a required type string and an optional primaryMap flag, both read once
 * in the constructor.
 */
namespace lanvetor.rambo.defData
{
	using haxe.lang;
	
	public class CommonMapItemBattlePerkTypeDef
	{
		public CommonMapItemBattlePerkTypeDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "primaryMap"))
				_primaryMap = Runtime.toBool(Runtime.getField(value, "primaryMap", 1995130874, true));
				
			_type = Runtime.toString(Runtime.getField(value, "type", 1292432058, true));
		}
		/// <summary>
		/// Nullable, so a missing primaryMap key reads as null rather than false, and callers must
		/// handle three states: true, false and null.
		/// </summary>
		protected System.Nullable<bool> _primaryMap = null;
		protected string _type = null;
	    public string type { get {return _get_type();}}
	    public System.Nullable<bool> primaryMap { get {return _get_primaryMap();}}
		
		protected System.Nullable<bool> _get_primaryMap() {return _primaryMap;}
		
		protected string _get_type() {return _type;}
	
	}
}
