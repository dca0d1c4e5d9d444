namespace evtedor.battle.entities {
	/// <summary>
	/// Can be hit: takeDamage returns the damage actually taken, and on-hit effects land through applyEffect.
	/// </summary>
	public interface Target : global::haxe.lang.IHxObject {
		int takeDamage(int damage, int sourceId, global::evtedor.battle.entities.Target sourceEntity);
		
		void applyEffect(global::evtedor.battle.effects.Effect effect);
		
	}
}
