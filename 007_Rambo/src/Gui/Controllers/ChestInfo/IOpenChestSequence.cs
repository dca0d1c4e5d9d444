/*
 * Runs a list of chest-opening tasks. Init sets the thread count and queue mode, and Start takes
 * the tasks with optional completion and error callbacks. IsRunning and the Complete and Error
 * events, which carry the task concerned, report progress.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;

namespace Rambo.Gui.Controllers.ChestInfo
{
    public interface IOpenChestSequence : IModelService
    {
        void Start(List<OpenChestTask> tasks, Action<IBattleEndRewardAnimationTask> onComplete = null, Action<IBattleEndRewardAnimationTask> onError = null);
        bool IsRunning { get; } 

        void Init(int maxThreads, Elravan.Common.TaskQueueMode mode);

        event Action<IBattleEndRewardAnimationTask> Complete;
        event Action<IBattleEndRewardAnimationTask> Error;
    }
}
