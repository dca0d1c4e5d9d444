/*
 * Waits until the data center's location view has loaded its level. It completes at once if the
 * view is already loaded; otherwise it completes on the first LevelLoadDone event and detaches its
 * handler. Stop also detaches it.
 */
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;

namespace Rambo.Initialization.Tasks
{
	public class LoadLocationViewTaskAsync : LoadingNodeAsync
	{
		public LoadLocationViewTaskAsync(InitDataCenterTask dataCenterTask)
		{
			_dataCenterTask = dataCenterTask;
		}

		protected override void OnExecute()
		{
			if (_dataCenterTask.DataCenter.LocationView.Loaded)
			{
				OnComplete();
				return;
			}

			_dataCenterTask.DataCenter.LocationView.LevelLoadDone += OnLocationViewLoadDone;
		}

		private void OnLocationViewLoadDone()
		{
			_dataCenterTask.DataCenter.LocationView.LevelLoadDone -= OnLocationViewLoadDone;

			OnComplete();
		}

		public void Stop()
		{
			_dataCenterTask.DataCenter.LocationView.LevelLoadDone -= OnLocationViewLoadDone;
		}

		private readonly InitDataCenterTask _dataCenterTask;
	}
}
