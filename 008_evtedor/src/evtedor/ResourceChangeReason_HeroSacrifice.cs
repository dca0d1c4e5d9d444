/*
 * HeroSacrifice resource change reason: no parameters, index 88, tag "HeroSacrifice".
 */
namespace evtedor;
public sealed class ResourceChangeReason_HeroSacrifice : ResourceChangeReason {
	public ResourceChangeReason_HeroSacrifice() : base(88) {
	}

	public override string getTag() {
		return "HeroSacrifice";
	}

}
