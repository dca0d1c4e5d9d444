/*
 * Fills a price button with a description, a price, an optional discount badge and an optional old
 * price. InitSale runs Init first, which hides the old price, and then shows it with the given
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PriceButton : MonoBehaviour
{
    [SerializeField] private Text _descText;
    [SerializeField] private Text _priceText;
    [SerializeField] private Text _oldPriceText;

    [SerializeField] private GameObject _discountObject;


    public void Init(string descText, string priceText, int discountPct = 0)
    {
        if (_oldPriceText != null)
            _oldPriceText.gameObject.SetActive(false);

        _descText.text = descText;
        _priceText.text = priceText;

        if (_discountObject != null)
        {
            // A zero discount hides the badge. Any other value, including a negative one, shows
            // it, e.g. "15%", in the first Text found under the badge, inactive ones included.
            if (discountPct == 0)
            {
                _discountObject.SetActive(false);
            }
            else
            {
                _discountObject.SetActive(true);
                var discountText = _discountObject.GetComponentInChildren<Text>(true);
                discountText.text = $"{discountPct}%";
            }
        }
    }

    public void InitSale(string descText, string priceText, string oldPrice, int discountPct = 0)
    {
        Init(descText, priceText, discountPct);

        if (_oldPriceText == null) return;
        _oldPriceText.gameObject.SetActive(true);
        _oldPriceText.text = oldPrice;
    }
}
