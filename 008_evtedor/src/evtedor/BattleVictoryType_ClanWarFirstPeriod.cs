/*
 * ClanWarFirstPeriod victory kind: takes no parameters, index 5, tag "ClanWarFirstPeriod".
 */
namespace evtedor;
public sealed class BattleVictoryType_ClanWarFirstPeriod : BattleVictoryType {
	public BattleVictoryType_ClanWarFirstPeriod() : base(5) {
	}

	public override string getTag() {
		return "ClanWarFirstPeriod";
	}

}
