/*
 * Wraps the deserialized battle defs and initial state so StartQueue can take them as an
 * IBattleDataProvider.
 */
namespace Rambo.Battle.Initialization
{
	class ClanBattleDataProvider : IBattleDataProvider
	{
		public ClanBattleDataProvider( evtedor.battle.Defs defs, evtedor.battle.InitState initState )
		{
			Defs = defs;
			InitState = initState;
		}

		public evtedor.battle.Defs Defs { get; private set; }
		public evtedor.battle.InitState InitState { get; private set; }
	}
}
