using System;
using System.Collections.Generic;
using Elravan.Locale;
using Elravan.Log;
using JsonFx.Json;
using Rambo.Tutorial.Helpers;
using Rambo.Tutorial.Utilites;

namespace Rambo.Tutorial
{
	/// <summary>
	/// One tutorial stage, deserialized by JsonFx from its script, and the runner of its sub-stages
	/// in order: each locks and highlights its buttons, shows its messages, runs its start actions
	/// through the helpers, and ends when one of its skip actions is met (at once when it has
	/// none). The common settings apply before every sub-stage's own. StageDone is raised after
	/// the last one.
	/// </summary>
	public class TutorialStage
	{
		[JsonName("name")]
		public string Name { get; private set; }

		[JsonName("skipEventLog")]
		public bool SkipEventLog { get; private set; }

		[JsonName("skipOnReload")]
		public bool SkipOnReload { get; private set; }

		/// <summary>
		/// The stage starts even while windows are open.
		/// </summary>
		public bool doNotWaitForClosingGui;

		[JsonName("subStages")]
		public List<TutorialSubStage> SubStages { get; private set; }

		public event Action StageDone;

		private string _stageId;
		private NpcDialogManager _dialogManager;
		private List<BaseHelper> _helpers;
		private TutorialSubStage _commonSettings;
		private ButtonNameProcessor _buttonNameProcessor;
		private int _subStageIndex = -1;
		private bool _running;

		public void Init(string stageId, NpcDialogManager dialogManager, List<BaseHelper> helpers, TutorialSubStage commonSettings,
			ButtonNameProcessor buttonNameProcessor)
		{
			_stageId = stageId;
			_dialogManager = dialogManager;
			_helpers = helpers;
			_commonSettings = commonSettings;
			_buttonNameProcessor = buttonNameProcessor;
			_running = true;

			Tracer.Log("Tutorial stage " + _stageId + " started", TagType.GUI);
			RunSubStage(0);
		}

		public void Uninit()
		{
			_running = false;
			if (_helpers != null)
			{
				foreach (var helper in _helpers)
				{
					helper.Uninit();
				}
			}

			ButtonsController.Instance.RemoveAllArrows();
			ButtonsController.Instance.RemoveAllMaterials();
			_subStageIndex = -1;
		}

		private void RunSubStage(int index)
		{
			if (!_running)
			{
				return;
			}

			if (SubStages == null || index >= SubStages.Count)
			{
				_running = false;
				if (StageDone != null)
				{
					StageDone();
				}

				return;
			}

			_subStageIndex = index;
			var subStage = SubStages[index];

			if (_commonSettings != null)
			{
				SetupButtons(_commonSettings);
			}

			SetupButtons(subStage);
			ShowMessages(subStage);
			RunStartActions(subStage);

			// A start action may have stopped the stage or moved it on already.
			if (!_running || _subStageIndex != index)
			{
				return;
			}

			WaitForSkip(subStage, index);
		}

		private void SetupButtons(TutorialSubStage subStage)
		{
			var additionalParams = new AdditionalParams(subStage.AdditionalInfo);

			if (subStage.LockButtons != null)
			{
				foreach (var button in subStage.LockButtons)
				{
					ButtonsController.Instance.SetButtonEnabled(GetButtonName(button.Key), !button.Value, additionalParams);
				}
			}

			if (subStage.UnhighlightButtons != null)
			{
				foreach (var button in subStage.UnhighlightButtons)
				{
					var name = GetButtonName(button);
					ButtonsController.Instance.RemoveButtonArrow(name);
					ButtonsController.Instance.RemoveButtonMaterial(name);
				}
			}

			if (subStage.HighlightButtons != null)
			{
				foreach (var button in subStage.HighlightButtons)
				{
					var name = GetButtonName(button.Key);
					ButtonsController.Instance.AddButtonArrow(name, button.Value, additionalParams);
					ButtonsController.Instance.AddButtonMaterial(name, additionalParams);
				}
			}
		}

		/// <summary>
		/// Each message is shown by its type (a dialog or an npc's speech); the value is its locale
		/// key.
		/// </summary>
		private void ShowMessages(TutorialSubStage subStage)
		{
			if (subStage.Messages == null)
			{
				return;
			}

			foreach (var message in subStage.Messages)
			{
				TutorMessageType.Create(message.Key).Show(message.Value.Localize(), _dialogManager, subStage);
			}
		}

		private void RunStartActions(TutorialSubStage subStage)
		{
			if (subStage.StartAction == null)
			{
				return;
			}

			foreach (var action in subStage.StartAction)
			{
				var actionType = (TutorStartActionType)Enum.Parse(typeof(TutorStartActionType), action.Key, true);
				if (!_helpers.Exists(helper => helper.TryRunAction(actionType, action.Value, subStage.AdditionalInfo)))
				{
					Tracer.LogError("No tutorial helper runs the action " + actionType + " in stage " + _stageId, TagType.GUI);
				}

				if (!_running)
				{
					return;
				}
			}
		}

		/// <summary>
		/// The first skip action met ends the sub-stage; the others stop waiting.
		/// </summary>
		private void WaitForSkip(TutorialSubStage subStage, int index)
		{
			if (subStage.SkipActions == null || subStage.SkipActions.Count == 0)
			{
				EndSubStage(subStage, index);
				return;
			}

			foreach (var skip in subStage.SkipActions)
			{
				var skipType = (TutorSkipActionType)Enum.Parse(typeof(TutorSkipActionType), skip.Key, true);
				if (!_helpers.Exists(helper => helper.TryWaitForSkip(skipType, skip.Value, subStage.AdditionalInfo,
					() => EndSubStage(subStage, index))))
				{
					Tracer.LogError("No tutorial helper waits for " + skipType + " in stage " + _stageId, TagType.GUI);
				}

				if (_subStageIndex != index)
				{
					return;
				}
			}
		}

		private void EndSubStage(TutorialSubStage subStage, int index)
		{
			if (!_running || _subStageIndex != index)
			{
				return;
			}

			foreach (var helper in _helpers)
			{
				helper.Uninit();
			}

			if (subStage.CloseMessages != null)
			{
				foreach (var messageType in subStage.CloseMessages)
				{
					TutorMessageType.Create(messageType).Close(_dialogManager);
				}
			}

			RunSubStage(index + 1);
		}

		private string GetButtonName(string alias)
		{
			return _buttonNameProcessor != null ? _buttonNameProcessor.GetName(alias) : alias;
		}
	}
}
