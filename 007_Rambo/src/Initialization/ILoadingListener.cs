/*
 * Receives float loading progress and a completion call.
 */
namespace Rambo.Initialization {
	public interface ILoadingListener {
		void ProgressChanged(float progress);
		void Completed();
	}
}
