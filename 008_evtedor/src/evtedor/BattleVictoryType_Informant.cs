/*
 * Informant victory kind: takes no parameters, index 6, tag "Informant".
 */
namespace evtedor;
public sealed class BattleVictoryType_Informant : BattleVictoryType {
	public BattleVictoryType_Informant() : base(6) {
	}

	public override string getTag() {
		return "Informant";
	}

}
