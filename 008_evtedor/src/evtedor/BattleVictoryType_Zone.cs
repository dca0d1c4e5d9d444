/*
 * Zone victory kind: takes no parameters, index 0, tag "Zone".
 */
namespace evtedor;
public sealed class BattleVictoryType_Zone : BattleVictoryType {
	public BattleVictoryType_Zone() : base(0) {
	}

	public override string getTag() {
		return "Zone";
	}

}
