/*
 * VIPreward resource change reason: no parameters, index 106, tag "VIPreward".
 */
namespace evtedor;
public sealed class ResourceChangeReason_VIPreward : ResourceChangeReason {
	public ResourceChangeReason_VIPreward() : base(106) {
	}

	public override string getTag() {
		return "VIPreward";
	}

}
