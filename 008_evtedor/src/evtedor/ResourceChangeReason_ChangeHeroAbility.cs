/*
 * ChangeHeroAbility resource change reason: no parameters, index 85, tag "ChangeHeroAbility".
 */
namespace evtedor;
public sealed class ResourceChangeReason_ChangeHeroAbility : ResourceChangeReason {
	public ResourceChangeReason_ChangeHeroAbility() : base(85) {
	}

	public override string getTag() {
		return "ChangeHeroAbility";
	}

}
