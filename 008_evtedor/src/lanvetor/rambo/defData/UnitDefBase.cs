using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// What heroes and units share: name, icon and description.
	/// </summary>
	public class UnitDefBase
	{
		public UnitDefBase(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "name"))
			{
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "icon"))
			{
				this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "desc"))
			{
				this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
			
		}
		
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public string icon { get { return this._get_icon(); } }
		protected string _get_icon() { return this._icon; }
		
		public string desc { get { return this._get_desc(); } }
		protected string _get_desc() { return this._desc; }
		
		protected string _name;
		protected string _icon;
		protected string _desc;
	}
}
