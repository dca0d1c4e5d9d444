/*
 * Adapts a promise-based LoadingNode to the callback-style ILoadingTask. Start runs the node and
 * raises Complete on resolution, or logs the exception, keeps its message in ErrorMsg and raises
 * Error on rejection. Weight, ErrorCode, LoadingText and SendLoadingEvent read through to the
 * node.
 */
using System;
using Elravan.Log;
using Rambo.Initialization.Abstract;
using RSG;

namespace Rambo.Initialization
{
	class NodeToTaskAdapter : ILoadingTask
	{
		public NodeToTaskAdapter(LoadingNode node)
		{
			_node = node;
		}

		public System.Action<ILoadingTask> Complete { get; set; }

		public System.Action<ILoadingTask> Error { get; set; }

		public void Start()
		{
			_node.Execute().Then(() =>
			{
				if (Complete != null)
				{
					Complete(this);
				}
			}).Catch(e =>
			{
				// Logs "unknown" for a null exception, and ErrorMsg is left unchanged in that
				// case.
				LogNodeException(e);
				if (e != null)
				{
					ErrorMsg = e.Message;
				}
				if (Error != null)
				{
					Error(this);
				}
			});
		}

		static private void LogNodeException(Exception e)
		{
			var err = (e != null) ? e.ToString() : "unknown";
			err = string.Format("{0} error: {1}", typeof(NodeToTaskAdapter).Name, err);

			Tracer.LogError(err);
		}

		public void Stop()
		{
		}

		/// <summary>
		/// Truncates the node's float volume: a volume of 50.7 gives a weight of 50.
		/// </summary>
		public int Weight { get { return (int)_node.TotalVolume; } }

		public string ErrorMsg { get; private set; }

		public string ErrorCode { get { return _node.ErrorCode; } }

		public float Progress { get; private set; }

		public string LoadingText { get { return _node.LoadingText; } }

		public bool SendLoadingEvent { get { return _node.SendLoadingEvent; } }

		readonly LoadingNode _node;
	}
}
