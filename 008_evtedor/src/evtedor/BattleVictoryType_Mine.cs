/*
 * Mine victory kind: takes no parameters, index 2, tag "Mine".
 */
namespace evtedor;
public sealed class BattleVictoryType_Mine : BattleVictoryType {
	public BattleVictoryType_Mine() : base(2) {
	}

	public override string getTag() {
		return "Mine";
	}

}
