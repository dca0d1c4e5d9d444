/*
 * Contract for a disposable battle manager that raises End or Error.
 */
using System;
using Elravan.Common;

namespace Rambo.Battle.Initialization
{
    public interface IBattleManager : IContainerDependent
    {
        event Action End;
        event Action<BattleManagerErrorArgs> Error;

        void Dispose();
    }

}
