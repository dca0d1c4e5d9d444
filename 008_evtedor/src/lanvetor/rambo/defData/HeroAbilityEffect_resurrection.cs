using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The resurrection of a hero ability effect: the health it gives back to the hero and to the others.
	/// </summary>
	public class HeroAbilityEffect_resurrection
	{
		public HeroAbilityEffect_resurrection(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "selfHealPercent"))
			{
				this._selfHealPercent = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "selfHealPercent", 1270971985, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "otherHealPercent"))
			{
				this._otherHealPercent = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "otherHealPercent", 861708685, true));
			}
		}
		
		public double selfHealPercent { get { return this._get_selfHealPercent(); } }
		protected double _get_selfHealPercent() { return this._selfHealPercent; }
		
		public double otherHealPercent { get { return this._get_otherHealPercent(); } }
		protected double _get_otherHealPercent() { return this._otherHealPercent; }
		
		protected double _selfHealPercent;
		protected double _otherHealPercent;
	}
}
