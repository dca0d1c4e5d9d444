/*
 * Shows a localized, upper-cased title and the label as given, without localizing it.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
    public class BlackMarketItemTooltip : HelpTooltipContentBase
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _label;


        public void Init(string title, string label)
        {
            _title.text = title.Localize().ToUpper();
            _label.text = label;
        }

    }
}
