/*
 * ClanBase victory kind: takes no parameters, index 4, tag "ClanBase".
 */
namespace evtedor;
public sealed class BattleVictoryType_ClanBase : BattleVictoryType {
	public BattleVictoryType_ClanBase() : base(4) {
	}

	public override string getTag() {
		return "ClanBase";
	}

}
