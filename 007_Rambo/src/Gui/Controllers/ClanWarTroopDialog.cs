/*
 * Drives a Unity dialog for clan war troops, layered on the troop buffer dialog. Values from the
 * view model reach the widgets through private properties bound in PrepareBindings; each getter
 * returns a default and only the setter does work. Attack slots are buttons in a SelectableGroup:
 * the previous and next buttons move the selection, and each change writes the selected index back
 * to ViewModel.CurrentAttackIndex. While a hire scenario runs, the view model state is backed up.
 * If the dialog is disposed before the scenario finishes, it is reopened and restored from that
 * backup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Battle.Initialization;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.HireScenarios;
using Rambo.Gui.Controllers.TroopsTemplates;
using Rambo.Gui.Data;
using Rambo.Scenarios;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/ClanWar/ClanWarTroopDialog")]
	public class ClanWarTroopDialog : TroopBufferDialog<ClanWarTroopDialogViewModel>
	{
		#region Rebind Properties

		private IEnumerable<ClanDeployState> AttackStates
		{
			get { return null; }
			set
			{
				// The buttons created by earlier assignments take the new states in order; each
				// state beyond them becomes one new button added to the group, and the view model's
				// current index is then reselected.
				var states = value.ToArray();
				for (var i = 0; i < _attackButtons.Count && i < states.Length; i++)
					_attackButtons[i].Init(states[i]);
				var attackButtons = states.Skip(_attackButtons.Count).Select(CreateAttackButton).ToArray();
				_attackButtons.AddRange(attackButtons.Cast<DeployButton>());
				_attackButtonsGroup.Add(attackButtons);
				_attackButtonsGroup.Select(ViewModel.CurrentAttackIndex);
			}
		}

		private bool IsRemainingTimeVisible 
		{
			get { return false; }
			set { _remainingTimeProgress.gameObject.SetActive(value); }
		}

		private LocalizedString RemainingTimeFormat 
		{
			get { return default(LocalizedString); }
			set { _remainingTimeProgress.SetFormat(value); }
		}

		private long FirstStageDuration 
		{
			get { return 0; }
			set { _remainingTimeProgress.SetTotalTime(value); }
		}

		private long FirstStageTimeLeft 
		{
			get { return 0; }
			set { _remainingTimeProgress.SetElapsedTime(value); }
		}

		private bool IsCurrentAttackResultAvailable 
		{
			get { return false; }
			set { _doneAttackBlock.SetActive(value); }
		}

		private LocalizedString CurrentAttackTarget 
		{
			get { return default(LocalizedString); }
			set { _attackTargetText.text = value; }
		}

		private LocalizedString CurrentAttackResult 
		{
			get { return default(LocalizedString); }
			set { _attackResultText.text = value; }
		}

		/// <summary>
		/// A true value shows the hire button and hides the whole clan war button container. A
		/// false value does the reverse, so at most one of the two is visible.
		/// </summary>
		private bool IsModified 
		{
			get { return false; }
			set
			{
				_hireButton.gameObject.SetActive(value);
				_clanWarButtonsContainer.SetActive(!value);
			}
		}

		/// <summary>
		/// GetButton picks the one action button for the state, and the group activates only that
		/// button. An unmapped state returns null, so the predicate matches no member and every
		/// action button is hidden.
		/// </summary>
		private ClanDeployState CurrentDeployState 
		{
			get { return default(ClanDeployState); }
			set
			{
				var activatedButton = GetButton(value);
				_clanWarButtons.SetActive(button => button == activatedButton);
			}
		}

		private LocalizedString AttackButtonText
		{
			get { return default(LocalizedString); }
			set { _attackButtonText.text = value; }
		}

		private LocalizedString AddAttackButtonText
		{
			get { return default(LocalizedString); }
			set { _addAttackButtonText.text = value; }
		}

		private LocalizedString ReplayButtonText
		{
			get { return default(LocalizedString); }
			set { _replayButtonText.text = value; }
		}

		#endregion

		[SerializeField] private DeployButton _attackButtonPrefab;
		[SerializeField] private RectTransform _attacksButtonsContainer;
		[SerializeField] private Button _previousAttackButton;
		[SerializeField] private Button _nextAttackButton;

		[SerializeField] private GameObject _clanWarButtonsContainer;
		[SerializeField] private Button _startAttackButton;
		[SerializeField] private Text _attackButtonText;
		[SerializeField] private Button _replayButton;
		[SerializeField] private Text _replayButtonText;
		[SerializeField] private Button _addAttackButton;
		[SerializeField] private Text _addAttackButtonText;

		[SerializeField] private TimeProgressBar _remainingTimeProgress;

		[SerializeField] private GameObject _doneAttackBlock;
		[SerializeField] private Text _attackTargetText;
		[SerializeField] private Text _attackResultText;

		/// <summary>
		/// The group and _attackButtons get buttons in the same order, so a selected index in the
		/// group is also an index into the list.
		/// </summary>
		private readonly SelectableGroup _attackButtonsGroup = new SelectableGroup();

		private readonly List<DeployButton> _attackButtons = new List<DeployButton>();

		/// <summary>
		/// Built in Awake from the serialized action buttons, before any CurrentDeployState binding
		/// can use it.
		/// </summary>
		private GameObjectsGroup _clanWarButtons;

		/// <summary>
		/// Set when a hire scenario starts and cleared in its completion callback. OnTopChanged
		/// reads it.
		/// </summary>
		private bool _hireScenarioProcessing;

		private void OnAttackButtonClicked()
		{
			GoToClanGlobalMap();
			Close();
		}

		/// <summary>
		/// With a workshop the player goes straight there. Otherwise a yes/no dialog appears whose
		/// second button reads "goto", which is why OnNoCallback, not a yes callback, leads to the
		/// workshop.
		/// </summary>
		private void OnAddAttackButtonClicked()
		{
			if (ViewModel.HasWorkshop)
			{
				GoToWorkshop();
				return;
			}

			var dialog = GuiManager.ShowDialog<SimpleDialog>(cacheInGuiManager: true);
			dialog.InitYesNoDialog("clan_war_attack_dialog_add_title".Localize(),
				"clan_war_build_workshop_to_add_attack_materials".Localize(),
				"close_button".Localize(),
				"goto_button".Localize());
			dialog.OnNoCallback += GoToWorkshop;
		}

		private void OnReplayButtonClicked()
		{
			// The ids, the unfinished flag and the GUI manager are copied into locals so the load
			// callback does not read the dialog, which is closed at the end of this method.
			var deffenderId = ViewModel.CurrentMapId;
			var attackerId = ViewModel.CurrentOwnerId;
			var isUnfinished = GameStateTools.IsCarrier(GameStateManager.GameState);

			var guiManager = GuiManager;
			BlockingOverlay.ShowConnecting(guiManager);
			var replayLoadedCallback = new ClanWarTroopDialogViewModel.ReplayLoaded((name, replayData) =>
			{
				BlockingOverlay.Hide(guiManager);
				IReplayDataProvider dataProvider;
				var hasError = guiManager.DeserializeReplayOrShowDialog(replayData, out dataProvider);
				// A non-null result from DeserializeReplayOrShowDialog means the replay could not
				// be used, so no replay is started.
				if (hasError != null) return;
				GameStateManager.WatchReplay(name, dataProvider, deffenderId, attackerId, isUnfinished);
			});

			// A false return means no load was started, and only then is the bad-replay dialog
			// shown.
			if (!ViewModel.TryLoadReplay(replayLoadedCallback))
			{
				var dialog = guiManager.ShowDialog<SimpleDialog>(cacheInGuiManager: true);
				dialog.InitOkDialog("clan_war_units_badreplay_title".Localize(),
					"clan_war_units_badreplay_text".Localize(),
					"ok_button".Localize());
			}
			Close();
		}

		private void GoToClanGlobalMap()
		{
			Use<ITransitionService>().GoToClanGlobalMap();
		}

		private void GoToWorkshop()
		{
			// The dialog closes before the transition so it is not left open over the workshop.
			Close();
			Use<ITransitionService>().GoToWorkshop(ViewModel.ClanConsumableDefId);
		}

		private GameObject GetButton(ClanDeployState deployState)
		{
			// Success and Fail both mean the attack is already resolved, so both map to the replay
			// button.
			switch (deployState)
			{
				case ClanDeployState.Success:
				case ClanDeployState.Fail:
					return _replayButton.gameObject;
				case ClanDeployState.Available:
					return _startAttackButton.gameObject;
				case ClanDeployState.Unavailable:
					return _addAttackButton.gameObject;
				default:
					return null;
			}
		}

		private ISelectable CreateAttackButton(ClanDeployState deployState)
		{
			// Each new button is instantiated under the attacks container and initialised with its
			// state before it joins the group.
			var newAttackButton = _attackButtonPrefab.gameObject.InstantiateInParent<DeployButton>(_attacksButtonsContainer);
			newAttackButton.Init(deployState);
			return newAttackButton;
		}

		private void Awake()
		{
			_clanWarButtons = new GameObjectsGroup(_startAttackButton.gameObject,
				_addAttackButton.gameObject,
				_replayButton.gameObject);
		}

		protected override void Start()
		{
			base.Start();

			// The previous and next buttons only move the group's selection. The Changed handler
			// then carries the new index to the view model.
			_previousAttackButton.onClick.AddListener(_attackButtonsGroup.SelectPrev);
			_nextAttackButton.onClick.AddListener(_attackButtonsGroup.SelectNext);
			_attackButtonsGroup.Changed += OnAttackButtonsGroupChanged;

			_startAttackButton.onClick.AddListener(OnAttackButtonClicked);
			_addAttackButton.onClick.AddListener(OnAddAttackButtonClicked);
			_replayButton.onClick.AddListener(OnReplayButtonClicked);
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();
			// Subscribed here and removed in OnDispose, so a disposed dialog no longer reacts to
			// top-view changes.
			GuiManager.TopChanged += OnTopChanged;
		}

		protected override void OnDispose()
		{
			GuiManager.TopChanged -= OnTopChanged;
			base.OnDispose();
		}

		private void OnTopChanged(IGuiView view)
		{
			// This only has an effect while a hire scenario is running. If the dialog itself
			// becomes top again nothing happens, and any other top view closes it.
			if (!_hireScenarioProcessing || ReferenceEquals(this, view)) return;

			Close();
		}

		private void OnAttackButtonsGroupChanged(ISelectable obj)
		{
			ViewModel.CurrentAttackIndex = _attackButtonsGroup.SelectedIndex;
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			this.Bind(() => AttackStates, vm => vm.AttackStates);
			this.Bind(() => IsRemainingTimeVisible, vm => vm.IsRemainingTimeVisible);
			this.Bind(() => RemainingTimeFormat, vm => vm.RemainingTimeFormat);
			this.Bind(() => FirstStageDuration, vm => vm.FirstStageDuration);
			this.Bind(() => FirstStageTimeLeft, vm => vm.FirstStageTimeLeft);
			this.Bind(() => IsCurrentAttackResultAvailable, vm => vm.IsCurrentAttackResultAvailable);
			this.Bind(() => CurrentAttackTarget, vm => vm.CurrentAttackTarget);
			this.Bind(() => CurrentAttackResult, vm => vm.CurrentAttackResult);
			this.Bind(() => IsModified, vm => vm.IsModified);
			this.Bind(() => CurrentDeployState, vm => vm.CurrentDeployState);
			this.Bind(() => AttackButtonText, vm => vm.AttackButtonText);
			this.Bind(() => AddAttackButtonText, vm => vm.AddAttackButtonText);
			this.Bind(() => ReplayButtonText, vm => vm.ReplayButtonText);
		}

		/// <summary>
		/// Used by the hire scenario callback to bring the dialog back after it was disposed.
		/// </summary>
		protected override TroopBufferDialog<ClanWarTroopDialogViewModel> ReopenDialog(IGuiManager guiManager)
		{
			return guiManager.ShowDialog<ClanWarTroopDialog>(cacheInGuiManager: true);
		}

		protected override void ShowUnitSelectDialog(int squadId, string currentUnitDefId, Action<string> backAction)
		{
			GuiManager
				.ShowDialog<UnitSelectDialog>(cacheInGuiManager: true)
				.InitClanWar(squadId, ViewModel.CurrentAttackIndex, currentUnitDefId, backAction);
		}

		protected override void StartHireScenario(HireScenarioViewModel scenarioViewModel)
		{
			// Without a scenario view model nothing starts and the processing flag stays false.
			if (scenarioViewModel == null) return;

			_hireScenarioProcessing = true;
			// The state and the GUI manager are taken before the scenario starts, because by the
			// time the callback runs this dialog may already be disposed.
			var clanWarStateBackup = ViewModel.State;
			var guiManager = GuiManager;

			Use<IScenarioService>().StartScenario<ClanWarTroopHireScenario>(scenarioViewModel,
				scenario =>
				{
					_hireScenarioProcessing = false;
					var isSuccess = scenario.Result == HireScenarioResult.Success;

					// A disposed dialog cannot be refreshed, so a new instance is shown and given
					// the backed-up state. Its troop buffer is refreshed only after a successful
					// hire.
					if (IsDisposed)
					{
						var reopenedViewModel = ReopenDialog(guiManager).ViewModel;
						reopenedViewModel.Restore(clanWarStateBackup);
						if (isSuccess) reopenedViewModel.RefreshTroopBuffer();
						return;
					}
					// On the live dialog a successful hire refreshes the troop buffer first.
					// Refresh then runs whatever the result.
					if (isSuccess)
					{
						ViewModel.RefreshTroopBuffer();
					}
					ViewModel.Refresh();
				});
		}
	}
}
