using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Canvases
{
    /// <summary>
    /// A scene canvas of the GUI: holds its Canvas and scaler and gives the canvas rect in its own
    /// units.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class CanvasBase : MonoBehaviour
    {
        protected Canvas _canvas;
        protected CanvasScaler _canvasScaler;

        public Canvas CanvasObject
        {
            get { return _canvas != null ? _canvas : (_canvas = GetComponent<Canvas>()); }
        }

        public Rect CanvasRect
        {
            get { return ((RectTransform) transform).rect; }
        }

        protected virtual void Awake()
        {
            _canvas = GetComponent<Canvas>();
            _canvasScaler = GetComponent<CanvasScaler>();
        }

        protected virtual void Start()
        {
        }
    }
}
