/*
 * Turns a hero cell's raw parts reward into typed objects. The outer class reads an optional main
 * hero and an optional dictionary of pack entries keyed by hero id, and builds one of the two
 * classes below for each. Every piece carries a min and a max part count, and pack entries add a
 * weight. The inner classes read their fields unconditionally, while the outer class checks each
 * key first.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Hero parts a hero cell gives: the main hero's parts and a pack of other heroes' parts by hero id.
	/// </summary>
	public class HeroCellHeroPartsReward
	{
		/// <summary>
		/// Each key is optional, and a missing one leaves mainHero or heroPartsPack null.
		/// </summary>
		public HeroCellHeroPartsReward(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "mainHero"))
			{
				this._mainHero = new global::lanvetor.rambo.defData.HeroCellHeroPartsReward_mainHero(global::haxe.lang.Runtime.getField(value, "mainHero", 495824083, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroPartsPack"))
			{
				// Keys are kept as hero id strings and each value becomes a pack entry. For
				// example, { "h1": {weight: 5, min: 1, max: 3} } gives one entry under "h1".
				this._heroPartsPack = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.HeroCellHeroPartsReward_heroPartsPack>(global::haxe.lang.Runtime.getField(value, "heroPartsPack", 1943108799, true), (k) => k, (v) => new global::lanvetor.rambo.defData.HeroCellHeroPartsReward_heroPartsPack(v));
			}
			
		}
		
		public global::lanvetor.rambo.defData.HeroCellHeroPartsReward_mainHero mainHero { get { return this._get_mainHero(); } }
		protected global::lanvetor.rambo.defData.HeroCellHeroPartsReward_mainHero _get_mainHero() { return this._mainHero; }
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroCellHeroPartsReward_heroPartsPack> heroPartsPack { get { return this._get_heroPartsPack(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroCellHeroPartsReward_heroPartsPack> _get_heroPartsPack() { return this._heroPartsPack; }
		
		protected global::lanvetor.rambo.defData.HeroCellHeroPartsReward_mainHero _mainHero;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroCellHeroPartsReward_heroPartsPack> _heroPartsPack;
	}
	
	/// <summary>
	/// The main hero of a hero cell and how many of its parts it gives.
	/// </summary>
	public class HeroCellHeroPartsReward_mainHero
	{
		/// <summary>
		/// defId, min and max are read without a presence check, and the counts are cast to int.
		/// </summary>
		public HeroCellHeroPartsReward_mainHero(object value)
		{
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			// min and max are stored as given, and nothing here compares them.
			this._min = ((int) (global::haxe.lang.Runtime.getField_f(value, "min", 5443986, true)) );
			this._max = ((int) (global::haxe.lang.Runtime.getField_f(value, "max", 5442212, true)) );
		}
		
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public int min { get { return this._get_min(); } }
		protected int _get_min() { return this._min; }
		
		public int max { get { return this._get_max(); } }
		protected int _get_max() { return this._max; }
		
		protected string _defId;
		protected int _min;
		protected int _max;
	}
	
	/// <summary>
	/// One hero of a hero cell's pack: its weight in the draw and how many parts it gives.
	/// </summary>
	public class HeroCellHeroPartsReward_heroPartsPack
	{
		/// <summary>
		/// All three values are read without a presence check and cast to int, so 2.5 becomes 2.
		/// </summary>
		public HeroCellHeroPartsReward_heroPartsPack(object value)
		{
			this._weight = ((int) (global::haxe.lang.Runtime.getField_f(value, "weight", 27685240, true)) );
			this._min = ((int) (global::haxe.lang.Runtime.getField_f(value, "min", 5443986, true)) );
			this._max = ((int) (global::haxe.lang.Runtime.getField_f(value, "max", 5442212, true)) );
		}
		
		public int weight { get { return this._get_weight(); } }
		protected int _get_weight() { return this._weight; }
		
		public int min { get { return this._get_min(); } }
		protected int _get_min() { return this._min; }
		
		public int max { get { return this._get_max(); } }
		protected int _get_max() { return this._max; }
		
		protected int _weight;
		protected int _min;
		protected int _max;
	}
}
