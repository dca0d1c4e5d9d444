/*
 * Revenge victory kind: takes no parameters, index 3, tag "Revenge".
 */
namespace evtedor;
public sealed class BattleVictoryType_Revenge : BattleVictoryType {
	public BattleVictoryType_Revenge() : base(3) {
	}

	public override string getTag() {
		return "Revenge";
	}

}
