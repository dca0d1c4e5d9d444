/*
 * Reads a layout's display name and description strings from a dynamic object and exposes them
 * read-only.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The saved map layouts: the name and description the client shows for them.
	/// </summary>
	public class MapLayoutsDef
	{
		/// <summary>
		/// Both keys are optional, and a missing one leaves its string null, not empty.
		/// </summary>
		public MapLayoutsDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "name"))
			{
				// toString converts whatever the field holds into the stored string.
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "desc"))
			{
				this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
		}
		
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public string desc { get { return this._get_desc(); } }
		protected string _get_desc() { return this._desc; }
		
		protected string _name;
		protected string _desc;
	}
}
