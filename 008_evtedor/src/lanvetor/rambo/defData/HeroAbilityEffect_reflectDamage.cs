using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The damage reflection of a hero ability effect: how likely it is and how much it reflects.
	/// </summary>
	public class HeroAbilityEffect_reflectDamage
	{
		public HeroAbilityEffect_reflectDamage(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "chance"))
			{
				this._chance = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "chance", 930254324, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "percent"))
			{
				this._percent = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "percent", 2027596485, true));
			}
		}
		
		public double chance { get { return this._get_chance(); } }
		protected double _get_chance() { return this._chance; }
		
		public double percent { get { return this._get_percent(); } }
		protected double _get_percent() { return this._percent; }
		
		protected double _chance;
		protected double _percent;
	}
}
