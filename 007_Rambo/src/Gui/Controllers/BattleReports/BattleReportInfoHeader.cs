/*
 * Displays the aggressor's level, name and formatted rating at the top of a report panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.BattleReports
{
    internal class BattleReportInfoHeader : MonoBehaviour
    {
        [SerializeField] private Text _level;
        [SerializeField] private Text _name;
        [SerializeField] private Text _rating;

        public void Init(string name, int level, int rating)
        {
            // The stored level is shown plus one, so a level of 0 reads as 1.
            _level.text = (level + 1).ToString();
            _name.text = name;
            _rating.text = Formatter.SplitNumber(rating);
        }
    }
}
