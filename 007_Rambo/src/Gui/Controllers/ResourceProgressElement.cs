using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Element with bar and values for one resourc
    /// </summary>
    /// <seealso cref="UnityEngine.MonoBehaviour" />
    public class ResourceProgressElement : MonoBehaviour
    {
        // ResourceSprite component
        [SerializeField]
        Image _image;
        // Value text
        [SerializeField]
        Text _value;
        // Resource progress bar
        [SerializeField]
        ResourceProgresBar _progress;

        /// <summary>
        /// Inits the specified sprite.
        /// </summary>
        /// <param name="sprite">The sprite.</param>
        public void Init(Sprite sprite)
        {
            _image.sprite = sprite;
        }

        /// <summary>
        /// Sets the capacity.
        /// </summary>
        /// <param name="maxValue">The maximum value.</param>
        public void SetCapacity(long maxValue)
        {
            // Если нет проверки возникают ошибки при входе в клан - т.к. вначале обнновляется http информация
            if(maxValue <= 0)
            {
                // Zero or negative capacity is ignored, so the bar keeps its previous capacity.
                return;
            }
            _progress.SetCapacity(maxValue);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="animated">if set to <c>true</c> [animated].</param>
        public void SetValue(int value, bool animated)
        {
            // The bar takes the opposite flag: animated true passes false.
            _progress.SetValue(value, !animated);
        }
    }
}
