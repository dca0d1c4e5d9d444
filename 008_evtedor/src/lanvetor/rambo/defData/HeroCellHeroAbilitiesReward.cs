/*
 * Turns a hero cell's raw ability reward into typed objects. The outer class reads an optional
 * main card and an optional array of packs, and builds the two small classes below for the pieces.
 * The main card and each pack entry read their fields unconditionally, while the outer class
 * checks each key first. All values are read once in the constructors and exposed through
 * read-only properties.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Hero ability cards a hero cell gives: the main card and packs (one per reward group) of cards by id.
	/// </summary>
	public class HeroCellHeroAbilitiesReward
	{
		/// <summary>
		/// A missing key leaves mainAbility or heroAbilitiesPack null, so a cell may give either
		/// part alone.
		/// </summary>
		public HeroCellHeroAbilitiesReward(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "mainAbility"))
			{
				this._mainAbility = new global::lanvetor.rambo.defData.HeroCellHeroAbilitiesReward_mainAbility(global::haxe.lang.Runtime.getField(value, "mainAbility", 1313782385, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroAbilitiesPack"))
			{
				// Conversion happens at two levels: the outer array maps each element to a
				// dictionary, and each dictionary keeps its string keys and wraps every value as a
				// pack entry. For example, [{ "a": {weight: 3, level: 1}, "b": {weight: 1, level:
				// 2} }] gives an array of one dictionary with two entries.
				this._heroAbilitiesPack = global::lanvetor.DataConvert.array<global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroCellHeroAbilitiesReward_heroAbilitiesPack>>(global::haxe.lang.Runtime.getField(value, "heroAbilitiesPack", 847699751, true), (p) => global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.HeroCellHeroAbilitiesReward_heroAbilitiesPack>(p, (k) => k, (v) => new global::lanvetor.rambo.defData.HeroCellHeroAbilitiesReward_heroAbilitiesPack(v)));
			}
			
		}
		
		public global::lanvetor.rambo.defData.HeroCellHeroAbilitiesReward_mainAbility mainAbility { get { return this._get_mainAbility(); } }
		protected global::lanvetor.rambo.defData.HeroCellHeroAbilitiesReward_mainAbility _get_mainAbility() { return this._mainAbility; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroCellHeroAbilitiesReward_heroAbilitiesPack>[] heroAbilitiesPack { get { return this._get_heroAbilitiesPack(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroCellHeroAbilitiesReward_heroAbilitiesPack>[] _get_heroAbilitiesPack() { return this._heroAbilitiesPack; }
		
		protected global::lanvetor.rambo.defData.HeroCellHeroAbilitiesReward_mainAbility _mainAbility;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroCellHeroAbilitiesReward_heroAbilitiesPack>[] _heroAbilitiesPack;
	}
	
	/// <summary>
	/// The main ability card of a hero cell and its level.
	/// </summary>
	public class HeroCellHeroAbilitiesReward_mainAbility
	{
		/// <summary>
		/// Unlike the outer class, this constructor reads defId and level without a presence check.
		/// </summary>
		public HeroCellHeroAbilitiesReward_mainAbility(object value)
		{
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			// The numeric read is cast to int, so a fractional level such as 2.9 becomes 2.
			this._level = ((int) (global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
		}
		
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public int level { get { return this._get_level(); } }
		protected int _get_level() { return this._level; }
		
		protected string _defId;
		protected int _level;
	}
	
	/// <summary>
	/// One card of a pack: its weight in the draw and its level.
	/// </summary>
	public class HeroCellHeroAbilitiesReward_heroAbilitiesPack
	{
		/// <summary>
		/// Both weight and level are read without a presence check and cast to int the same way.
		/// </summary>
		public HeroCellHeroAbilitiesReward_heroAbilitiesPack(object value)
		{
			this._weight = ((int) (global::haxe.lang.Runtime.getField_f(value, "weight", 27685240, true)) );
			this._level = ((int) (global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
		}
		
		public int weight { get { return this._get_weight(); } }
		protected int _get_weight() { return this._weight; }
		
		public int level { get { return this._get_level(); } }
		protected int _get_level() { return this._level; }
		
		protected int _weight;
		protected int _level;
	}
}
