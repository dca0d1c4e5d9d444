/*
 * Carries no data; its constructor accepts a value and ignores it.
 */
namespace lanvetor.rambo.defData {
	public class HeroPlaceLimitPerkDef {
		public HeroPlaceLimitPerkDef(global::System.Object value) {
		}
	}
}
