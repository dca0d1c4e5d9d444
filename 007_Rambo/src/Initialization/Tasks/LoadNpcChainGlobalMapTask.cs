/*
 * Loading task that builds the global map view for one NPC chain, passing the stored chain id to
 * CreateView and raising Complete from its callback; Stop does nothing.
 */
using System;
using Rambo.NpcChain;

namespace Rambo.Initialization.Tasks
{
	public class LoadNpcChainGlobalMapTask : ILoadingTask
	{
		public LoadNpcChainGlobalMapTask(string chainId, NpcChainGlobalMapView view)
		{
			_view = view;
			_chainId = chainId;
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		public int Weight { get { return 10; } }
		public float Progress { get { return -1; } }
		public string LoadingText { get { return null; } }
		public bool SendLoadingEvent { get; private set; }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "LCGMT"; } }

		public void Start()
		{
			_view.CreateView(_chainId,() =>
			{
				if (Complete != null)
				{
					Complete(this);
				}
			});
		}

		public void Stop()
		{
		}

		private NpcChainGlobalMapView _view;
		private string _chainId;
	}
}
