/*
 * Reads one boost level's multiplier and required experience from a dynamic object and exposes
 * both read-only.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// One boost level of a hero: the experience it takes and its stats multiplier.
	/// </summary>
	public class HeroBoostDef
	{
		public HeroBoostDef(object value)
		{
			// Both keys are optional. A missing one leaves 0.0 or 0, which callers cannot tell
			// apart from an explicit zero.
			if (global::haxe.root.Reflect.hasField(value, "statsMultiplier"))
			{
				this._statsMultiplier = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "statsMultiplier", 938729088, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "requiredExp"))
			{
				// toInt converts the raw value, and the result is kept as given with no range
				// check.
				this._requiredExp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "requiredExp", 231610494, true));
			}
			
		}
		
		public double statsMultiplier { get { return this._get_statsMultiplier(); } }
		protected double _get_statsMultiplier() { return this._statsMultiplier; }
		
		public int requiredExp { get { return this._get_requiredExp(); } }
		protected int _get_requiredExp() { return this._requiredExp; }
		
		protected double _statsMultiplier;
		protected int _requiredExp;
	}
}
