using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The stun on damage a hero ability effect gives buildings: how likely it is and how long it lasts,
	/// in milliseconds.
	/// </summary>
	public class HeroAbilityEffect_buildingDamageStun
	{
		public HeroAbilityEffect_buildingDamageStun(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "chance"))
			{
				this._chance = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "chance", 930254324, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "duration"))
			{
				this._duration = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "duration", 344854356, true));
			}
		}
		
		public double chance { get { return this._get_chance(); } }
		protected double _get_chance() { return this._chance; }
		
		public int duration { get { return this._get_duration(); } }
		protected int _get_duration() { return this._duration; }
		
		protected double _chance;
		protected int _duration;
	}
}
