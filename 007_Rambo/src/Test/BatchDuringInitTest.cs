/*
 * Runs a scenario in which a batch is sent while the game is still initializing. The constructor
 * reloads the app, and each step then waits for the next. After the scene change, a per-frame poll
 * reads GameStateManager's private static _initializer by reflection until it is set, and the test
 * then listens for its ProcessingQueueInited event. That handler reads the queue's private _queue
 * field, and a second per-frame poll waits until a SendInitTask is in it, then calls
 * SendBatch(true). Whichever of Complete or Error fires first unhooks both and calls Dispose,
 * which drops the scene, update and initializer handlers and clears the references.
 */
using System;
using System.Reflection;
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Rambo;
using Rambo.Initialization;
using UnityEngine.SceneManagement;

namespace Test
{
    public class BatchDuringInitTest: IDisposable
    {
        private Initializer _initializer;
        private ProcessingQueue _processingQueue;
        private TaskQueue<IProcessingTask> _internalQueue;

        public BatchDuringInitTest()
        {
            Tracer.Log("BatchDuringInitTest.ctor", LoggerTags.Cheats);

            // Subscribed before ReloadApp is called, so a scene change made during the reload
            // still reaches the handler.
            SceneManager.activeSceneChanged += OnActiveSceneChanged;
            GameStateManager.ReloadApp("BatchDuringInitTest");
        }

        public void Dispose()
        {
            SceneManager.activeSceneChanged -= OnActiveSceneChanged;
            if (UpdateProvider.Instance != null)
            {
                UpdateProvider.Instance.UnSubscribeUpdate(WaitForInitializer);
                UpdateProvider.Instance.UnSubscribeUpdate(WaitForInitTask);
            }
            
            if (_initializer != null)
            {
                _initializer.ProcessingQueueInited -= OnProcessingQueueInited;
                _initializer = null;
            }
            if (_processingQueue != null)
            {
                _processingQueue.BatchTaskComplete -= OnBatchTaskCompleted;
            }
            _processingQueue = null;
            _internalQueue = null;
        }

        private void OnActiveSceneChanged(Scene arg0, Scene arg1)
        {
            Tracer.Log("BatchDuringInitTest.OnActiveSceneChanged", LoggerTags.Cheats);
            // Unsubscribed at once, so only the first scene change after the reload starts the
            // polling.
            SceneManager.activeSceneChanged -= OnActiveSceneChanged;
            UpdateProvider.Instance.SubscribeUpdate(WaitForInitializer);
        }

        private void WaitForInitializer()
        {
            Tracer.Log("BatchDuringInitTest.WaitForInitializer", LoggerTags.Cheats);
            // Called each frame until the field holds an Initializer; a null value or another type
            // leaves _initializer null, and the method returns to try again next frame.
            _initializer = typeof (GameStateManager).GetField("_initializer", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) as Initializer;
            
            if (_initializer == null)
                return;
            
            UpdateProvider.Instance.UnSubscribeUpdate(WaitForInitializer);
            Tracer.Log("BatchDuringInitTest.WaitForInitializer completed", LoggerTags.Cheats);
            _initializer.ProcessingQueueInited += OnProcessingQueueInited;
        }

        private void OnProcessingQueueInited(ProcessingQueue processingQueue)
        {
            Tracer.Log("BatchDuringInitTest.OnProcessingQueueInited", LoggerTags.Cheats);

            // Unhooked right away, so the queue is captured only once.
            _initializer.ProcessingQueueInited -= OnProcessingQueueInited;
            _processingQueue = processingQueue;
            // Keeps the queue's private task list so WaitForInitTask can scan the pending tasks
            // each frame.
            _internalQueue = (TaskQueue<IProcessingTask>)typeof(ProcessingQueue).GetField("_queue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_processingQueue);
            UpdateProvider.Instance.SubscribeUpdate(WaitForInitTask);
        }

        private void WaitForInitTask()
        {
            Tracer.Log("BatchDuringInitTest.WaitForInitTask", LoggerTags.Cheats);
            var isInitTaskAlreadyExecuted = false;
            // The poll stops once any SendInitTask is among the tasks GetAllTasks returns; until
            // then the method returns and runs again next frame.
            var queue = _internalQueue.GetAllTasks();
            foreach (var task in queue)
            {
                if (task is SendInitTask)
                {
                    isInitTaskAlreadyExecuted = true;
                    break;
                }
            }

            if (!isInitTaskAlreadyExecuted)
                return;
            
            UpdateProvider.Instance.UnSubscribeUpdate(WaitForInitTask);
            Tracer.Log("BatchDuringInitTest.WaitForInitTask completed", LoggerTags.Cheats);
            SendBatch();
        }

        private void SendBatch()
        {
            Tracer.Log("BatchDuringInitTest.SendBatch", LoggerTags.Cheats);
            var sendBatchTask = _processingQueue.SendBatch(true);
            
            // The handlers are hooked after SendBatch returns the task, so they only see outcomes
            // raised after this point.
            sendBatchTask.Complete += OnBatchTaskCompleted;
            sendBatchTask.Error += OnBatchTaskError;
        }

        private void OnBatchTaskCompleted(IProcessingTask sendBatchTask)
        {
            Tracer.Log("BatchDuringInitTest.OnBatchTaskCompleted", LoggerTags.Cheats);
            sendBatchTask.Complete -= OnBatchTaskCompleted;
            sendBatchTask.Error -= OnBatchTaskError;
            
            // Both task handlers are removed before Dispose, which ends the test whether the batch
            // succeeded or failed.
            Dispose();
        }
        
        private void OnBatchTaskError(IProcessingTask sendBatchTask)
        {
            Tracer.Log("BatchDuringInitTest.Error", LoggerTags.Cheats);
            sendBatchTask.Complete -= OnBatchTaskCompleted;
            sendBatchTask.Error -= OnBatchTaskError;
            
            Dispose();
        }
    }
}
