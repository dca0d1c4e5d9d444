using UnityEngine;

namespace Elravan.EventSystems
{
    /// <summary>
    /// The scene's input module, which can let taps through to one object only (the tutorial
    /// points at it); null lets every object be tapped.
    /// </summary>
    public class ExtendedInputModule : MonoBehaviour
    {
        public GameObject ClickableObject { get; private set; }

        public void SetClickableObject(GameObject clickableObject)
        {
            ClickableObject = clickableObject;
        }
    }
}
