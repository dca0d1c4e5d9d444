using UnityEngine.EventSystems;

namespace Rambo.Input
{
    /// <summary>
    /// The event trigger of the GUI's tappable objects; disabling the component stops its
    /// callbacks.
    /// </summary>
    public class ExtendedEventTrigger : EventTrigger
    {
    }
}
