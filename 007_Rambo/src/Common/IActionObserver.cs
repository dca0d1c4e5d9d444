/*
 * Receives notice when observers appear and when they disappear.
 */
namespace Rambo.Common
{
    public interface IActionObserver
    {
        void OnObserversAppeared();
        void OnObserversDisappeared(); 
    }
}
