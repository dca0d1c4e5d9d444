/*
 * Text help tooltip. Init sets the alignment and the localized text. It then fixes the tooltip
 * container's width to textWidth by setting its sizeDelta to (textWidth, 0).
 */
using Elravan.Locale;
using Rambo.Locales;
using UnityEngine;

[RequireComponent(typeof(BidirectionalText))]
[Rambo.Resource("Gui/Tooltips/TextTooltip")]
public class TextTooltipContent : HelpTooltipContentBase
{
  [SerializeField]
  private BidirectionalText _text;

  public void Init(LocalizedString text, float textWidth, TextAnchor textAnchor)
  {
    _text.alignment = textAnchor;
    _text.text = text;

    // _contanerTooltip comes from the base class, and its transform must be a RectTransform or the
    // cast throws.
    RectTransform tooltipRect = (RectTransform)_contanerTooltip.transform;
    tooltipRect.sizeDelta = new Vector2(textWidth, 0f);
  }
}
