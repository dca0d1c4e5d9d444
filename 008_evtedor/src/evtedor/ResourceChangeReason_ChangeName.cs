/*
 * A resource change reason for changing a name, with no parameters and index 79.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ChangeName : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ChangeName() : base(79) {
		}
		
		
		public override string getTag() {
			return "ChangeName";
		}
		
		
	}
}
