using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Tutorial;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Assets.Scripts.Rambo.Gui
{
	/// <summary>
	/// Plays a mission dialog: its lines one after another, each npc speaking in its bubble until
	/// the player taps, then the choice when the dialog has one. The first option is the "force"
	/// branch and the second "loyality", as TutorialDialog.ShowChoice ties them; the chosen one
	/// is reported by ReputationChosen. A dialog without a mission state (an end dialog) has no
	/// choice to make, so its choice lines are skipped.
	/// </summary>
	public class QuestNpcDialogQueue
	{
		private static readonly string[] ReputationTypes = { "force", "loyality" };

		private const string AnimName = "talk01";
		private const float AnimDuration = 2f;
		private const float AnimCrossFade = 0.2f;

		public event Action<string> ReputationChosen;

		private readonly MissionDialogDef _dialog;
		private readonly MissionState _missionState;
		private readonly NpcDialogManager _dialogManager;
		private int _index = -1;
		private bool _waitingTap;

		public QuestNpcDialogQueue(DefData defs, MissionDialogDef dialog, MissionState missionState)
		{
			_dialog = dialog;
			_missionState = missionState;

			var npcIds = new List<string>();
			foreach (var line in _dialog.dialogs)
			{
				if (line.npc != null)
				{
					npcIds.Add(line.npc);
				}
				if (line.choice != null && line.choice.npcs != null)
				{
					npcIds.AddRange(line.choice.npcs);
				}
			}

			_dialogManager = new NpcDialogManager(defs, npcIds.Distinct().ToList(), false);
		}

		public void Show()
		{
			UpdateProvider.Instance.SubscribeUpdate(OnUpdate, false);
			ShowNext();
		}

		private void ShowNext()
		{
			_waitingTap = false;
			_dialogManager.HideSpeech();
			_index++;
			while (_index < _dialog.dialogs.Length && _dialog.dialogs[_index].choice != null && _missionState == null)
			{
				_index++;
			}

			if (_index >= _dialog.dialogs.Length)
			{
				Close();
				return;
			}

			var line = _dialog.dialogs[_index];
			if (line.choice != null)
			{
				_dialogManager.ShowChoice(line.choice, _missionState, OnChoice);
				return;
			}

			var position = string.IsNullOrEmpty(line.position)
				? TutorialNpc.NpcLocation.Left
				: (TutorialNpc.NpcLocation)Enum.Parse(typeof(TutorialNpc.NpcLocation), line.position, true);
			_dialogManager.ShowSpeech(line.npc, AnimName, AnimDuration, AnimCrossFade, line.text.Localize(), position, null);
			_waitingTap = true;
		}

		private void OnUpdate()
		{
			if (_waitingTap && Input.GetMouseButtonDown(0))
			{
				ShowNext();
			}
		}

		private void OnChoice(int optionIndex)
		{
			Close();
			if (ReputationChosen != null)
			{
				ReputationChosen(ReputationTypes[optionIndex]);
			}
		}

		private void Close()
		{
			_waitingTap = false;
			if (UpdateProvider.Instance != null)
			{
				UpdateProvider.Instance.UnSubscribeUpdate(OnUpdate);
			}
			_dialogManager.Dispose();
		}
	}
}
