/*
 * Reads a map slot from a dynamic object: a building type string, two prefab id strings, and a
 * restriction built as RestrictionsDef.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A slot on the base map: the type of building it takes, its prefabs and its restriction.
	/// </summary>
	public class MapSlotDef
	{
		/// <summary>
		/// Every key is optional. Missing strings and the restriction stay null, so a slot without
		/// a restriction has restriction null.
		/// </summary>
		public MapSlotDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "type"))
			{
				this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "availablePrefabId"))
			{
				// The two prefab ids are read independently, and either may be set without the
				// other.
				this._availablePrefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "availablePrefabId", 20267624, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "unavailablePrefabId"))
			{
				this._unavailablePrefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "unavailablePrefabId", 924854255, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "restriction"))
			{
				// The restriction object is handed whole to RestrictionsDef for parsing.
				this._restriction = new global::lanvetor.rambo.defData.RestrictionsDef(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			
		}
		
		public string type { get { return this._get_type(); } }
		protected string _get_type() { return this._type; }
		
		public string availablePrefabId { get { return this._get_availablePrefabId(); } }
		protected string _get_availablePrefabId() { return this._availablePrefabId; }
		
		public string unavailablePrefabId { get { return this._get_unavailablePrefabId(); } }
		protected string _get_unavailablePrefabId() { return this._unavailablePrefabId; }
		
		public global::lanvetor.rambo.defData.RestrictionsDef restriction { get { return this._get_restriction(); } }
		protected global::lanvetor.rambo.defData.RestrictionsDef _get_restriction() { return this._restriction; }
		
		protected string _type;
		protected string _availablePrefabId;
		protected string _unavailablePrefabId;
		protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
	}
}
