/*
 * Tracks running loading tasks against a fixed total volume. SetTask subscribes the same handler
 * to both Complete and Error, so a failed task counts toward progress just like a finished one.
 * The handler adds the task's Weight, removes the task and unsubscribes. LoadingText joins the
 * texts of the tasks still running.
 */
using System.Collections.Generic;
using System.Linq;

namespace Rambo.Initialization
{
	public class TaskProgressProvider : IProgressProvider
	{
		private const string SEPARATOR = " / ";

		private readonly List<ILoadingTask> _runningTasks = new List<ILoadingTask>();

		public TaskProgressProvider(int volume)
		{
			TotalVolume = volume;
		}

		#region IProgressProvider implementation

		public float TotalVolume { get; private set; }

		public float CurrentProgress { get; private set; }


		public string LoadingText
		{
			get
			{
				// Only tasks that have not yet finished appear here.
				return string.Join(SEPARATOR, _runningTasks.Select(t => t.LoadingText).ToArray());
			}
		}

		public void SetTask(ILoadingTask task)
		{
			_runningTasks.Add(task);

			task.Complete += OnTaskCompelete;
			task.Error += OnTaskCompelete;
		}

		private void OnTaskCompelete(ILoadingTask task)
		{
			task.Complete -= OnTaskCompelete;
			task.Error -= OnTaskCompelete;


			// Absolute, not a fraction: with volume 100, tasks of weight 30 and 20 bring it to 50
			// once both end.
			CurrentProgress += task.Weight;
			_runningTasks.Remove(task);
		}

		/// <summary>
		/// Unsubscribes and forgets running tasks but leaves CurrentProgress as it was.
		/// </summary>
		public void Clear()
		{
			for (int i = 0; i < _runningTasks.Count; i++)
			{
				_runningTasks[i].Complete -= OnTaskCompelete;
				_runningTasks[i].Error -= OnTaskCompelete;
			}

			_runningTasks.Clear();
		}

		#endregion

		#region IDisposable implementation

		public void Dispose()
		{
			Clear();
		}

		#endregion
	}
}
