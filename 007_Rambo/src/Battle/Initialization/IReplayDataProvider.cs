/*
 * Adds the recorded action list and the battle duration to battle data, for replaying a battle.
 */
using System.Collections.Generic;
using evtedor.battle;

namespace Rambo.Battle.Initialization
{
    public interface IReplayDataProvider : IBattleDataProvider
    {
        List<ActionEntry> ReplayActions { get; }
        int BattleDuration { get; }
    }
}
