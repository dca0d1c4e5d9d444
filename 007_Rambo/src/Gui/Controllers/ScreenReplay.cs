/*
 * Drives the replay screen's overlay: a countdown of the replay's remaining time, a list of the
 * battle's squads, the aggressor's name, a speed-up control and a back button. Setup must run
 * first, because it stores the back button's caption and anchored position, which are later reused
 * when the end-of-replay dialog closes. Init then fills the squad list and hooks the speed-up
 * button to the battle's time manager. When the replay ends, ShowReplayFinishedMenu hides the
 * controls and opens a dialog whose two buttons route back into OnPlayAgainClicked and
 * OnBackButtonClicked. Those raise ReplayAgain or ExitReplay for the owner to handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Battle.Initialization;
using Rambo.Extension;
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils;
using evtedor.battle;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/Replay/ScreenReplay")]
	public class ScreenReplay : GuiController
	{
		[SerializeField] private SpeedupTimeButton _speedUpButton;
		[SerializeField] private RectTransform _backButton;
		[SerializeField] private Text _homeButtonLabel;
		[SerializeField] private GameObject _timerFrame;
		[SerializeField] private Text _timerLabel;
		[SerializeField] private Text _timerText;
		[SerializeField] private Text _agressorName;
		[SerializeField] private RectTransform _squadsContainer;
		[SerializeField] private GameObject _squadItemPrefab;

		private Vector3 _backButtonInitPosition;
		private int _battleDuration;
		private string _backButtonCaption;

		public event Action ReplayAgain;
		public event Action ExitReplay;

		public void Setup(string backButtonCaption)
		{
			IsModal = true;
			_timerLabel.text = "replay_end_text".Localize();
			_homeButtonLabel.text = backButtonCaption;

			// The saved position is what HideReplayFinishedMenu restores after the end dialog
			// closes.
			_backButtonInitPosition = _backButton.anchoredPosition;
			_backButtonCaption = backButtonCaption;
			_backButton.gameObject.SetActive(true);
		}
		
		public void Init(int duration, string agressorName, IEnumerable<Squad> squads, BattleTimeManager timeManager)
		{
			// A duration of zero or below falls back to Defs.MAX_DURATION, so the countdown always
			// has a positive start.
			_battleDuration = duration > 0 ? duration : Defs.MAX_DURATION;
			InitSquads(squads);
			_agressorName.text = "agressor_name".Localize(agressorName);
			(_agressorName.transform as RectTransform).anchoredPosition = new Vector3(_agressorName.transform.localPosition.x, _squadsContainer.sizeDelta.y);
			_speedUpButton.Init(timeManager);
		}

		private void InitSquads(IEnumerable<Squad> squads)
		{
			// Children are removed from the last index down, so repeated Init calls never stack
			// old squad rows.
			for (var i = _squadsContainer.childCount - 1; i >= 0; i--)
			{
				var child = _squadsContainer.GetChild(i);

				if (child != null && child.gameObject != null)
				{
					Destroy(child.gameObject);
				}
			}
			
			var sortedSquads = new List<Squad>(squads);
			// Rows appear in ascending extId order, whatever order the caller passed the squads
			// in.
			sortedSquads.Sort((s1, s2) => s1.extId - s2.extId);
			foreach (var squad in sortedSquads)
			{
				var squadItem = _squadItemPrefab.InstantiateInParent<Rambo.Gui.Controllers.Elements.ReplaySquadElement>(_squadsContainer);
				squadItem.Init(_logic, squad);
			}
		}

		public void OnBackButtonClicked()
		{
			if (ExitReplay != null)
				ExitReplay();
		}

		public void OnPlayAgainClicked()
		{
			// The controls are restored before ReplayAgain fires, so handlers see the normal
			// replay layout.
			HideReplayFinishedMenu();
			if (ReplayAgain != null)
				ReplayAgain();
		}

		public void ShowReplayFinishedMenu()
		{
			ShowReplayControlsUI(false);
			var dialog = GuiManager.ShowDialog<ReplayEndDialog>();
			dialog.IsModal = true;
			// The dialog's buttons are wired to this screen's own handlers, so both routes raise
			// the same events as the on-screen controls.
			dialog.Init(OnPlayAgainClicked, OnBackButtonClicked, _backButtonCaption);
		}

		private void HideReplayFinishedMenu()
		{
			// Parents the back button under this screen's transform, then pins its anchors to the
			// top-right corner (Vector2.one) and puts back the position saved in Setup.
			_backButton.InitializeParent(transform);
			_backButton.anchorMin = _backButton.anchorMax = Vector2.one;
			_backButton.anchoredPosition = _backButtonInitPosition;
			ShowReplayControlsUI(true);
		}

		private void ShowReplayControlsUI(bool enable)
		{
			_backButton.gameObject.SetActive(enable);
			_squadsContainer.gameObject.SetActive(enable);
			_speedUpButton.gameObject.SetActive(enable);
			_timerFrame.SetActive(enable);
			_agressorName.gameObject.SetActive(enable);
		}

		public override bool OnAndroidBackButton()
		{
			// The hardware back key behaves like the back button, and the method always returns
			// true after raising ExitReplay.
			OnBackButtonClicked();
			return true;
		}

		private void Update()
		{
			if (State.instance != null)
			{
				// Recomputed every frame while a battle State exists: remaining time is the battle
				// duration minus State.instance.time, formatted by Converter.MsToFormatedString.
				_timerText.text = Converter.MsToFormatedString(_battleDuration - State.instance.time, true, false, false);
			}
		}
	}
}
