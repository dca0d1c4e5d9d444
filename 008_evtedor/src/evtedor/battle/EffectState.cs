namespace evtedor.battle {
	/// <summary>
	/// The states a unit or map object shows to the viewer while an effect lasts.
	/// </summary>
	public enum EffectState {
		Freeze, Burn, Heal, Shock, HitHeal, StopAttack, Enrage, Smoke, Shield, ShieldActive, BuildingShield, BuildingShieldActive, ArmorIncrease, ArmorDecrease, ActionArmorIncrease, ActionStunBullet, AttackIncrease, AttackDecrease, AttackFreeze, MissChance, ResurrectActive, TimeLimitedBoost, SpawnUnits
	}
}
