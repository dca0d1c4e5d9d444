using System;
using System.Collections.Generic;
using System.Linq;

namespace Elravan.Common
{
    /// <summary>
    /// Runs tasks in the order they were queued, at most maxThreads at a time. A failed task is
    /// reported through Error; the queue then goes on with the next one, or, in a stopping mode,
    /// stops. Complete fires, with the last finished task, once the queue has nothing left to run.
    /// </summary>
    public class TaskQueue<T> where T : class, ITask<T>
    {
        private readonly int _maxThreads;
        private readonly bool _startOnAdd;
        private readonly TaskQueueMode _mode;
        private readonly LinkedList<T> _pending = new LinkedList<T>();
        private readonly List<T> _running = new List<T>();
        private readonly List<int> _runningStartTimes = new List<int>();
        private bool _starting;
        private bool _startAgain;
        private T _lastTask;

        public Action<T> Complete { get; set; }

        public Action<T> Error { get; set; }

        public TaskQueue() : this(1)
        {
        }

        public TaskQueue(int maxThreads) : this(maxThreads, false, TaskQueueMode.ContinueOnError)
        {
        }

        public TaskQueue(int maxThreads, TaskQueueMode mode) : this(maxThreads, false, mode)
        {
        }

        /// <summary>
        /// With startOnAdd each Add starts the queue; otherwise it waits for Start.
        /// </summary>
        public TaskQueue(int maxThreads, bool startOnAdd, TaskQueueMode mode)
        {
            _maxThreads = maxThreads;
            _startOnAdd = startOnAdd;
            _mode = mode;
        }

        public bool IsRunning { get; private set; }

        /// <summary>
        /// Tasks waiting plus tasks running.
        /// </summary>
        public int TaskCount
        {
            get { return _pending.Count + _running.Count; }
        }

        public void Add(T task)
        {
            _pending.AddLast(task);
            if (_startOnAdd)
                Start();
        }

        /// <summary>
        /// Puts the task before every waiting one; running tasks are not affected.
        /// </summary>
        public void AddFront(T task)
        {
            _pending.AddFirst(task);
        }

        /// <summary>
        /// Takes the task out of the queue without stopping it. A running task frees its slot for
        /// the next one.
        /// </summary>
        public void Remove(T task)
        {
            if (_pending.Remove(task))
                return;

            if (!RemoveRunning(task))
                return;

            StartNext();
        }

        /// <summary>
        /// Can be called at any time; a running queue only fills free slots.
        /// </summary>
        public void Start()
        {
            IsRunning = true;
            StartNext();
        }

        /// <summary>
        /// Stops the running tasks and the queue. Waiting tasks stay queued for a later Start.
        /// </summary>
        public void StopImmediately()
        {
            IsRunning = false;

            var running = _running.ToArray();
            _running.Clear();
            _runningStartTimes.Clear();

            foreach (var task in running)
            {
                Unsubscribe(task);
                task.Stop();
            }
        }

        /// <summary>
        /// Drops the waiting tasks.
        /// </summary>
        public void Clear()
        {
            _pending.Clear();
        }

        /// <summary>
        /// Running tasks first, then the waiting ones in queue order; a copy.
        /// </summary>
        public ICollection<T> GetAllTasks()
        {
            return _running.Concat(_pending).ToList();
        }

        public ICollection<T> GetRunningTasks()
        {
            return _running.ToList();
        }

        /// <summary>
        /// Environment.TickCount at the start of each running task, in the order of GetRunningTasks.
        /// </summary>
        public List<int> GetRunningTasksTimeStart()
        {
            return _runningStartTimes.ToList();
        }

        protected virtual void StartTask(T task)
        {
            task.Start();
        }

        protected virtual void OnTaskComplete(T task)
        {
            if (!RemoveRunning(task))
                return;

            _lastTask = task;
            StartNext();
        }

        private void OnTaskError(T task)
        {
            if (!RemoveRunning(task))
                return;

            _lastTask = task;
            if (Error != null)
                Error(task);

            if (_mode == TaskQueueMode.StopOnError)
            {
                StopImmediately();
                return;
            }

            StartNext();
        }

        /// <summary>
        /// A task that finishes inside its own Start comes back here; the outer call then picks up
        /// the next task, so a run of such tasks does not nest.
        /// </summary>
        private void StartNext()
        {
            if (_starting)
            {
                _startAgain = true;
                return;
            }

            _starting = true;
            try
            {
                do
                {
                    _startAgain = false;
                    while (IsRunning && _running.Count < _maxThreads && _pending.Count > 0)
                    {
                        var task = _pending.First.Value;
                        _pending.RemoveFirst();

                        _running.Add(task);
                        _runningStartTimes.Add(Environment.TickCount);
                        task.Complete += OnTaskComplete;
                        task.Error += OnTaskError;
                        StartTask(task);
                    }
                }
                while (_startAgain);
            }
            finally
            {
                _starting = false;
            }

            if (IsRunning && _running.Count == 0 && _pending.Count == 0)
            {
                IsRunning = false;
                if (Complete != null)
                    Complete(_lastTask);
            }
        }

        private bool RemoveRunning(T task)
        {
            var index = _running.IndexOf(task);
            if (index < 0)
                return false;

            _running.RemoveAt(index);
            _runningStartTimes.RemoveAt(index);
            Unsubscribe(task);
            return true;
        }

        private void Unsubscribe(T task)
        {
            task.Complete -= OnTaskComplete;
            task.Error -= OnTaskError;
        }
    }
}
