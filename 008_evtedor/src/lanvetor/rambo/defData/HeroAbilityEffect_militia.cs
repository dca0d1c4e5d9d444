/*
 * Reads a militia part from a loosely typed object into one double and two ints, each filled only
 * when its key exists.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The militia of a hero ability effect: how many units of which level come, below what share of health.
	/// </summary>
	public class HeroAbilityEffect_militia
	{
		public HeroAbilityEffect_militia(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "healthTreshold"))
			{
				// The key is spelled healthTreshold, and the data must use that spelling; a key
				// spelled differently is skipped and the field stays 0.
				this._healthTreshold = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "healthTreshold", 1574529383, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "unitLevel"))
			{
				// unitLevel and unitCount are plain ints, so an absent key gives 0. For example,
				// data with only unitCount 3 yields level 0 and count 3.
				this._unitLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "unitLevel", 1900420192, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "unitCount"))
			{
				this._unitCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "unitCount", 1229343659, true));
			}
		}
		
		public double healthTreshold { get { return this._get_healthTreshold(); } }
		protected double _get_healthTreshold() { return this._healthTreshold; }
		
		public int unitLevel { get { return this._get_unitLevel(); } }
		protected int _get_unitLevel() { return this._unitLevel; }
		
		public int unitCount { get { return this._get_unitCount(); } }
		protected int _get_unitCount() { return this._unitCount; }
		
		protected double _healthTreshold;
		protected int _unitLevel;
		protected int _unitCount;
	}
}
