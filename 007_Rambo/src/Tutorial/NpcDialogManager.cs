using System;
using System.Collections.Generic;
using Elravan.Locale;
using lanvetor.rambo.defData;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers;
using UnityEngine;

namespace Rambo.Tutorial
{
	/// <summary>
	/// The tutorial's characters and messages over the screen: short and lock-down messages, and
	/// an npc's speech next to its bubble. A speech in unit or ability mode shows that unit's or
	/// action's icon, and a tap on it asks to show the unit or the action.
	/// </summary>
	public class NpcDialogManager : IDisposable
	{
		/// <summary>
		/// A short message leaves the scene visible; a lock-down one hides it behind black.
		/// </summary>
		public enum DialogType
		{
			ShortMsg,
			LockDownMsg
		}

		private const string DialogPrefab = "Gui/Tutorial/TutorialDialog";
		private const string NpcPrefabFolder = "Gui/Tutorial/Npc/";

		public event Action OnShow;
		public event Action<string> GotoUnit;
		public event Action<string> GotoAction;

		private readonly DefData _defs;
		private readonly List<string> _npcIds;
		private readonly Dictionary<string, TutorialNpc> _npcs = new Dictionary<string, TutorialNpc>();

		private TutorialDialog _dialog;
		private TutorialNpc _currentNpc;
		private string _unitId;
		private string _actionId;

		/// <summary>
		/// With preload, the npcs are made hidden at once, so the first speech doesn't wait.
		/// </summary>
		public NpcDialogManager(DefData defs, List<string> npcIds, bool preload)
		{
			_defs = defs;
			_npcIds = npcIds;

			if (preload)
			{
				foreach (var npcId in _npcIds)
				{
					GetNpc(npcId).gameObject.SetActive(false);
				}
			}
		}

		public void ShowDialog(DialogType type, LocalizedString message)
		{
			if (type == DialogType.LockDownMsg)
			{
				Dialog.ShowLockDownMessage(message);
			}
			else
			{
				Dialog.ShowShortMessage(message);
			}

			RaiseShow();
		}

		public void HideDialog()
		{
			if (_dialog == null)
			{
				return;
			}

			_dialog.HideShortMessage();
			_dialog.HideLockDownMessage();
		}

		/// <summary>
		/// The npc (the first one when none is named) comes in and plays the animation, times in
		/// seconds; its speech bubble is on the given side.
		/// </summary>
		public void ShowSpeech(string npcId, string animName, float animDuration, float crossFade, LocalizedString message,
			TutorialNpc.NpcLocation position, string icon)
		{
			var npc = GetNpc(npcId ?? _npcIds[0]);
			if (_currentNpc != npc)
			{
				HideNpc();
				_currentNpc = npc;
				npc.gameObject.SetActive(true);
				npc.PlayShowAnimation();
			}

			npc.PlayAnimation(animName, animDuration, crossFade);

			Action onView = null;
			if (_unitId != null)
			{
				var unitId = _unitId;
				icon = icon ?? _defs.units[unitId].icon;
				onView = () => { if (GotoUnit != null) GotoUnit(unitId); };
			}
			else if (_actionId != null)
			{
				var actionId = _actionId;
				icon = icon ?? _defs.actions[actionId].icon;
				onView = () => { if (GotoAction != null) GotoAction(actionId); };
			}

			Dialog.ShowSpeechBubble(message, position, icon, onView);
			RaiseShow();
		}

		/// <summary>
		/// A mission dialog's choice between its two reputation branches; the callback gets the
		/// option index.
		/// </summary>
		public void ShowChoice(MissionDialogDef_dialogs_element_choice dialogChoice, lanvetor.rambo.gameData.MissionState missionState, Action<int> callback)
		{
			Dialog.ShowChoice(_defs, dialogChoice, missionState, callback);
			RaiseShow();
		}

		public void HideSpeech()
		{
			if (_dialog != null)
			{
				_dialog.HideSpeechBubble();
			}

			HideNpc();
			_unitId = null;
			_actionId = null;
		}

		/// <summary>
		/// The next speech is about the unit.
		/// </summary>
		public void SetUnitModeOn(string unitId)
		{
			_unitId = unitId;
			_actionId = null;
		}

		/// <summary>
		/// The next speech is about the action.
		/// </summary>
		public void SetAbilityModeOn(string actionId)
		{
			_actionId = actionId;
			_unitId = null;
		}

		public void Dispose()
		{
			OnShow = null;
			GotoUnit = null;
			GotoAction = null;

			foreach (var npc in _npcs.Values)
			{
				if (npc != null)
				{
					UnityEngine.Object.Destroy(npc.gameObject);
				}
			}

			_npcs.Clear();
			_currentNpc = null;

			if (_dialog != null)
			{
				UnityEngine.Object.Destroy(_dialog.gameObject);
				_dialog = null;
			}
		}

		private TutorialDialog Dialog
		{
			get
			{
				if (_dialog == null)
				{
					_dialog = Create<TutorialDialog>(DialogPrefab);
				}

				return _dialog;
			}
		}

		private TutorialNpc GetNpc(string npcId)
		{
			TutorialNpc npc;
			if (!_npcs.TryGetValue(npcId, out npc))
			{
				npc = Create<TutorialNpc>(NpcPrefabFolder + npcId);
				_npcs[npcId] = npc;
			}

			return npc;
		}

		private void HideNpc()
		{
			if (_currentNpc != null)
			{
				_currentNpc.PlayHideAnimation();
				_currentNpc = null;
			}
		}

		private void RaiseShow()
		{
			if (OnShow != null)
			{
				OnShow();
			}
		}

		/// <summary>
		/// Made over everything, on the top canvas.
		/// </summary>
		private static T Create<T>(string prefabPath) where T : Component
		{
			var prefab = UnityEngine.Resources.Load<GameObject>(prefabPath);
			var topCanvas = UnityEngine.Object.FindObjectOfType<TopCanvas>();
			var instance = prefab.InstantiateInParent(topCanvas != null ? topCanvas.transform : null, false);
			return instance.EnsureComponent<T>();
		}
	}
}
