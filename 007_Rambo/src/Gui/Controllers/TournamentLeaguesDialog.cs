/*
 * A dialog that lists all tournament leagues with the user's league highlighted, and raises Closed
 * when it closes. The rating panel uses Closed to close all dialogs.
 */
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.TopDialogElements;
using System;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/Tops/TournamentLeaguesDialog")]
	public class TournamentLeaguesDialog : GuiController
	{
		[SerializeField]
		private GameObject _leaguesPrefab;

		[SerializeField]
		private RectTransform _leaguesContainer;

		public event Action Closed;

		/// <summary>
		/// Creates the league list under the container and marks the league reported by the
		/// tournament service as current.
		/// </summary>
		public void Init()
		{
			var league = _leaguesPrefab.InstantiateInParent<TopDialogTournamentLeagues>(_leaguesContainer, false);
			league.SetCurrentLeague(_dataCenter.Tournament.League);
		}

		public void BackClick()
		{
			Close();
		}

		protected override void OnClose()
		{
			base.OnClose();

			// Closed is raised after the base close logic has run.
			if (Closed != null)
			{
				Closed();
			}
		}
	}
}
