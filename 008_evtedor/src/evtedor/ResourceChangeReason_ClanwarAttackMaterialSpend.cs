/*
 * A parameterless resource change reason for spending clan war attack material, with index 72.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ClanwarAttackMaterialSpend : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ClanwarAttackMaterialSpend() : base(72) {
		}
		
		
		public override string getTag() {
			return "ClanwarAttackMaterialSpend";
		}
		
		
	}
}
