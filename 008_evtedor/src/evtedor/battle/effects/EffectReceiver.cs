/*
 * Defines a single method through which an object is handed an Effect.
 */
namespace evtedor.battle.effects {
	/// <summary>
	/// Takes effects.
	/// </summary>
	public interface EffectReceiver : global::haxe.lang.IHxObject {
		void applyEffect(global::evtedor.battle.effects.Effect effect);
		
	}
}
