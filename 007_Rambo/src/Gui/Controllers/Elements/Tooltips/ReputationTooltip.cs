/*
 * Shows a localized upper-case title, the value through Formatter.SplitNumber and a localized
 * description.
 */
using Rambo.Utils;
using UnityEngine.UI;
using UnityEngine;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
    public class ReputationTooltip : HelpTooltipContentBase
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _value;
        [SerializeField] private Text _description;


        public void Init(string title, int value, string description)
        {
            _title.text = title.Localize().ToUpper();
            _value.text = Formatter.SplitNumber(value);
            _description.text = description.Localize();
        }
    }
}
