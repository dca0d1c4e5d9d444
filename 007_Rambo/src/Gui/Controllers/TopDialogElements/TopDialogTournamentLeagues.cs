/*
 * Highlights the user's league among grouped league elements, where each element covers three
 * consecutive league indices.
 */
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Gui.Controllers.TopDialogElements
{
	public class TopDialogTournamentLeagues : MonoBehaviour
	{
		[SerializeField]
		private TopDialogTournamentLeagueElement[] _leagueElements;

		public void SetCurrentLeague(int leagueIdx)
		{
			// The group is the index divided by three and the sub-level is the remainder, so
			// league 7 maps to element 2, sub-level 1. A league index of -1 highlights no element.
			var nLegue = leagueIdx / 3;
			var sLegue = leagueIdx % 3;

			for (int i = 0; i < _leagueElements.Length; i++)
			{
				_leagueElements[i].SetCurrent(leagueIdx != -1 && i == nLegue, sLegue);
			}
		}
	}
}
