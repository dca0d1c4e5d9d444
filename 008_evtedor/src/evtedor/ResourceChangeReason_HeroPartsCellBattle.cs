/*
 * HeroPartsCellBattle resource change reason: no parameters, index 95, tag "HeroPartsCellBattle".
 */
namespace evtedor;
public sealed class ResourceChangeReason_HeroPartsCellBattle : ResourceChangeReason {
	public ResourceChangeReason_HeroPartsCellBattle() : base(95) {
	}

	public override string getTag() {
		return "HeroPartsCellBattle";
	}

}
