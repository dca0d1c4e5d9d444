namespace evtedor.battle.effects {
	/// <summary>
	/// Builds the instance of a temporary effect type for its TemporaryEffects.
	/// </summary>
	public interface EffectFactory : global::haxe.lang.IHxObject {
		global::evtedor.battle.effects.TemporaryEffectInstance createEffect(int type);
		
	}
}
