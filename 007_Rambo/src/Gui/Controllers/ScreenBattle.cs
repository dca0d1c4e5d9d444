using System;
using System.Collections.Generic;
using System.Linq;
using haxe.ds;
using Elravan.Audio;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Rambo.Resources;
using Rambo.Battle;
using Rambo.Battle.Initialization;
using Rambo.Common.Tasks;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tutorial;
using evtedor.battle;
using evtedor.battle.entities;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Services.ViewServices;
using lanvetor.rambo.defData;
using Rambo.Utils;

namespace Rambo.Gui.Controllers {

	/// <summary>
	/// Battle GUI.
	/// </summary>
	[Resource("Gui/Battle/ScreenBattle")]
	public class ScreenBattle : GuiController {

		/// <summary>
		/// Retreat button.
		/// </summary>
		[SerializeField] private Button _retreatButton;
		/// <summary>
		/// All Groups Deploy Sprite.
		/// </summary>
		[SerializeField] private Sprite _allGroupsDeploySprite;
		/// <summary>
		/// Speed up button.
		/// </summary>
		[SerializeField] private SpeedupTimeButton _speedUpButton;
		/// <summary>
		/// Level object.
		/// </summary>
		[SerializeField] private GameObject _levelObject;
		/// <summary>
		/// Level (text).
		/// </summary>
		[SerializeField] private Text _levelLabel;
		/// <summary>
		/// Energy frame.
		/// </summary>
		[SerializeField] private RectTransform _energyFrame;
		/// <summary>
		/// Energy (text).
		/// </summary>
		[SerializeField] private Text _energyText;
		/// <summary>
		/// Action bttons container.
		/// </summary>
		[SerializeField] private GridLayoutGroup _actionsContainer;
		/// <summary>
		/// Action button prefab.
		/// </summary>
		[SerializeField] private GameObject _actionButtonPrefab;
		/// <summary>
		/// Squads container.
		/// </summary>
		[SerializeField] private RectTransform _squadsContainer;
		/// <summary>
		/// Squad button container.
		/// </summary>
		[SerializeField] private GameObject _squadButtonPrefab;
		/// <summary>
		/// Timer (text).
		/// </summary>
		[SerializeField] private Text _timerLabel;
		/// <summary>
		/// Timer.
		/// </summary>
		[SerializeField] private Text _timerText;
		/// <summary>
		/// Help.
		/// </summary>
		[SerializeField] private GameObject _helpFrame;
		/// <summary>
		/// Rating.
		/// </summary>
		[SerializeField] private GameObject _ratingObject;
		/// <summary>
		/// Rating (text).
		/// </summary>
		[SerializeField] private Text _rating;
		/// <summary>
		/// User name.
		/// </summary>
		[SerializeField] private Text _nameText;
		/// <summary>
		/// Energy button animator.
		/// </summary>
		[SerializeField] private Animator _animatorButtonEnergy;

		[SerializeField] private GameObject _timerBlock;

		[SerializeField] private GameObject _squadsSwipeTip;

		/// <summary>
		/// Action in this list will not be pinned.
		/// </summary>
		[SerializeField] private List<string> _excludedActions;

