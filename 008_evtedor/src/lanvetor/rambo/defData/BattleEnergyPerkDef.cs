/*
 * Perk definition with no fields; its constructor ignores the value it receives.
 */
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class BattleEnergyPerkDef {

		public BattleEnergyPerkDef(object value) {
		}
		
	}
}
