using Elravan.EventSystems;
using UnityEngine;

namespace Rambo.Input
{
    /// <summary>
    /// The scene's input module and the map object the player tapped last; map items set it when
    /// tapped and clear it when deselected.
    /// </summary>
    public static class EventSystemManager
    {
        private static ExtendedInputModule _extendedInputModule;

        public static GameObject ClickedObject { get; private set; }

        public static ExtendedInputModule ExtendedInputModule
        {
            get
            {
                if (_extendedInputModule == null)
                    _extendedInputModule = UnityEngine.Object.FindObjectOfType<ExtendedInputModule>();
                return _extendedInputModule;
            }
        }

        public static void SetClickedObject(GameObject clickedObject)
        {
            ClickedObject = clickedObject;
        }
    }
}
