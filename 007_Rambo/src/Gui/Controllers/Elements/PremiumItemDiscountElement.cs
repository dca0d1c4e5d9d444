/*
 * Shows a discount badge either as an icon with a countdown timer or as a plain text label.
 * InitTimer picks the exclamation or percent sprite and starts the timer. InitText hides both the
 * icon and the timer and shows the text instead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PremiumItemDiscountElement : MonoBehaviour
    {
        [SerializeField] private Image _discountImage;
        [SerializeField] private TimeProgressBar _discountEndTimer;
        [SerializeField] private SpritesMap _discountSprites;
        [SerializeField] private Image _additionalImage;
        [SerializeField] private Text _additionalText;

        public void InitTimer(double duration, double elapsed, bool showExclamationIcon)
        {
            _discountImage.sprite = _discountSprites.GetSprite(showExclamationIcon ? "exclamation" : "percent");
            // Both durations are truncated to whole numbers by the cast to long.
            _discountEndTimer.StartTick((long)duration, (long)elapsed);
        }

        public void InitText(string text, bool showAdditionalImage)
        {
            _discountImage.gameObject.SetActive(false);
            _discountEndTimer.gameObject.SetActive(false);
            _additionalText.gameObject.SetActive(true);
            _additionalText.text = text;
            // The extra image is only switched on here; this class never switches it off.
            if (showAdditionalImage)
            {
                _additionalImage.gameObject.SetActive(true);
            }
        }
    }
}
