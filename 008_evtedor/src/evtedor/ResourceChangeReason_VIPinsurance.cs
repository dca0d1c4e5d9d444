/*
 * VIPinsurance resource change reason: no parameters, index 105, tag "VIPinsurance".
 */
namespace evtedor;
public sealed class ResourceChangeReason_VIPinsurance : ResourceChangeReason {
	public ResourceChangeReason_VIPinsurance() : base(105) {
	}

	public override string getTag() {
		return "VIPinsurance";
	}

}