		/// <summary>
		/// Maximum action rows.
		/// </summary>
		private int _maxActionRows = 2;
		/// <summary>
		/// Maximum squads.
		/// </summary>
		private int _maxSquads = 4;
		/// <summary>
		/// Buttons action map.
		/// </summary>
		private Dictionary<BattleActionButton, string> _actionsMap;
		/// <summary>
		/// Previous energy.
		/// </summary>
		private int _prevEnergy = -1;
		/// <summary>
		/// Active groups for current battle.
		/// </summary>
		private List<ScreenBattleGroup> _activeGroups;
		/// <summary>
		/// Battle tool.
		/// </summary>
		private BattleTool _battleTool;
		/// <summary>
		/// Has battled been started.
		/// </summary>
		private bool _battleStarted;
		/// <summary>
		/// Is anybody deployed.
		/// </summary>
		private bool _groupDeployed;
		/// <summary>
		/// Is anybuddy action executed.
		/// </summary>
		private bool _anyActionExecuted;
		/// <summary>
		/// Speed up min HQ health.
		/// </summary>
		private int _speedUpHQHealth;
		/// <summary>
		/// Actions.
		/// </summary>
		private SelectableGroup _actions;
		/// <summary>
		/// Squads.
		/// </summary>
		private SelectableGroup _squads;
		/// <summary>
		/// Battle Time Manager.
		/// </summary>
		private BattleTimeManager _timeManager;
		/// <summary>
		/// Hide any SpeedUpButton behaviour.
		/// </summary>
		private bool _forceHideSpeedUpButton;
		/// <summary>
		/// Hide any retreat behaviour
		/// </summary>
		private bool _forceHideRetreatButton;

		/// <summary>
		/// When this field is true, retreat is not allowed:
		/// 1) there should be no retreat button
		/// 2) after the first deploy the help text should be a simple hint: "retreat unavailable"
		/// </summary>
		private bool _retreatUnavailable;

		[SerializeField] private Text _retreatUnavailableHint;

		/// <summary>
		/// Invoked when all squads selected by SwipeGroup
		/// </summary>
		public event Action OnAllSquadsSelectedByGroup;

		private AudioData _audioData;
		public bool SquadSwipeEnabled { get; set; }

		/// <summary>
		/// Lazy property
		/// </summary>
		private AudioData AudioData {
			get {
				if (_audioData == null) {
					_audioData = gameObject.GetComponent<AudioData>();
				}
				return _audioData;
			}
		}

		public void Init(BattleTool battleTool, BattleTimeManager timeManager, ScreenBattleEntry entry) {
			SquadSwipeEnabled = true;

			_timeManager = timeManager;
			_battleTool = battleTool;
			_battleTool.ActionExecuted += OnActionExecuted;
			_battleTool.ActionSelected += OnActionSelected;

			_timerLabel.text = "battle_start_text".Localize();

			InitBattleGroups();
			InitActions();

			// The speed-up button appears once HQ health drops below this fraction of the HQ
			// health at screen init. For example, 1000 health and a factor of 0.3 give a threshold
			// of 300.
			_speedUpHQHealth = (int)(State.instance.hq.health * _logic.Defs.commonVariables.battleSpeedUpHQHealth);
			_speedUpButton.Init(_timeManager);

			_retreatUnavailable = entry.RetreatUnavailable;

			if (entry.ShowEnemyInfo) {
				_nameText.text = entry.EnemyName;
				if (entry.EnemyRating != null) {
					_ratingObject.SetActive(true);
					_rating.text = entry.EnemyRating.Value.ToString();
				} else {
					_ratingObject.SetActive(false);
				}
				// The level is shown one-based, so a stored level of 0 displays as 1.
				_levelLabel.text = entry.EnemyLevel != null ? (entry.EnemyLevel.Value + 1).ToString() : string.Empty;
			} else {
				_levelObject.SetActive(false);
				_nameText.gameObject.SetActive(false);
				_ratingObject.SetActive(false);
			}

			_guiManager.TryGetOrCreate<ScreenMessage>(DisplayMode.Persistent, true, null, GuiManager.TopCanvas.transform);
		}

