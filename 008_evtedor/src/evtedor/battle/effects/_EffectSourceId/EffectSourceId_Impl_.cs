/*
 * Holds a static counter, nextId, which the static constructor sets to 1 before first use.
 */
#pragma warning disable 109, 162

namespace evtedor.battle.effects._EffectSourceId {
	public sealed class EffectSourceId_Impl_ {
		static EffectSourceId_Impl_() {
			global::evtedor.battle.effects._EffectSourceId.EffectSourceId_Impl_.nextId = 1;
		}
		
		public EffectSourceId_Impl_() {
		}
		
		public static int nextId;
		
	}
}
