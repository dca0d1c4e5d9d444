/*
 * A parameterless resource change reason for buying clan war attack material, with index 71.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ClanwarAttackMaterialPurchase : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ClanwarAttackMaterialPurchase() : base(71) {
		}
		
		
		public override string getTag() {
			return "ClanwarAttackMaterialPurchase";
		}
		
		
	}
}
