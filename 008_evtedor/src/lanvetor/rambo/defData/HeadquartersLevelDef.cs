/*
 * Extends a resource storage level with three string-to-int tables read from the same loosely
 * typed object: mapItemsLimit, mapItemsAmount and reputationLimits. The base constructor reads its
 * own fields first, and then this one adds the tables. Each table is built only when its key
 * exists and otherwise stays null, so callers must check for null before looking keys up. All
 * fields are set once at construction and never changed by this class.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A level of the headquarters: a storage level (its capacity) and how many map items of each
	/// kind it allows.
	/// </summary>
	public class HeadquartersLevelDef : global::lanvetor.rambo.defData.ResourceStorageLevelDef
	{
		/// <summary>
		/// The same raw object is passed to the base, so inherited and added fields come from one
		/// source.
		/// </summary>
		public HeadquartersLevelDef(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "mapItemsLimit"))
			{
				// Keys are copied unchanged and every value goes through Runtime.toInt, so a raw
				// table { x: 3 } becomes one entry with key x mapped to 3.
				this._mapItemsLimit = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "mapItemsLimit", 825248983, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "mapItemsAmount"))
			{
				this._mapItemsAmount = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "mapItemsAmount", 1109118140, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			// Built the same way as the two tables above and equally optional.
			if (global::haxe.root.Reflect.hasField(value, "reputationLimits"))
			{
				this._reputationLimits = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "reputationLimits", 418646513, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
		}
		
		public global::System.Collections.Generic.Dictionary<string, int> mapItemsLimit { get { return this._get_mapItemsLimit(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_mapItemsLimit() { return this._mapItemsLimit; }
		
		public global::System.Collections.Generic.Dictionary<string, int> mapItemsAmount { get { return this._get_mapItemsAmount(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_mapItemsAmount() { return this._mapItemsAmount; }
		
		public global::System.Collections.Generic.Dictionary<string, int> reputationLimits { get { return this._get_reputationLimits(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_reputationLimits() { return this._reputationLimits; }
		
		protected global::System.Collections.Generic.Dictionary<string, int> _mapItemsLimit;
		protected global::System.Collections.Generic.Dictionary<string, int> _mapItemsAmount;
		protected global::System.Collections.Generic.Dictionary<string, int> _reputationLimits;
	}
}
