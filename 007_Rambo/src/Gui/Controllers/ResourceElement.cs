using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// A resource icon with its text.
    /// </summary>
    public class ResourceElement : MonoBehaviour
    {
        // ResourceSprite component
        [SerializeField]
        Image _image;
        // Text component
        [SerializeField]
        Text _text;

        /// <summary>
        /// inits the specified sprite.
        /// </summary>
        /// <param name="sprite">The sprite.</param>
        public void Init(Sprite sprite, string text)
        {
            _image.sprite = sprite;
            _text.text = text;
        }
    }
}
