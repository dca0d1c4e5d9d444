/*
 * Canvas that stores itself as the static Instance on Awake. It exposes its scaler's reference
 * resolution and that resolution's ratio to the screen size. On Start it fits its rect to the
 * device safe area.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Canvases
{
    public class StaticCanvas : CanvasBase
    {
        public static StaticCanvas Instance;

        protected override void Awake()
        {
            base.Awake();
            
            Instance = this;
        }

        public Vector2 ReferenceResolution
        {
            get
            {
                // Fetched on demand when the inherited field is still null.
                if (_canvasScaler == null)
                {
                    _canvasScaler = GetComponent<CanvasScaler>();
                }

                return _canvasScaler.referenceResolution;
            }
        }

        /// <summary>
        /// The reference resolution over the screen size on each axis: how many canvas units one
        /// screen pixel takes.
        /// </summary>
        public Vector2 ScaleReference
        {
            // A 1920x1080 reference on a 960x540 screen gives (2, 2).
            get { return new Vector2(ReferenceResolution.x / Screen.width, ReferenceResolution.y / Screen.height); }
        }

        protected override void Start()
        {
            base.Start();
            DeviceSafeAreaProvider.ResizeRectBySafeArea(GetComponent<RectTransform>(), true);
        }
    }
}
