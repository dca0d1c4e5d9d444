/*
 * Shows the level in the localized format string, then the current exp and "/ " plus the
 * next-level exp, both with Formatter.SplitNumber, and then shows the tooltip.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Scenarios;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
    public class LevelTooltip : Tooltip
    {

        [SerializeField] private Text _title;
        [SerializeField] private Text _label;

        [SerializeField] private Text _currentExp;
        [SerializeField] private Text _nextLevelExp;
        [SerializeField] private Text _description;


        public void Init(int level, int exp, int nextLevelExp)
        {
            _title.text = string.Format("formated_level".Localize(), level);

            _currentExp.text = Formatter.SplitNumber(exp);      
            _nextLevelExp.text = "/ " + Formatter.SplitNumber(nextLevelExp);

            Show();
        }
    }
}
