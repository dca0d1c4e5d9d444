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
			if (global::haxe.root.Reflect.hasField(value, "exp"))
			{
				this._exp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "statsMultiplier"))
			{
				this._statsMultiplier = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "statsMultiplier", 938729088, true));
			}
			
		}
		
		public int exp { get { return this._get_exp(); } }
		protected int _get_exp() { return this._exp; }
		
		public double statsMultiplier { get { return this._get_statsMultiplier(); } }
		protected double _get_statsMultiplier() { return this._statsMultiplier; }
		
		protected int _exp;
		protected double _statsMultiplier;
	}
}
