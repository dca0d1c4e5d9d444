/*
 * Helper contract for starting a battle: locking the map through a server command task, switching
 * to battle, queueing start tasks, filling statistics event data, and giving the screen entry,
 * close text and squads.
 */
using Elravan.Common;
using Elravan.Server;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Statistic.Events;
using System.Collections.Generic;

namespace Rambo.Battle.Initialization
{
    public interface IBattleHelper
    {
        ServerCommandTask TryLockMap();
        IProcessingTask SwitchToBattle();

        void AddStartBattleTasks(TaskQueue<ICommonTask> queue);
        void FillEventData(BattleEventBase evt, bool? win = null);

        ScreenBattleEntry GetScreenBattleEntry();
        string GetCloseButtonText();
        Dictionary<int, SquadModel> GetSquads();
    }
}
