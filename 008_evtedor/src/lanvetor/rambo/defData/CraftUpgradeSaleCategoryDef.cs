/*
 * Extends UpgradeSaleCategoryDef with an optional array of blueprint names. The base first reads
 * its own fields from the same raw object, and a missing blueprints key leaves the array null.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class CraftUpgradeSaleCategoryDef : global::lanvetor.rambo.defData.UpgradeSaleCategoryDef
	{
		public CraftUpgradeSaleCategoryDef(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "blueprints"))
			{
				this._blueprints = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "blueprints", 1472332224, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
		}
		
		public string[] blueprints { get { return this._get_blueprints(); } }
		protected string[] _get_blueprints() { return this._blueprints; }
		
		protected string[] _blueprints;
	}
}
