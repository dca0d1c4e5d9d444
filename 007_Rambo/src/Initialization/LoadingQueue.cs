using System.Collections.Generic;
using System.Linq;
using Elravan.Common;

namespace Rambo.Initialization
{
    /// <summary>
    /// A task queue of loading steps that also reports its progress to the loading screen: the
    /// total is the weight of every task added, and a task adds its weight when it ends, or the
    /// part of it that its own Progress tells while it runs.
    /// </summary>
    public class LoadingQueue : TaskQueue<ILoadingTask>, IProgressProvider
    {
        private readonly List<ILoadingTask> _running = new List<ILoadingTask>();
        private float _finishedVolume;

        public LoadingQueue(int maxThreads) : base(maxThreads)
        {
        }

        public LoadingQueue(int maxThreads, TaskQueueMode mode) : base(maxThreads, mode)
        {
        }

        public float TotalVolume { get; private set; }

        public float CurrentProgress
        {
            get
            {
                // A task with an unknown progress (below zero) counts only when it ends.
                return _finishedVolume + _running.Where(t => t.Progress > 0).Sum(t => t.Weight * System.Math.Min(t.Progress, 1f));
            }
        }

        /// <summary>
        /// The texts of the running tasks that have one.
        /// </summary>
        public string LoadingText
        {
            get
            {
                return string.Join(" / ", _running.Select(t => t.LoadingText).Where(t => !string.IsNullOrEmpty(t)).ToArray());
            }
        }

        public new void Add(ILoadingTask task)
        {
            TotalVolume += task.Weight;
            base.Add(task);
        }

        protected override void StartTask(ILoadingTask task)
        {
            _running.Add(task);
            task.Complete += OnTaskEnded;
            task.Error += OnTaskEnded;
            base.StartTask(task);
        }

        private void OnTaskEnded(ILoadingTask task)
        {
            task.Complete -= OnTaskEnded;
            task.Error -= OnTaskEnded;
            if (_running.Remove(task))
                _finishedVolume += task.Weight;
        }
    }
}
