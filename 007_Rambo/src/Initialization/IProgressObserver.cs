/*
 * Receives calls when a progress provider is added and when its update starts, progresses and
 * finishes.
 */
namespace Rambo.Initialization {
    public interface IProgressObserver {
        void Add(IProgressProvider progress);

        void UpdateStarted(IProgressProvider progress);

        void UpdateFinished(IProgressProvider progress);

        void Update(IProgressProvider progress);
    }
}
