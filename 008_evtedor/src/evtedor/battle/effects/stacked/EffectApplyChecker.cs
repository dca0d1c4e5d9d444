namespace evtedor.battle.effects.stacked {
	/// <summary>
	/// Tells whether a stacked effect currently changes anything.
	/// </summary>
	public interface EffectApplyChecker : global::haxe.lang.IHxObject {
		bool isApplied();
		
	}
}
