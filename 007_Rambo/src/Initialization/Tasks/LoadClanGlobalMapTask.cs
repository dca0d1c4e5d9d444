/*
 * Loading task that builds the clan global map view and raises Complete from the view's CreateView
 * callback; Stop does nothing and Progress stays at -1.
 */
using System;
using Rambo.GlobalMap;

namespace Rambo.Initialization.Tasks
{
	public class LoadClanGlobalMapTask : ILoadingTask
	{
		public LoadClanGlobalMapTask(ClanGlobalMapView view)
		{
			_view = view;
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
			_view.CreateView(() =>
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

		private ClanGlobalMapView _view;
	}
}
