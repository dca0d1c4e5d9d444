/*
 * Starts the server offer update for the current platform and completes the loading step at once,
 * without waiting for the update. While the update runs, the task listens to the shared logic's
 * ProcessingQueueError. FinishTask is the update's callback and also runs after an error; it
 * clears the task and detaches that handler.
 */
using System;
using Rambo.Initialization.Abstract;
using Elravan.Log;
using Elravan.Server;

namespace Rambo.Initialization.Tasks
{
	class SetupOffersTaskAsync : LoadingNodeAsync
	{
		protected override float GetTotalVolume()
		{
			return 250;
		}

		public SetupOffersTaskAsync(InitSharedLogicTask logicTask)
		{
            _logicTask = logicTask;
		}

		protected override void OnExecute()
		{
			_task = _logicTask.Logic.ServerCommands.UpdateOffers(Configuration.Config.Instance.Platform, FinishTask);
			_logicTask.Logic.ProcessingQueueError += OnError;

            OnComplete();
		}

		/// <summary>
		/// Runs for any processing queue error while subscribed, not only for the offer update's
		/// own.
		/// </summary>
		private void OnError(IProcessingTask errorTask)
		{
			Tracer.LogError("Processing error during offers update! Now offers are doomed to stay in expired state for all this session...." + Environment.NewLine + errorTask.Error, TagType.LOADER);

			// нужно, чтобы ошибку отдавал сам UpdateOffers задачей, если ошибку отдала задача-оболочка 
			// (которая нужна для сборки дефайнов и/или реконнекта)
			if (errorTask == _task)
			{
				Tracer.LogError("UpdateOffers finished with error!", TagType.LOADER);
			}
			else
			{
				// если ошибку выдала оболочка, стопаем внутреннюю задачу
				_task.Stop();
			}

			FinishTask();
		}

		private void FinishTask()
		{
			_task = null;
			_logicTask.Logic.ProcessingQueueError -= OnError;
		}

		private InitSharedLogicTask _logicTask;
		private ServerCommandTask _task;
	}
}
