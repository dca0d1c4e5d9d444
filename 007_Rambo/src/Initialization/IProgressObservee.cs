/*
 * Lets an observer subscribe to progress updates.
 */
namespace Rambo.Initialization {
    internal interface IProgressObservee {
        void SubscribeProgressUpdate(IProgressObserver observer);
    }
}
