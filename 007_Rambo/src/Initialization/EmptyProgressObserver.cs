/*
 * Provides a do-nothing IProgressObserver: all four progress callbacks are empty, and Instance
 * lazily creates one shared object on first access and returns it afterwards.
 */
namespace Rambo.Initialization
{
    public class EmptyProgressObserver : IProgressObserver
    {
        private static EmptyProgressObserver _instance;
        public static EmptyProgressObserver Instance => _instance ?? (_instance = new EmptyProgressObserver());
        public void Add(IProgressProvider progress)
        {
        }

        public void UpdateStarted(IProgressProvider progress)
        {
        }

        public void UpdateFinished(IProgressProvider progress)
        {
        }

        public void Update(IProgressProvider progress)
        {
        }

    }
}
