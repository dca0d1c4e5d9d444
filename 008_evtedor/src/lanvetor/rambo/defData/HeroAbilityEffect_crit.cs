using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The critical hit of a hero ability effect: how likely it is.
	/// </summary>
	public class HeroAbilityEffect_crit
	{
		public HeroAbilityEffect_crit(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "chance"))
			{
				this._chance = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "chance", 930254324, true));
			}
		}
		
		public double chance { get { return this._get_chance(); } }
		protected double _get_chance() { return this._chance; }
		
		protected double _chance;
	}
}
