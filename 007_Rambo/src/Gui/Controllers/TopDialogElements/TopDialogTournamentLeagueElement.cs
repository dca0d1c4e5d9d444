/*
 * Marks one entry in the tournament league list: the league marker follows current, and of the
 * division markers only the one at index division is shown, and only for the current league.
 */
using Rambo.Gui;
using Rambo.Models;
using Rambo.Services;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using System.Xml.Serialization;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Social;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.TopDialogElements
{
    public class TopDialogTournamentLeagueElement: MonoBehaviour
    {
        [SerializeField]
        GameObject              _currentLeagueMarker;
        [SerializeField]
        GameObject[]            _currentDivisionMarkers;

        public void SetCurrent(bool current, int division)
        {
            _currentLeagueMarker.SetActive(current);

            // For example, division 1 with three markers shows only the second marker. A division
            // outside the array, or current set to false, shows none.
            for (var i = 0; i < _currentDivisionMarkers.Length; i++)
            {
                _currentDivisionMarkers[i].SetActive(current && division == i);
             }
        }
    }
}
