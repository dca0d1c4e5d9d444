using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The building hit heal of a hero ability effect: how much.
	/// </summary>
	public class HeroAbilityEffect_buildingHitHeal
	{
		public HeroAbilityEffect_buildingHitHeal(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "percent"))
			{
				this._percent = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "percent", 2027596485, true));
			}
		}
		
		public double percent { get { return this._get_percent(); } }
		protected double _get_percent() { return this._percent; }
		
		protected double _percent;
	}
}
