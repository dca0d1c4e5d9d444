using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The enrage boost of a hero ability effect: how long it lasts, in milliseconds.
	/// </summary>
	public class HeroAbilityEffect_boostEnrage
	{
		public HeroAbilityEffect_boostEnrage(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "duration"))
			{
				this._duration = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "duration", 344854356, true));
			}
		}
		
		public int duration { get { return this._get_duration(); } }
		protected int _get_duration() { return this._duration; }
		
		protected int _duration;
	}
}
