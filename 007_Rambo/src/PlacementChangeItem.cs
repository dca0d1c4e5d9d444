/*
 * Shows how a ranking position changed: a coloured arrow with a number for a move, a no-change
 * icon for zero, or a new-entry marker. A new entry takes priority over any change value, and Hide
 * switches every part off.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlacementChangeItem : MonoBehaviour
{
    [SerializeField] private Image _arrow;
    [SerializeField] private Image _noChange;
    [SerializeField] private Text _text;
    [SerializeField] private Sprite _positiveSprite;
    [SerializeField] private Sprite _negativeSprite;
    [SerializeField] private Color _positiveColor;
    [SerializeField] private Color _negativeColor;
    [SerializeField] private GameObject _newInTopMarker;

    public void Init(int placementChange, bool showSign = false, bool isNew = false)
    {
        _newInTopMarker.SetActive(isNew);

        if (isNew)
        {
            _arrow.gameObject.SetActive(false);
            _text.gameObject.SetActive(false);
            _noChange.gameObject.SetActive(false);
        }
        else if (placementChange == 0)
        {
            _arrow.gameObject.SetActive(false);
            _text.gameObject.SetActive(false);
            _noChange.gameObject.SetActive(true);
        }
        else
        {
            _arrow.gameObject.SetActive(true);
            _text.gameObject.SetActive(true);
            _noChange.gameObject.SetActive(false);
            // Positive values use the positive sprite and colour; negative values use the negative
            // ones.
            _arrow.sprite = placementChange > 0 ? _positiveSprite : _negativeSprite;
            _text.color = placementChange > 0 ? _positiveColor : _negativeColor;

            // showSign keeps the minus for drops but adds no plus: with it, -3 shows -3 and 3
            // shows 3; without it, both show 3.
            _text.text = showSign ? placementChange.ToString() : Mathf.Abs(placementChange).ToString();
        }
    }

    public void Hide()
    {
        _newInTopMarker.SetActive(false);
        _arrow.gameObject.SetActive(false);
        _text.gameObject.SetActive(false);
        _noChange.gameObject.SetActive(false);
    }
}
