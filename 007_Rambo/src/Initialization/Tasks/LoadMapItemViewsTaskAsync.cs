/*
 * Waits for each obstacle view on the map that is not yet loaded to report MapObjectInited,
 * advancing progress by an equal share per view. It then optionally unloads unused resources and
 * statically batches the obstacles before completing. The data center is given directly or taken
 * from an InitDataCenterTask when the task executes. With no pending views it goes straight to the
 * finishing step.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using Rambo.Services.ModelServices;
using Rambo.Views;
using Rambo.Views.Common;
using Elravan.Resources;

namespace Rambo.Initialization.Tasks
{
	public class LoadMapItemViewsTaskAsync : LoadingNodeAsync
	{
		/// <summary>
		/// The task form is resolved in OnExecute, so the data center only has to exist by then.
		/// </summary>
		public LoadMapItemViewsTaskAsync(InitDataCenterTask dataCenterTask, bool batchObstacles = true) : this(batchObstacles)
		{
			_dataCenterTask = dataCenterTask;
		}

		public LoadMapItemViewsTaskAsync(IDataCenter dataCenter, bool batchObstacles = true) : this(batchObstacles)
		{
			_dataCenter = dataCenter;
		}

		private LoadMapItemViewsTaskAsync(bool batchObstacles)
		{
			_batchObstacles = batchObstacles;
		}

		private readonly InitDataCenterTask _dataCenterTask;
		private readonly List<IMapItemView> _viewsToInit = new List<IMapItemView>();
		private readonly bool _batchObstacles;
		private IDataCenter _dataCenter;
		private int _viewCount;

		/// <summary>
		/// Прогресс от 0 до 1
		/// </summary>
		public float Progress
		{
			get
			{
				if (_viewsToInit == null || _viewCount == 0) return -1;
				// Fraction of views already inited, e.g. 4 views with 1 pending gives (4 - 1) / 4
				// = 0.75; it is -1 while no views are counted.
				return (float)(_viewCount - _viewsToInit.Count) / _viewCount;
			}
		}

		public override string ErrorCode { get { return "LMIV"; } }

		protected override void OnExecute()
		{
			if (_dataCenterTask != null)
			{
				_dataCenter = _dataCenterTask.DataCenter;
			}

			var views = _dataCenter.MapView.GetMapItemViews().Where(x => x is ObstacleView);
			_viewsToInit.Clear();
			foreach (var view in views)
			{
				if (view == null || view.Loaded)
				{
					continue;
				}

				view.MapObjectInited += OnMapItemViewInited;
				_viewsToInit.Add(view);
			}

			_viewCount = _viewsToInit.Count;
			if (_viewCount > 0) return;

			OnViewsLoaded();
		}

		public void Stop()
		{
			foreach (var view in _viewsToInit)
			{
				view.MapObjectInited -= OnMapItemViewInited;
			}
			_viewsToInit.Clear();
		}

		protected override float GetTotalVolume()
		{
			return 2000;
		}

		private void OnMapItemViewInited(IMapItemView view)
		{
			view.MapObjectInited -= OnMapItemViewInited;
			_viewsToInit.Remove(view);

			// Each view adds TotalVolume / _viewCount, so the shares sum to TotalVolume after the
			// last one. _viewCount is above zero here because handlers are attached only to
			// counted views.
			AddProgress(TotalVolume / _viewCount);

			if (_viewsToInit.Count != 0)
			{
				return;
			}

			OnViewsLoaded();
		}

		private void OnViewsLoaded()
		{
			if (_batchObstacles)
			{
				ResourceStorage.Instance.UnloadUnused();
				// OnComplete is the batcher's callback, so completion waits until the obstacle
				// parent has been batched.
				StaticBatcher.Batch(GameObjectManager.Instance.GetParent(GoType.Obstacles), OnComplete);
			}
			else
			{
				OnComplete();
			}
		}
	}
}
