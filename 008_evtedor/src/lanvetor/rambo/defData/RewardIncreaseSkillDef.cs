/*
 * Builds a read-only reward-increase skill definition from a loosely typed data object. The
 * constructor copies each known key only when it is present, so any missing key leaves its field
 * null. Public properties then return the stored values through protected getters that subclasses
 * can also reach.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A hero skill that raises a reward: the resource and the multipliers by slot level and fusion.
	/// </summary>
	public class RewardIncreaseSkillDef
	{
		public RewardIncreaseSkillDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "resourceId"))
			{
				this._resourceId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "resourceId", 1091300425, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "multiplier"))
			{
				// The field is read twice, once to test for null and once to convert. A key
				// present with a null value therefore yields a null multiplier rather than zero.
				this._multiplier = ( (global::haxe.lang.Runtime.getField(value, "multiplier", 18409345, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "multiplier", 18409345, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "slotLevelMultipliers"))
			{
				this._slotLevelMultipliers = global::lanvetor.DataConvert.array<double>(global::haxe.lang.Runtime.getField(value, "slotLevelMultipliers", 815327436, true), (v) => global::haxe.lang.Runtime.toDouble(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "fuseMultiplier"))
			{
				this._fuseMultiplier = global::lanvetor.DataConvert.array<double>(global::haxe.lang.Runtime.getField(value, "fuseMultiplier", 1251020418, true), (v) => global::haxe.lang.Runtime.toDouble(v));
			}
			
		}
		
		public string resourceId { get { return this._get_resourceId(); } }
		protected string _get_resourceId() { return this._resourceId; }
		
		public double? multiplier { get { return this._get_multiplier(); } }
		protected double? _get_multiplier() { return this._multiplier; }
		
		public double[] slotLevelMultipliers { get { return this._get_slotLevelMultipliers(); } }
		protected double[] _get_slotLevelMultipliers() { return this._slotLevelMultipliers; }
		
		public double[] fuseMultiplier { get { return this._get_fuseMultiplier(); } }
		protected double[] _get_fuseMultiplier() { return this._fuseMultiplier; }
		
		protected string _resourceId;
		protected double? _multiplier;
		protected double[] _slotLevelMultipliers;
		protected double[] _fuseMultiplier;
	}
}