		public void Update() {
			// update timer
			if (State.instance.mode.getStartTime() < 0) {
				_timerText.text = Converter.MsToFormatedString(Defs.MAX_START_DELAY - State.instance.time);
			} else {
				if (!_battleStarted) {
					StartBattle();
				}
				_timerText.text = Converter.MsToFormatedString(Defs.MAX_DURATION - (State.instance.time - State.instance.mode.getStartTime()));
			}

			// update energy
			if (State.instance.getEnergy() != _prevEnergy) {
				if (_prevEnergy != -1) {
					int currentEnergyDelta = State.instance.getEnergy() - _prevEnergy;
					if (currentEnergyDelta > 0) {
						_animatorButtonEnergy.Play("ButtonEnergyIncrease", -1, 0);
						AudioData.Play(AudioLibrary.BattleEnergyReceived, AudioPriority.Default);
                        Tracer.Log("energy receive: " + currentEnergyDelta, TagType.Rambo);
					}
				}

				_prevEnergy = State.instance.getEnergy();
				_energyText.text = _prevEnergy.ToString();

				UpdateActionButtons();
			}

			// speed up
			if (State.instance.hq.health < _speedUpHQHealth && !_forceHideSpeedUpButton) {
				_speedUpButton.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Called when group swipe to the top (calls when no visible groups on the screen)
		/// </summary>
		public void SelectAllGroups() {
			int blinkingGroups = 0;
			foreach (var group in _activeGroups) {
				if (group.IsBlinking) {
					blinkingGroups++;
				}
			}

			// If all groups blinking nothing click
			if (blinkingGroups == _activeGroups.Count) {
				return;
			}

			// It means that automatic group selection is turned ON
			if (!SquadSwipeEnabled) {
				return;
			}

			// Clears both the current squad and the current action so the multi-squad switch below
			// is the only active tool.
			_squads.Select(null);
			_actions.Select(null);

			Dictionary<string, List<object>> groupsByMode = new Dictionary<string, List<object>>();

			foreach (var group in _activeGroups) {
				if (group.gameObject.activeSelf && group.IsSelectable) {
					if (!groupsByMode.ContainsKey(group.Action)) {
						groupsByMode.Add(group.Action, new List<object>());
					}
					groupsByMode[group.Action].Add(group.SquadId);
				}
			}

			if (groupsByMode.Count > 0) {
				// Once any squad has been deployed a swipe flares all selectable groups; if none
				// of them is in flare mode yet it falls back to deploying. Only one mode is
				// switched per swipe, even if groups are mixed.
				string action = _groupDeployed ? "flare" : "deploy";
				if (!groupsByMode.ContainsKey(action) && action == "flare") {
					action = "deploy";
				}
				if (groupsByMode.ContainsKey(action)) {
					_battleTool.Switch(action, groupsByMode[action].ToArray());
					// hack fo hiding help
					foreach (var group in _activeGroups) {
						if (group.gameObject.activeSelf && group.IsSelectable && group.Action == action) {
							// FakeSelect marks each affected group as selected without going
							// through _squads, so OnSquadChanged does not fire and switch the tool
							// back to a single squad.
							group.FakeSelect();
						}
					}
				}
			}

			if (OnAllSquadsSelectedByGroup != null) {
				OnAllSquadsSelectedByGroup();
			}
		}

		/// <summary>
		/// Init the squad group.
		/// </summary>
		private void InitBattleGroups() {
			// init squad groups
			float squadGroupsSpacing = 3f;
			ScreenBattleGroup battleGroup = null;
			_squads = new SelectableGroup();
			_squads.Changed += OnSquadChanged;
			List<Squad> squads = new List<Squad>();
			_activeGroups = new List<ScreenBattleGroup>();
			for (int i = 0; i < State.instance.squads.length; i++) {
				Squad squad = State.instance.squads.__unsafe_get(i) as Squad;
				// At most _maxSquads squads get buttons; any beyond that are dropped with an error
				// before sorting, so which ones survive depends on state order.
				if (_maxSquads <= squads.Count) {
					Tracer.LogError("Too many squads for ScreenBattle! : " + squads.Count, TagType.Rambo);
					break;
				}
				squads.Add(squad);
			}
			// Buttons are laid out left to right in ascending extId, so tutorial names
			// SquadButton-0 and onward follow that order.
			squads.Sort((s1, s2) => s1.extId - s2.extId);

			for (int i = 0; i < squads.Count; i++) {
				Squad squad = squads[i];
				string heroIconId = null;
				if (squad.hero != null) {
					heroIconId = _dataCenter.Defs.heroes[squad.hero.def].smallIcon;
				}
				GameObject groupObj = _squadButtonPrefab.InstantiateInParent(_squadsContainer, false);
				SpecialButton specialButton = groupObj.GetComponent<SpecialButton>();
				if (specialButton != null) {
					specialButton.TutorialName = "SquadButton-" + i;
				}
				RectTransform groupRT = (RectTransform)groupObj.transform;
				// Buttons are placed manually at width plus 3 units per index; this assumes every
				// button has the same width.
				groupRT.localPosition = new Vector3((groupRT.sizeDelta.x + squadGroupsSpacing) * i, 0);
				battleGroup = groupObj.GetComponent<ScreenBattleGroup>();
				UnitDefInfoProvider definfo = new UnitDefInfoProvider(squad.unitsDef.defId, squad.unitsLevel, _logic);
				battleGroup.Init(squad, definfo?.SmallIcon, heroIconId);
				battleGroup.SetMode("deploy");
				battleGroup.SelectAll += SelectAllGroups;
				_activeGroups.Add(battleGroup);
				_squads.Add(battleGroup);
			}

			// select first group
			if (_activeGroups.Count > 0) {
				_squads.Select(_activeGroups[0]);
			}

			if (battleGroup == null) {
				Tracer.LogError("No groups in ScreenBattle", TagType.Rambo);
			}
		}

		/// <summary>
		/// Called when squad changed from battleTool.
		/// </summary>
		/// <param name="selectable">A squad battle group</param>
		private void OnSquadChanged(ISelectable selectable) {
			// A null selection releases the battle tool. A real selection switches the tool to
			// that group's current mode and clears any selected action.
			if (selectable != null) {
				selectable.Selected = true;
				ScreenBattleGroup group = selectable as ScreenBattleGroup;
				_battleTool.Switch(group.Action, group.SquadId);
			} else {
				_battleTool.Release();
			}

			if (_actions != null && selectable != null) {
				_actions.Select(null);
			}
		}

		public void DeselectGroup() {
			foreach (var group in _activeGroups) {
				group.Selected = false;
				_battleTool.Release();
			}
		}

		/// <summary>
		/// Init the action panel.
		/// </summary>
		private void InitActions() {
			_actions = new SelectableGroup();
			_actions.Changed += OnActionChanged;

			int definedActionCount = 0;
			_actionsMap = new Dictionary<BattleActionButton, string>();
			global::haxe.ds._StringMap.StringMapKeyIterator actionKeys = State.instance.actions.keys() as global::haxe.ds._StringMap.StringMapKeyIterator;
			int actionPanelCount = _actionsContainer.constraintCount * _maxActionRows;
			while (actionKeys.hasNext()) {
				string key = actionKeys.next();
				if (string.IsNullOrEmpty(key) || _excludedActions.Contains(key)) {
					continue;
				}
				evtedor.battle.ActionDef actionDef = State.instance.defs.actions.get(key) as evtedor.battle.ActionDef;
				if (actionDef == null) {
					continue;
				}
				++definedActionCount;
				// Actions beyond constraintCount * _maxActionRows get no button and only log an
				// error; with 3 columns and 2 rows the seventh action onward is dropped.
				if (definedActionCount > actionPanelCount) {
                    Tracer.LogError(string.Format("Too many actions {0} for existing actions buttons ({1})", definedActionCount, actionPanelCount), TagType.Rambo);
					continue;
				}
				// Actions that have a def but no entry in the battle state get no button, although
				// they have already been counted in definedActionCount.
				if (State.instance.actions.get(key) == null) {
					continue;
				}
				BattleActionButton actionButton = _actionButtonPrefab.InstantiateInParent<BattleActionButton>(_actionsContainer.transform, false);
				actionButton.Init(actionDef.cost, _logic.Defs.actions[key].icon);
				actionButton.Button.TutorialName = actionDef.name;
				// Each action key maps to at most one button. A duplicate key still gets a button
				// added to the selectable group, but it is not in _actionsMap, so selecting it
				// never switches the tool and its cost and enabled state are never updated.
				if (!_actionsMap.ContainsValue(key)) {
					_actionsMap.Add(actionButton, key);
				} else {
                    Tracer.LogWarning(string.Format("Button for action \"{0}\" already exists", key), TagType.Rambo);
				}
				_actions.Add(actionButton);
			}

			RectTransform speedUpRT = (RectTransform)_speedUpButton.transform;
			if (_actionsMap.Count > 0) {
				// The energy frame sits above the filled action rows: container top plus one cell
				// height and spacing per row. With 5 actions and 3 per row, CeilToInt(5/3) = 2
				// rows. definedActionCount counts every defined action, including ones skipped for a null state
				// entry or past the panel limit, so skipped actions still raise the frame.
				_energyFrame.localPosition = new Vector3(
					_energyFrame.localPosition.x,
					(_actionsContainer.transform as RectTransform).anchoredPosition.y + (_actionsContainer.cellSize.y + _actionsContainer.spacing.y) * Mathf.CeilToInt((float)definedActionCount / (float)_actionsContainer.constraintCount)
				);
				speedUpRT.localPosition = new Vector2(
					speedUpRT.localPosition.x,
					_energyFrame.localPosition.y + _energyFrame.sizeDelta.y + 20
				);
			} else {
				_energyFrame.gameObject.SetActive(false);
				speedUpRT.localPosition = new Vector2(
					speedUpRT.localPosition.x,
					20
				);
			}
		}

		/// <summary>
		/// Called when action changed from battle tool.
		/// </summary>
		/// <param name="selectable">Selectable.</param>
		private void OnActionChanged(ISelectable selectable) {
			// Squad and action selections exclude each other: choosing an action clears the squad
			// selection.
			if (selectable != null) {
				_squads.Select(null);
			}

			BattleActionButton actionButton = selectable as BattleActionButton;
			if (actionButton != null && _actionsMap.ContainsKey(actionButton)) {
				_battleTool.Switch(_actionsMap[actionButton]);
			}
		}

		/// <summary>
		/// Updates the action buttons.
		/// </summary>
		private void UpdateActionButtons() {
			foreach (var keyValuePair in _actionsMap) {
				// Cost is recomputed every time energy changes, and buttons costing more than the
				// current energy are disabled.
				int cost = State.instance.getActionCost(keyValuePair.Value, -1);
				keyValuePair.Key.SetCost(cost);
				keyValuePair.Key.Enable = cost <= State.instance.getEnergy();
			}
		}

		/// <summary>
		/// Gets the group by squad identifier.
		/// </summary>
		/// <returns>The group by squad identifier.</returns>
		/// <param name="squadId">Squad identifier.</param>
		private ScreenBattleGroup GetGroupBySquadId(int squadId) {
			ScreenBattleGroup battleGroup = null;
			// A squadId of -1 means no specific squad and returns null without logging; any other
			// unknown id logs an error.
			if (squadId != -1) {
				battleGroup = _activeGroups.FirstOrDefault((group) => group.SquadId == squadId);
				if (battleGroup == null) {
					Tracer.LogError("Bad squadId on OnSquadDeploy : " + squadId, TagType.Rambo);
				}
			}
			return battleGroup;
		}

		/// <summary>
		/// Starts the battle.
		/// </summary>
		private void StartBattle() {
			if (_battleStarted) {
				return;
			}
			_battleStarted = true;
			_timerLabel.text = "battle_end_text".Localize();
		}

		/// <summary>
		/// Raises the action selected event.
		/// </summary>
		/// <param name="action">Action.</param>
		/// <param name="args">Arguments.</param>
		private void OnActionSelected(string action, object[] args) {
			// Help is shown only while in deploy mode, while there are squads, and until the first
			// action result arrives.
			SetHelpTextVisible(action == "deploy" && _activeGroups.Count > 0 && !_anyActionExecuted);
		}

		/// <summary>
		/// Raises the action executed event.
		/// </summary>
		/// <param name="tool">Tool.</param>
		/// <param name="result">Result.</param>
		/// <param name="arg">Argument.</param>
		private void OnActionExecuted(BattleAction tool, BattleActionClickResult result, int arg) {
			// When retreat is unavailable, the first deploy attempt of any result swaps the
			// retreat button for the unavailable hint.
			if (_retreatUnavailable && tool.Name == "deploy") {
				HideRetreat();
			}
			_anyActionExecuted = true;
			if (result == BattleActionClickResult.Success) {
				switch (tool.Name) {
				case "deploy":
					OnSquadDeploy(arg);
					break;
				case "flare":
					OnSquadFlare(arg);
					break;
				}
				string message = tool.Name.ToUpper() + " executed";
				// The cost is inferred from the energy drop since the last Update, so it also
				// counts any energy changes since then and is only used for the log line.
				int cost = _prevEnergy - State.instance.getEnergy();
				if (cost > 0) {
					message += " for " + cost;
				}
				if (arg != -1) {
					message += ", arg " + arg;
				}
				Tracer.Log(message, TagType.Rambo);
			} else if (result == BattleActionClickResult.NotEnoughEnergy) {
				_guiManager.ShowAlert("battle_not_enough_energy".Localize());
				_animatorButtonEnergy.Play("ButtonEnergyNotEnough", -1, 0);
				AudioData.Play(AudioLibrary.BattleEnergyNeeded, AudioPriority.Default);
			} else if (result == BattleActionClickResult.InvalidDeploy) {
				_guiManager.ShowAlert("battle_invalid_deploy".Localize());
			}
		}

		private void HideRetreat() {
			_forceHideRetreatButton = true;
			_retreatButton.gameObject.SetActive(false);
			_retreatUnavailableHint.gameObject.SetActive(true);
		}

		/// <summary>
		/// Raises the dispose event.
		/// </summary>
		protected override void OnDispose() {
			if (_activeGroups != null) {
				_activeGroups.Clear();
				_activeGroups = null;
			}

			if (_actionsMap != null) {
				_actionsMap.Clear();
				_actionsMap = null;
			}

			// unsubscribe
			_battleTool.ActionExecuted -= OnActionExecuted;
			_battleTool.ActionSelected -= OnActionSelected;
			_timeManager = null;
			if (_actions != null) {
				_actions.Dispose();
				_actions = null;
			}

			if (_squads != null) {
				_squads.Dispose();
				_squads = null;
			}

			base.OnDispose();
		}

		/// <summary>
		/// Raises the squad flare event.
		/// </summary>
		/// <param name="squadId">Squad identifier.</param>
		private void OnSquadFlare(int squadId) {
			int cooldown = State.instance.getActionCooldown("flare", squadId);
			// getActionCooldown is compared with State.instance.time, so it is read as the time
			// the cooldown ends. The remaining time is passed to the groups.
			if (cooldown > State.instance.time) {
				// A squadId of -1 means the flare applied to all squads, so every group shows the
				// same remaining cooldown.
				if (squadId == -1) {
					foreach (var group in _activeGroups) {
						group.Cooldown(cooldown - State.instance.time);
					}
				} else {
					ScreenBattleGroup group = GetGroupBySquadId(squadId);
					if (group != null) {
						group.Cooldown(cooldown - State.instance.time);
					}
				}
			}

			_squads.Select(null);
		}

		/// <summary>
		/// Raises the squad deploy event.
		/// </summary>
		/// <param name="squadId">Squad identifier.</param>
		private void OnSquadDeploy(int squadId) {
			ScreenBattleGroup group = GetGroupBySquadId(squadId);
			if (group != null) {
				// If the deploy is not tied to a known squad, such as -1, every group switches to
				// flare mode.
				group.SetMode("flare");
			} else {
				foreach (var graph in _activeGroups) {
					graph.SetMode("flare");
				}
			}
			_groupDeployed = true;
			// This runs after the deployed group has switched to flare mode, so the search moves
			// on to the next group that still needs to deploy rather than reselecting this one.
			SelectNextGroup(_squads.Selected as ScreenBattleGroup, "deploy");
			SetHelpTextVisible(false);
		}

		public void SetHelpTextVisible(bool enabled) {
			_helpFrame.SetActive(enabled);
		}

		/// <summary>
		/// Selects the next group that can be deployed.
		/// </summary>
		/// <param name="group">Last selected group.</param>
		private void SelectNextGroup(ScreenBattleGroup group, string action) {
			int lastSelectedIndex = _activeGroups.IndexOf(group);
			// IndexOf returns -1 for a null or unknown group, so nothing can be searched from and
			// the selection is cleared.
			if (group == null || lastSelectedIndex == -1) {
				_squads.Select(null);
				return;
			}

			int nextSelectedIndex = lastSelectedIndex + 1;
			int groupCount = _activeGroups.Count;
			ScreenBattleGroup newGroup = null;
			// Walks forward from the group after the last selected one, wrapping to index 0, until
			// it finds a group whose mode matches the action or returns to the start. If none
			// matches, newGroup stays null and the selection is cleared. With 4 groups, last index
			// 2 and only index 1 still in deploy mode, the order checked is 3, 0, 1.
			while (nextSelectedIndex != lastSelectedIndex) {
				if (nextSelectedIndex >= groupCount) {
					nextSelectedIndex = 0;
				}
				if (_activeGroups[nextSelectedIndex].Action == action) {
					newGroup = _activeGroups[nextSelectedIndex];
					break;
				}
				if (nextSelectedIndex != lastSelectedIndex) {
					nextSelectedIndex += 1;
				}
			}

			_squads.Select(newGroup);
		}

		private bool _retreatButtomConfirmStage;

		public void OnRetreatClicked() {
			// Why check this here? Because three or four times has happen:  
			// Battle can be retreated even if it should not be
			// We check it here to grap it on it on fly
			if (_forceHideRetreatButton) {
				return;
			}
			// Double click needed now!
			if (!_retreatButtomConfirmStage) {
				_retreatButton.GetComponentInChildren<Text>().text = "screen_battle_button_retreat_confirm".Localize();
				_retreatButton.GetComponent<Image>().color = Color.red;
				var alphaMat = Resources.Load<Material>("Materials/RewardButtonGlow");
				_retreatButton.image.material = alphaMat;
				_retreatButtomConfirmStage = true;
			} else {
				_squads.Select(null);
				foreach (var group in _activeGroups) {
					group.Disable();
				}
				_retreatButton.GetComponentInChildren<Text>().text = "screen_battle_button_retreating".Localize();
				_retreatButton.interactable = false;
				_retreatButton.image.material = null;
				_battleTool.Switch("retreat");
				_battleTool.OnClick(Vector2.zero);
				_battleTool.Release();
				_logic.Commands.BattleRetreat(null);
			}
		}

		public void SetForceHideSpeedUpButton(bool value) {
			_forceHideSpeedUpButton = value;
		}

		public void SetRetreatButtonVisible(bool value) {
			_retreatButton.gameObject.SetActive(value);
		}

		public void SetTimerBlockVisible(bool value) {
			_timerBlock.SetActive(value);
		}

		public void SetSquadsSwipeTipActive(bool value) {
			_squadsSwipeTip.SetActive(value);
		}

	}

	public class ScreenBattleEntry {
		public bool RetreatUnavailable { get; set; }

		public string EnemyName { get; set; }
		public int? EnemyRating { get; set; }
		public int? EnemyLevel { get; set; }

		/// <summary>
		/// Enemy info is shown when any one of name, rating or level is present.
		/// </summary>
		public bool ShowEnemyInfo => EnemyName != null || EnemyRating != null || EnemyLevel != null;
	}
}
