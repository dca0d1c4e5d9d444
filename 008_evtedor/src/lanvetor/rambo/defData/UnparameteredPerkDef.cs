/*
 * Holds the description of a perk that takes no parameters, read from a loosely typed object; a
 * missing desc key leaves it null.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A perk with no parameters.
	/// </summary>
	public class UnparameteredPerkDef
	{
		public UnparameteredPerkDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "desc"))
			{
				this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
			
		}
		
		public string desc { get { return this._get_desc(); } }
		protected string _get_desc() { return this._desc; }
		
		protected string _desc;
	}
}
