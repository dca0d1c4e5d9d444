/*
 * A parameterless resource change reason for a nightmare base attack in an NPC chain, with index
 * 78.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_NpcChainNightmareBaseAttack : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_NpcChainNightmareBaseAttack() : base(78) {
		}
		
		
		public override string getTag() {
			return "NpcChainNightmareBaseAttack";
		}
		
		
	}
}
