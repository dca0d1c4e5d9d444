/*
 * Supplies the Defs and the InitState that a battle is set up from.
 */
using evtedor.battle;

namespace Rambo.Battle.Initialization
{
    public interface IBattleDataProvider
    {
        Defs Defs { get; }
        InitState InitState { get; }
    }
}
