/*
 * Shows a league badge from one integer that packs three divisions per league: league 7 picks
 * _leagueIcons[2] and _divisionIcons[1], then resizes the division image to its sprite.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class TournamentLeagueElement : MonoBehaviour
    {
        [SerializeField] private Image _leagueIcon;
        [SerializeField] private Image _divisionIcon;
        [SerializeField] private Sprite[] _leagueIcons;
        [SerializeField] private Sprite[] _divisionIcons;

        public void Init(int league)
        {
            _leagueIcon.sprite = _leagueIcons[league / 3];
            _divisionIcon.sprite = _divisionIcons[league % 3];
            _divisionIcon.SetNativeSize();
        }

    }
}
