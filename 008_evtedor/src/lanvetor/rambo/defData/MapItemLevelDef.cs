/*
 * Reads one map item level from a dynamic object: an upgrade cost built as UpgradeDef, an integer
 * health, optional experience and defense power, and a dictionary of named states built as
 * MapItemStateDef.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// One level of a map item: what its upgrade to this level costs, and its health.
	/// </summary>
	public class MapItemLevelDef
	{
		/// <summary>
		/// Each key is optional, and objects stay null when missing.
		/// </summary>
		public MapItemLevelDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "upgrade"))
			{
				// The upgrade object is passed whole to UpgradeDef.
				this._upgrade = new global::lanvetor.rambo.defData.UpgradeDef(global::haxe.lang.Runtime.getField(value, "upgrade", 1664201884, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "health"))
			{
				// health is a plain int, so a missing key leaves 0. exp and defensePower below are
				// nullable and stay null when missing or explicitly null.
				this._health = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "health", 2097555612, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "exp"))
			{
				// A present key holding null also gives null; otherwise the value goes through
				// toInt.
				this._exp = ( (global::haxe.lang.Runtime.getField(value, "exp", 5049501, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "defensePower"))
			{
				this._defensePower = ( (global::haxe.lang.Runtime.getField(value, "defensePower", 1528160869, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "defensePower", 1528160869, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "states"))
			{
				// State keys are kept as strings and each value is wrapped in its own
				// MapItemStateDef. For example, { "idle": {...}, "broken": {...} } yields two
				// entries.
				this._states = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.gameData.MapItemStateDef>(global::haxe.lang.Runtime.getField(value, "states", 100391234, true), (k) => k, (v) => new global::lanvetor.rambo.gameData.MapItemStateDef(v));
			}
			
		}
		
		public global::lanvetor.rambo.defData.UpgradeDef upgrade { get { return this._get_upgrade(); } }
		protected global::lanvetor.rambo.defData.UpgradeDef _get_upgrade() { return this._upgrade; }
		
		public int health { get { return this._get_health(); } }
		protected int _get_health() { return this._health; }
		
		public int? exp { get { return this._get_exp(); } }
		protected int? _get_exp() { return this._exp; }
		
		public int? defensePower { get { return this._get_defensePower(); } }
		protected int? _get_defensePower() { return this._defensePower; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.gameData.MapItemStateDef> states { get { return this._get_states(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.gameData.MapItemStateDef> _get_states() { return this._states; }
		
		protected global::lanvetor.rambo.defData.UpgradeDef _upgrade;
		protected int _health;
		protected int? _exp;
		protected int? _defensePower;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.gameData.MapItemStateDef> _states;
	}
}
