/*
 * VIPsafe resource change reason: no parameters, index 107, tag "VIPsafe".
 */
namespace evtedor;
public sealed class ResourceChangeReason_VIPsafe : ResourceChangeReason {
	public ResourceChangeReason_VIPsafe() : base(107) {
	}

	public override string getTag() {
		return "VIPsafe";
	}

}
