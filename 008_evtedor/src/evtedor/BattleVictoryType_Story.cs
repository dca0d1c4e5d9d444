/*
 * Story victory kind: takes no parameters, index 1, tag "Story".
 */
namespace evtedor;
public sealed class BattleVictoryType_Story : BattleVictoryType {
	public BattleVictoryType_Story() : base(1) {
	}

	public override string getTag() {
		return "Story";
	}

}
