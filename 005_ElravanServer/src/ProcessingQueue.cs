/*
 * Runs all server traffic through one TaskQueue and decides when pending batch items are sent
 * automatically. Callers store BatchItems in a shared BatchStorage. A batch goes out when the item
 * count reaches the batch size, when the interval timer fires, or as a flush queued before init,
 * switch and server-command tasks. Each send, switch and server-command task holds a Blocker token
 * that stops automatic sending until its complete or error handler releases it. Releasing the last
 * token raises Unblocked, which restarts the timer or sends a ping that was held back. A changed
 * session id is saved to PlayerPrefs, and queued session-dependent tasks are cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Log;
using Elravan.Network;
using Elravan.Server.Result;
using Elravan.SharedLogic;
using Server;
using UnityEngine;
using Object = UnityEngine.Object;
using Timer = Elravan.Common.Timer;

#pragma warning disable 0067
namespace Elravan.Server
{
    public class ProcessingQueue : IDisposable
    {
        /// <summary>
        /// Item count that triggers an immediate automatic send in AddBatchItem: with a value of 5,
        /// storing the fifth item calls SendBatchAuto.
        /// </summary>
        private readonly int _batchSize;
        private readonly BatchStorage _batchStorage;
        private readonly TaskQueue<IProcessingTask> _queue;
        /// <summary>
        /// Zero or less turns the auto-send timer off, so batches then go out only on the size
        /// threshold or on explicit calls.
        /// </summary>
        private readonly float _sendInterval;

        private readonly string _userId;
        private readonly string _authKey;
        /// <summary>
        /// Loaded from PlayerPrefs, or empty if nothing is stored. Each task copies it when it is
        /// created, so tasks queued before SetSessionId still carry the old id.
        /// </summary>
        private string _sessionId;

        private Timer _autoSendTimer;
        /// <summary>
        /// Each DisableAutoSending call adds a block. While any block is undisposed, SendBatchAuto,
        /// SendPing and StartAutoBatchTimer do nothing.
        /// </summary>
        private Blocker _blocker;
        private bool _isDisposed;
        /// <summary>
        /// Set when a ping is requested while blocked. OnAutoSendReset consumes it, and any
        /// SendBatch clears it because a send is then already queued.
        /// </summary>
        private bool _delayedPing;

        private IProcessingListener _processingListener;

        /// <summary>
        /// Maps each task to the block taken for it, so its handler releases exactly that block;
        /// registering the same task twice makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<IProcessingTask, IDisposable> _blockingTokens = new Dictionary<IProcessingTask, IDisposable>();

        public event Action<IProcessingTask> BatchTaskComplete;
        public event Action<IProcessingTask> SwitchRoomTaskStarted;
        public event Action<IProcessingTask> SwitchRoomTaskComplete;
        public event Action<IProcessingTask> ProcessingTaskError;
        public event Action CommandQueued;
        public event Action QueueComplete;

        public string SessionId
        {
            get { return _sessionId; }
        }

        /// <summary>
        /// Runs when the last autosend block is released: the timer starts again, or a ping
        /// requested while blocked is sent here instead of being dropped.
        /// </summary>
        private void OnAutoSendReset()
        {
            // The timer restart is skipped here when a ping is pending, because the ping's
            // SendBatch takes a new block and its completion handler restarts the timer.
            if (!_delayedPing)
            {
                StartAutoBatchTimer();
                return;
            }

            SendPing();
            _delayedPing = false;
        }

        /// <summary>
        /// Relays the inner queue's Complete event to QueueComplete; the finished task is not
        /// passed on.
        /// </summary>
        private void OnInternalQueueComplete(ITask<IProcessingTask> task)
        {
            if (QueueComplete != null)
            {
                QueueComplete();
            }
        }

        public void SetProcessingListener(IProcessingListener listener)
        {
            _processingListener = listener;
        }

        /// <summary>
        /// No timer starts here: the first StartAutoBatchTimer call comes from SendInit or from a
        /// task handler.
        /// </summary>
        public ProcessingQueue(int batchSize, string userId, string authKey, float sendInterval = 0)
        {
            _batchSize = batchSize;
            _batchStorage = new BatchStorage();
            _queue = new TaskQueue<IProcessingTask>(1);
            _queue.Complete += OnInternalQueueComplete;
            _blocker = new Blocker("Batch autosend");
            _blocker.Unblocked += OnAutoSendReset;

            _userId = userId;
            _authKey = authKey;
            _sessionId = PlayerPrefs.GetString("sessionId", string.Empty);

            _sendInterval = sendInterval;
        }

        public void SetSessionId(string sessionId)
        {
            // Returning on an unchanged id keeps a repeated call from cancelling tasks that are
            // still valid.
            if (sessionId == _sessionId)
            {
                return;
            }
            _sessionId = sessionId;
            PlayerPrefs.SetString("sessionId", _sessionId);
            PlayerPrefs.Save();

            // Removes every queued SendBatchTask and SendSwitchTask, because their session id is
            // fixed at creation.
            CancelSessionDependentTasks();
        }

        public IDisposable DisableAutoSending(string reason)
        {
            // The caller must dispose the returned token; auto-sending resumes only when every
            // outstanding token has been disposed.
            return _blocker.Block(reason);
        }

        public void StartGenericTask(Action<Action> action)
        {
            var task = new GenericProcessingTask(action);
            _queue.Add(task);
            _queue.Start();
        }

        public void ExecuteCommand<T>(string name, T args, Action<object> callback, ExecuteCommandDelegate<T> execute)
        {
            // The emptiness check is taken before the add, so CommandQueued fires only when the
            // command had to join tasks already waiting. Into an empty queue, no event fires.
            var isEmpty = (_queue.TaskCount == 0);
            var task = new ExecuteCommandTask<T>(name, args, callback, execute);
            _queue.Add(task);
            _queue.Start();
            if (_queue.TaskCount > 0 && !isEmpty)
            {
                if (CommandQueued != null)
                {
                    CommandQueued();
                }
            }
        }

        public void ExecuteServicesCommand<T>(string name, T args, Action<object> callback, ExecuteCommandDelegate<T> execute)
        {
            // This flush takes no blocker token, so when it completes, DisposeBlockingToken finds
            // nothing to release.
            var sendBatch = new SendBatchTask(_sessionId, _batchStorage, false, false);
            sendBatch.Complete += OnBatchTaskComplete;
            sendBatch.Error += OnProcessingTaskError;

            _queue.AddFront(sendBatch);
            if (_processingListener != null)
            {
                _processingListener.ProcessingAction(UrlType.ExecuteCommand);
            }
            var task = new ExecuteCommandTask<T>(name, args, callback, execute);
            _queue.AddFront(task);
            _queue.Start();

            // Unlike ExecuteCommand, this raises CommandQueued whenever the queue is non-empty
            // after Start.
            if (_queue.TaskCount > 0)
            {
                if (CommandQueued != null)
                    CommandQueued();
            }
        }

        public void AddBatchItem(BatchItem item)
        {
            Tracer.Log("Storing command in batch: " + item.ToJson(true), TagType.Server);

            _batchStorage.Store(item);
            // SendBatchAuto does nothing while blocked, so items past the threshold keep piling up
            // until the timer or an explicit send flushes them.
            if (_batchStorage.Count >= _batchSize)
            {
                SendBatchAuto();
            }
        }

        private void SendBatchAuto()
        {
            if (_blocker.IsBlocked)
                return;
            Tracer.Log("SendBatchAuto", TagType.Server);
            // Forced, so the task sends a request even when storage is empty; timer ticks with
            // nothing stored therefore act as pings.
            SendBatch(false, true, "auto batch");
        }

        public SendInitTask SendInit(bool sendBatch, string logicBuildId, ResponseHandler handler)
        {
            // The pre-init flush is fail-safe: a failure of that batch ends in Complete, not
            // Error, so it cannot abort init. It is queued before the init task.
            if (sendBatch)
            {
                SendBatch(true, false, "pre init");
            }

            // This has no effect while the pre-init flush holds its block; that task's completion
            // starts the timer instead.
            StartAutoBatchTimer();

            var task = new SendInitTask(_userId, _authKey, logicBuildId, handler);
            _queue.Add(task);
            _queue.Start();

            if (_processingListener != null)
            {
                _processingListener.ProcessingAction(UrlType.Init);
            }

            return task;
        }

        public SendBatchTask SendBatch(bool force = false, Action<SendBatchTask> preAddAction = null)
        {
            // Not forced: with empty storage, the task completes at once without making a request.
            return SendBatch(false, force, "batch", preAddAction);
        }

        public SendBatchTask SendPing()
        {
            Tracer.Log("SendPing", TagType.Server);
            // While blocked, the ping is only deferred and null is returned; OnAutoSendReset sends
            // it once the last block is released.
            if (_blocker.IsBlocked)
            {
                _delayedPing = true;
                return null;
            }

            return SendBatch(false, true, "ping");
        }

        public SendSwitchTask SendSwitch(string mapId, bool isNpc)
        {
            // Pending items are flushed unforced ahead of the switch. The switch then takes its
            // own block, released by OnSwitchRoomTaskComplete or OnProcessingTaskError.
            SendBatch(false, false, "pre switch");
            var task = new SendSwitchTask(_sessionId, mapId, isNpc);
            SetBatchBlockingToken(task, DisableAutoSending("switch"));
            task.Started += OnSwitchRoomTaskStarted;
            task.Complete += OnSwitchRoomTaskComplete;
            task.Error += OnProcessingTaskError;

            _queue.Add(task);
            _queue.Start();

            if (_processingListener != null)
            {
                _processingListener.ProcessingAction(UrlType.Switch);
            }
            
            return task;
        }

        public void SendCustomTask(IProcessingTask task)
        {
            // No handlers or blocker token are attached, so the caller must subscribe to the
            // task's own events.
            _queue.Add(task);
            _queue.Start();
        }

        /// <summary>
        /// failSafe becomes the task's unsent flag, and force makes it send even with no items
        /// stored.
        /// </summary>
        private SendBatchTask SendBatch(bool failSafe, bool force, string reason, Action<SendBatchTask> preAddAction = null)
        {
            if (_delayedPing)
            {
                _delayedPing = false;
            }

            var task = new SendBatchTask(_sessionId, _batchStorage, failSafe, force);
            // The block is taken before the task is queued, so no automatic send can slip in
            // between.
            SetBatchBlockingToken(task, DisableAutoSending(reason));
            task.Complete += OnBatchTaskComplete;
            task.Error += OnProcessingTaskError;
            // Runs before the queue receives the task, so callers can subscribe before it can
            // start.
            if (preAddAction != null)
            {
                preAddAction(task);
            }
            _queue.Add(task);
            _queue.Start();


            if (_processingListener != null)
            {
                _processingListener.ProcessingAction(UrlType.ExecuteCommand);
            }

            return task;
        }

        private void SetBatchBlockingToken(IProcessingTask task, IDisposable newToken)
        {
            _blockingTokens.Add(task, newToken);
        }

        private void DisposeAllBlockingTokens()
        {
            // Copy and clear before disposing. Releasing the last token raises Unblocked, which
            // can queue a ping that registers a new token. Clearing first keeps that new entry
            // from being wiped.
            var values = _blockingTokens.Values.ToArray();
            _blockingTokens.Clear();
            foreach (var token in values)
            {
                token.Dispose();
            }
        }

        private void DisposeBlockingToken(IProcessingTask task)
        {
            IDisposable token;
            // A task without a token is ignored, for example the flush queued by
            // ExecuteServicesCommand.
            if (!_blockingTokens.TryGetValue(task, out token))
                return;
            token.Dispose();
            _blockingTokens.Remove(task);
        }

        private void OnBatchTaskComplete(IProcessingTask task)
        {
            // The block is released before the timer restarts; the timer still stays off if other
            // tasks hold blocks.
            DisposeBlockingToken(task);
            StartAutoBatchTimer();
            // Handlers are removed so each task reports to this queue only once.
            task.Complete -= OnBatchTaskComplete;
            task.Error -= OnProcessingTaskError;
            if (BatchTaskComplete != null)
                BatchTaskComplete(task);
        }

        private void OnSwitchRoomTaskStarted(SendSwitchTask task)
        {
            // Unsubscribes after the first raise, so SwitchRoomTaskStarted fires once per task.
            task.Started -= OnSwitchRoomTaskStarted;
            if (SwitchRoomTaskStarted != null)
            {
                SwitchRoomTaskStarted(task);
            }
        }

        private void OnSwitchRoomTaskComplete(IProcessingTask task)
        {
            DisposeBlockingToken(task);
            StartAutoBatchTimer();
            task.Complete -= OnSwitchRoomTaskComplete;
            task.Error -= OnProcessingTaskError;
            if (SwitchRoomTaskComplete != null)
            {
                SwitchRoomTaskComplete(task);
            }
        }

        private void OnProcessingTaskError(IProcessingTask task)
        {
            // Any error releases every outstanding block, including those of other queued tasks,
            // so auto-sending can resume while those tasks are still waiting.
            DisposeAllBlockingTokens();
            // Both complete handlers are removed because batch and switch tasks share this error
            // handler.
            task.Complete -= OnBatchTaskComplete;
            task.Complete -= OnSwitchRoomTaskComplete;
            task.Error -= OnProcessingTaskError;

            StartAutoBatchTimer();
            // The shown tasks set Result before raising Error, so the logged error and message
            // describe this failure.
            Tracer.Log(task.GetType() + " error: " + task.Result.Error + " \n msg: " + task.Result.Message, TagType.Server);


            if (ProcessingTaskError != null)
            {
                ProcessingTaskError(task);
            }
        }

        /// <summary>
        /// Restarts the countdown from now; nothing starts while blocked, since the release of the
        /// last block leads back here.
        /// </summary>
        private void StartAutoBatchTimer()
        {
            if (_isDisposed)
            {
                Tracer.LogWarning("ProcessingQueue was disposed!" + Environment.NewLine + Environment.StackTrace);
                return;
            }
            if (_blocker.IsBlocked)
                return;
            if (_sendInterval <= 0)
                return;
            // The timer object is created on first use and relaunched on later calls, which
            // restarts the countdown.
            if (_autoSendTimer == null)
                _autoSendTimer = Timer.Create(_sendInterval, SendBatchAuto);
            else
                _autoSendTimer.Launch(_sendInterval, SendBatchAuto, true);
        }

        private void CancelSessionDependentTasks()
        {
            Tracer.Log("Cancelling currrent send batch tasks", TagType.Server);
            // The tasks are removed and then stopped. Stop clears each task's Complete and Error,
            // so none of this queue's handlers run for a cancelled task.
            var tasks = _queue.GetAllTasks();
            foreach (var task in tasks)
            {
                if (!(task is ISessionDependent))
                    continue;
                _queue.Remove(task);
                task.Stop();
            }
        }

        public ServerCommandTask SendServerCommand(ServerCommandTask.GetServerCommandParams getParams, string name, string @params, Action<ServerCommandTask> preAddAction = null)
        {
            SendBatch(false, false, "pre server command");
            ServerCommandTask task = new ServerCommandTask(_sessionId, getParams, name, @params);
            SetBatchBlockingToken(task, DisableAutoSending("server command"));
            task.Complete += OnBatchTaskComplete;
            // Error is hooked to both handlers, so a failed server command raises
            // BatchTaskComplete first and then ProcessingTaskError.
            task.Error += OnBatchTaskComplete;
            task.Error += OnProcessingTaskError;
            if (preAddAction != null)
            {
                preAddAction(task);
            }
            _queue.Add(task);
            _queue.Start();

            if (_processingListener != null)
            {
                _processingListener.ProcessingAction(UrlType.ServerCommand);
            }

            return task;
        }

        public ICollection<IProcessingTask> GetRunningTasks()
        {
            return _queue.GetRunningTasks();
        }

        public List<int> GetRunningTasksTimeStart()
        {
            return _queue.GetRunningTasksTimeStart();
        }

        /// <summary>
        /// Calling Dispose again returns at once. Clearing the events stops listeners from seeing
        /// late callbacks, and Clear unhooks each running task from its request before the queue
        /// stops.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
                return;
            _delayedPing = false;

            BatchTaskComplete = null;
            SwitchRoomTaskStarted = null;
            SwitchRoomTaskComplete = null;
            ProcessingTaskError = null;
            CommandQueued = null;
            QueueComplete = null;

            if (_autoSendTimer != null)
            {
                Timer.DestroyTimer(ref _autoSendTimer);
                _autoSendTimer = null;
            }

            var tasks = GetRunningTasks();
            foreach (var task in tasks)
            {
                task.Clear();
            }

            _queue.StopImmediately();
            // Set last; after this, StartAutoBatchTimer only logs a warning with the stack trace.
            _isDisposed = true;
        }
    }
}
#pragma warning restore 0067
