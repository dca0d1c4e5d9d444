/*
 * Loading task that forces the shared logic to send its batch and forwards the resulting
 * processing task's Complete and Error events to this task's callbacks.
 */
using System;
using Rambo.SharedLogic;
using Elravan.Server;

namespace Rambo.Initialization.Tasks
{
	public class SendBatchLoadingTask : ILoadingTask
	{
		public SendBatchLoadingTask(ISharedLogic logic)
		{
			_logic = logic;
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		public int Weight { get { return 10; } }
		public float Progress { get { return -1; } }
		public string LoadingText { get { return null; } }
		public bool SendLoadingEvent { get; private set; }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "SBLT"; } }

		public void Start()
		{
			_task = _logic.SendBatchForce();
			_task.Complete += _ =>
			{
				if (Complete != null)
				{
					Complete(this);
				}
			};
			_task.Error += _ =>
			{
				if (Error != null)
				{
					Error(this);
				}
			};
		}

		public void Stop()
		{
			// Stop relies on Start having run, since _task is assigned only there.
			_task.Stop();
		}

		private ISharedLogic _logic;
		private IProcessingTask _task;
	}
}
