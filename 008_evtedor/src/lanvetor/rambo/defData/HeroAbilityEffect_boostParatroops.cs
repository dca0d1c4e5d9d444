/*
 * Reads the paratroops part of an ability effect: a health bonus number and an optional nested
 * attack slow, each only when its key is present.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The paratroops boost of a hero ability effect: their health bonus and the attack slowing they cause.
	/// </summary>
	public class HeroAbilityEffect_boostParatroops
	{
		public HeroAbilityEffect_boostParatroops(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "healthBonusPercent"))
			{
				// healthBonusPercent is a plain double, not a nullable one, so a missing key reads
				// as 0 and cannot be told apart from an explicit 0.
				this._healthBonusPercent = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "healthBonusPercent", 1457716386, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "damageAttackSlow"))
			{
				// The nested slow is parsed by the same HeroAbilityEffect_damageAttackSlow class
				// as the effect-level damageAttackSlow, and it stays null when the key is absent.
				this._damageAttackSlow = new global::lanvetor.rambo.defData.HeroAbilityEffect_damageAttackSlow(global::haxe.lang.Runtime.getField(value, "damageAttackSlow", 1557569336, true));
			}
		}
		
		public double healthBonusPercent { get { return this._get_healthBonusPercent(); } }
		protected double _get_healthBonusPercent() { return this._healthBonusPercent; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_damageAttackSlow damageAttackSlow { get { return this._get_damageAttackSlow(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_damageAttackSlow _get_damageAttackSlow() { return this._damageAttackSlow; }
		
		protected double _healthBonusPercent;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_damageAttackSlow _damageAttackSlow;
	}
}
