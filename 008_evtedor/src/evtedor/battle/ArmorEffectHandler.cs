namespace evtedor.battle {
	/// <summary>
	/// Told by an Armor when its bonus or penalty starts or stops.
	/// </summary>
	public interface ArmorEffectHandler : global::haxe.lang.IHxObject {
		void armorBonusGained();
		
		void armorBonusLost();
		
		void armorPenaltyGained();
		
		void armorPenaltyLost();
		
	}
}
