/*
 * TransformHeroAbility resource change reason: no parameters, index 86, tag
 * "TransformHeroAbility".
 */
namespace evtedor;
public sealed class ResourceChangeReason_TransformHeroAbility : ResourceChangeReason {
	public ResourceChangeReason_TransformHeroAbility() : base(86) {
	}

	public override string getTag() {
		return "TransformHeroAbility";
	}

}
