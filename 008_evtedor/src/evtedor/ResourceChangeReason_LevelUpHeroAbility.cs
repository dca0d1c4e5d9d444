/*
 * LevelUpHeroAbility resource change reason: no parameters, index 87, tag "LevelUpHeroAbility".
 */
namespace evtedor;
public sealed class ResourceChangeReason_LevelUpHeroAbility : ResourceChangeReason {
	public ResourceChangeReason_LevelUpHeroAbility() : base(87) {
	}

	public override string getTag() {
		return "LevelUpHeroAbility";
	}

}
