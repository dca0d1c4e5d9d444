/*
 * Declares no members, so all behavior, IDispatcher support included, comes from
 * MatchmakingClause.
 */
namespace lanvetor.rambo.defData {
public class LevelClause : MatchmakingClause, global::lanvetor.rambo.gameData.IDispatcher {
	
	public LevelClause(object value) : base(value) {
	}
	
	
}
}
