/*
 * Queues chest-opening reward-animation tasks on an inner TaskQueue and starts them in batches.
 * Init must run before anything else, because the Complete and Error events and IsRunning all go
 * straight to that queue. Start only resets the queue and drops the handlers it was given earlier
 * when the queue is idle. While a run is in progress, new tasks join it and the earlier handlers
 * stay subscribed.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;

namespace Rambo.Gui.Controllers.ChestInfo
{
    public class OpenChestQueue: ServiceBase, IOpenChestSequence
    {
        /// <summary>
        /// Stays null until Init, so subscribing to an event, reading IsRunning or calling Start
        /// before Init throws a NullReferenceException.
        /// </summary>
        private TaskQueue<IBattleEndRewardAnimationTask> _taskQueue;

        /// <summary>
        /// These hold the callbacks passed to Start, so ResetQueue can unsubscribe exactly those
        /// and leave subscribers added directly through Complete or Error.
        /// </summary>
        private readonly List<Action<IBattleEndRewardAnimationTask>> _startCompleteHandlers =
            new List<Action<IBattleEndRewardAnimationTask>>();

        private readonly List<Action<IBattleEndRewardAnimationTask>> _startErrorHandlers =
            new List<Action<IBattleEndRewardAnimationTask>>();

        public OpenChestQueue()
        {
        }

        public event Action<IBattleEndRewardAnimationTask> Complete
        {
            add => _taskQueue.Complete += value;
            remove => _taskQueue.Complete -= value;
        }

        public event Action<IBattleEndRewardAnimationTask> Error
        {
            add => _taskQueue.Error += value;
            remove => _taskQueue.Error -= value;
        }

        public void Init(int maxThreads, TaskQueueMode mode)
        {
            _taskQueue = new TaskQueue<IBattleEndRewardAnimationTask>(maxThreads, mode);
        }

        public void Start(List<OpenChestTask> tasks,
            Action<IBattleEndRewardAnimationTask> onComplete = null,
            Action<IBattleEndRewardAnimationTask> onError = null)
        {
            // Only an idle queue is reset. Resetting a running one would cut off the animations
            // already playing.
            if(!IsRunning)
                ResetQueue();
            
            if(onComplete != null)
            {
                Complete += onComplete;
                _startCompleteHandlers.Add(onComplete);
            }
            
            if(onError != null)
            {
                Error += onError;
                _startErrorHandlers.Add(onError);
            }

            foreach (var task in tasks)
            {
                _taskQueue.Add(task);
            }

            // Starting happens only from idle. If the queue is already running, the tasks added
            // above are picked up by the current run.
            if(!IsRunning)
                _taskQueue.Start();
        }

        private void ResetQueue()
        {
            ClearEvents();
            _taskQueue.StopImmediately();
            _taskQueue.Clear();
        }

        public bool IsRunning => _taskQueue.IsRunning;

        private void ClearEvents()
        {
            // Removes only the handlers passed to Start; subscribers added through Complete or
            // Error stay.
            foreach (var handler in _startCompleteHandlers)
                _taskQueue.Complete -= handler;
            _startCompleteHandlers.Clear();

            foreach (var handler in _startErrorHandlers)
                _taskQueue.Error -= handler;
            _startErrorHandlers.Clear();
        }

        /// <summary>
        /// Stops the queue at once, empties it and drops the handlers given to Start, whether or
        /// not the queue is running.
        /// </summary>
        public void Reset()
        {
            ResetQueue();
        }
    }
}
