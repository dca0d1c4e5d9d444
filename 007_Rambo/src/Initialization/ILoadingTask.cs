/*
 * A loading task with a weight, a progress value, loading text, an error message and code, and a
 * send-loading-event flag.
 */
using Elravan.Common;

namespace Rambo.Initialization {
	public interface ILoadingTask : ITask<ILoadingTask> {
	    int Weight { get; }
	    string ErrorMsg { get; }
	    string ErrorCode { get; }
	    float Progress { get; }
	    string LoadingText { get; }
	    bool SendLoadingEvent { get; }
	}
}
