/*
 * Shows a place icon on the attached Image, picking the sprite by place index and resizing the
 * Image to the sprite's native size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
    [RequireComponent(typeof (Image))]
    public class PlaceImage : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] _placeIcons;

        private Image _image;

        /// <summary>
        /// Fetched lazily so that Init works even when it runs before any other access.
        /// </summary>
        private Image Image
        {
            get
            {
                if (_image == null)
                {
                    _image = GetComponent<Image>();
                }
                return _image;
            }
        }

        public void Init(int place)
        {
            // Out-of-range places are clamped: with three icons, place 5 uses index 2 and place -1
            // uses index 0.
            Image.sprite = _placeIcons[Mathf.Clamp(place, 0, _placeIcons.Length - 1)];
            Image.SetNativeSize();
        }
    }
}
