using UnityEngine;

namespace Elravan.Resources
{
    /// <summary>
    /// The building grid over the home base: shown while buildings are placed, over the build
    /// area's bounds, centred on the building being placed; the bitmap marks the taken cells.
    /// </summary>
    public class Grid : MonoBehaviour
    {
        public Bounds Bounds { get; private set; }

        public Vector3 CenterPoint { get; private set; }

        public Texture Bitmap { get; private set; }

        public void Show(bool show)
        {
            gameObject.SetActive(show);
        }

        public void SetBounds(Bounds bounds)
        {
            Bounds = bounds;
        }

        public void SetCenterPoint(Vector3 centerPoint, Texture bitmap)
        {
            CenterPoint = centerPoint;
            Bitmap = bitmap;
        }
    }
}
