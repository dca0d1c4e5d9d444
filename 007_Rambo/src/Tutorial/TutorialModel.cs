/*
 * Drives the tutorial from the stage id stored in the player data. Init wires the GUI, events and
 * a tick scheduler, loads shared settings from Tutorial/common and calls OnInit, which subscribes
 * to the player data and starts the stored stage. Each stage id names a JSON resource under
 * Tutorial/ that is deserialized into a TutorialStage. LaunchCurrentStage waits while GUI windows
 * are open or OfferLock is set, then locks the interface in TutorPrepare and initializes the stage
 * with a dialog manager and new helpers. An empty stage id switches the tutorial off through
 * TutorOff, and TutorEnd fires after the next executed command.
 */
using System;
using System.Collections.Generic;
using Elravan.Log;
using Elravan.Common;

using lanvetor;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using ModelBase = Rambo.ServcieContainer.ModelBase;
using FacebookButton = Rambo.Gui.Controllers.Elements.FacebookButton;
using ExtendedEventTrigger = Rambo.Input.ExtendedEventTrigger;
using EventSystemManager = Rambo.Input.EventSystemManager;
using InfoDialogEntry = Rambo.Gui.Data.InfoDialogEntry;
using AbilityTutorialButtonProcessor = Rambo.Tutorial.Utilites.AbilityTutorialButtonProcessor;
using SkillTutorialButtonProcessor = Rambo.Tutorial.Utilites.SkillTutorialButtonProcessor;
using ButtonNameProcessor = Rambo.Tutorial.Utilites.ButtonNameProcessor;
using CommonButtonNameProcessor = Rambo.Tutorial.Utilites.CommonButtonNameProcessor;
using BaseHelper = Rambo.Tutorial.Helpers.BaseHelper;
using BattleHelper = Rambo.Tutorial.Helpers.BattleHelper;
using CameraHelper = Rambo.Tutorial.Helpers.CameraHelper;
using GlobalMapHelper = Rambo.Tutorial.Helpers.GlobalMapHelper;
using GuiHelper = Rambo.Tutorial.Helpers.GuiHelper;
using HeroAbilitiesTutorialHelper = Rambo.Tutorial.Helpers.HeroAbilitiesTutorialHelper;
using InputHelper = Rambo.Tutorial.Helpers.InputHelper;
using MapHelper = Rambo.Tutorial.Helpers.MapHelper;
using ResourcesHelper = Rambo.Tutorial.Helpers.ResourcesHelper;
using SlHelper = Rambo.Tutorial.Helpers.SlHelper;
using SkillsTutorialHelper = Rambo.Tutorial.Helpers.SkillsTutorialHelper;
using SlotHelper = Rambo.Tutorial.Helpers.SlotHelper;
using StatisticSystem = Rambo.Statistic.StatisticSystem;
using TutorialStageDoneEvent = Rambo.Statistic.Events.TutorialStageDoneEvent;
using TutorialStageEvent = Rambo.Statistic.Events.TutorialStageEvent;
using BeforeReloadEvent = Rambo.Services.ModelServices.Events.BeforeReloadEvent;
using JsonReader = JsonFx.Json.JsonReader;
using DefData = lanvetor.rambo.defData.DefData;
using UnitDef = lanvetor.rambo.defData.UnitDef;
using ActionDef = lanvetor.rambo.defData.ActionDef;
using JSONWriter = JsonFx.Json.JsonWriter;
using Resources = UnityEngine.Resources;

namespace Rambo.Tutorial
{
	public class TutorialModel : ModelBase
	{
		public event Action TutorStageStarted;
		public event Action TutorStageDone;
		public event Action TutorEnd;

		/// <summary>
		/// Subscriptions are forwarded to the dialog manager that exists at that moment and are
		/// ignored while there is none.
		/// </summary>
		public event Action OnDialogShow
		{
			add
			{
				if (_dialogManager != null)
					_dialogManager.OnShow += value;
			}
			remove
			{
				if (_dialogManager != null)
					_dialogManager.OnShow -= value;
			}
		}

		public bool IsTutorActive { get; private set; }

	    /// <summary>
	    /// While true, OfferLock holds back stage launches in LaunchCurrentStage; outside code can
	    /// set it, but only this class reads it.
	    /// </summary>
	    public bool OfferLock
	    {
	        private get; set;
	    }

	    public void Init(IServiceContainer container)
		{
			_container = container;

			_guiManager = container.Use<Services.ViewServices.IGuiManager>();

			//listening special GUI events
			Use<Services.ModelServices.Events.IEventDispatcher>().Subscribe<BeforeReloadEvent>(this, OnBeforeReload);

			// A dedicated GameObject hosts the scheduler that GetHelpers hands to InputHelper.
			_tickScheduler = new GameObject("TutorialScheduler").AddComponent<TickScheduler>();
			_tickScheduler.Init(new TimeProvider());

			Logic.CommandExecuted += OnCommandExecuted;

			// These shared sub-stage settings are passed to each stage's Init.
			TextAsset json = Resources.Load<TextAsset>("Tutorial/common");
			_commonStageSettings = JsonReader.Deserialize<TutorialSubStage>(json.text);
            Resources.UnloadAsset(json);

            InitButtonProcessors();

			OnInit(Logic.Data);
		}

		/// <summary>
		/// Runs after each executed command but acts only once after a stage change, firing
		/// TutorEnd when that change left the tutorial off.
		/// </summary>
		private void OnCommandExecuted()
		{
			if (!_currentStageChanged)
			{
				return;
			}
			_currentStageChanged = false;

			if (!IsTutorActive && TutorEnd != null)
			{
				TutorEnd();
			}
		}
        
		private void InitButtonProcessors()
		{
			// The skill and ability processors also stay in fields because their helpers in
			// GetHelpers need them directly, while stages and GuiHelper get the combined root.
			CommonButtonNameProcessor baseProcessor = new CommonButtonNameProcessor();
            _skillTutorialButtonProcessor = new SkillTutorialButtonProcessor(Logic, _guiManager);
			_abilityTutorialButtonProcessor = new AbilityTutorialButtonProcessor();

            baseProcessor.AddChild(_skillTutorialButtonProcessor);
			baseProcessor.AddChild(_abilityTutorialButtonProcessor);
            _buttonNameProcessor = baseProcessor;
		}
		   
	    private void OnInit(GameData gameData)
		{
			// The player's data comes anew (self) with each switch back to his own map: its stages
			// are followed then, and the stage it holds runs.
			gameData.selfChanged -= OnSelfChanged;
			// Removing before adding keeps a single subscription when OnInit runs again.
			gameData.selfChanged += OnSelfChanged;

			// While the done-stages dictionary does not exist yet, OnTutorialStagesDoneChanged
			// subscribes to it once it is created.
			if (gameData.self.tutorialStagesDone == null)
			{
				gameData.self.tutorialStagesDoneChanged += OnTutorialStagesDoneChanged;
			}
			else
			{
				gameData.self.tutorialStagesDone.ItemChanged += OnTutorialStagesDoneItemChanged;
			}

			gameData.self.tutorialStageChanged += OnTutorialStageChanged;

			// Starting with isStartGame true lets a stage marked SkipOnReload be skipped instead
			// of shown.
			if (string.IsNullOrEmpty(gameData.self.tutorialStage))
			{
				TutorOff();
			}
			else
			{
				InitTutorStage(gameData.self.tutorialStage, true);
			}
		}

		private void OnSelfChanged(PlayerData self)
		{
			OnInit(Logic.Data);
		}

		private void OnTutorialStagesDoneChanged(DispatchingDictionary<string, bool, bool?> stagesDone)
		{
			if (stagesDone != null)
				stagesDone.ItemChanged += OnTutorialStagesDoneItemChanged;
		}

		private void OnTutorialStagesDoneItemChanged(string stageId, bool? value)
		{
			// Only entries set to true are reported. The stage JSON is loaded again just for its
			// name and SkipEventLog flag, and the event goes out only when TryCreate succeeds.
			if (value != true)
				return;
			TextAsset json = Resources.Load<TextAsset>("Tutorial/" + stageId);
			TutorialStage tutorialStage = JsonReader.Deserialize<TutorialStage>(json.text);
			TutorialStageDoneEvent e;
			if (!tutorialStage.SkipEventLog && TutorialStageEvent.TryCreate<TutorialStageDoneEvent>(out e, stageId, tutorialStage.Name, string.Empty))
			{
				e.TutorialStage = tutorialStage.Name;
				e.TutorialSubStage = string.Empty;
				StatisticSystem.SendEvent(e);
			}

		    Resources.UnloadAsset(json);
		}

		private void OnBeforeReload(BeforeReloadEvent args)
		{
			TutorOff();
		}

		private void InitializeDialogManager()
		{
			if (_dialogManager != null) _dialogManager.Dispose();
			_dialogManager = new NpcDialogManager(Logic.Defs, new List<string> {"Escobar", "JoseGacha"}, true);
			// GotoUnit and GotoAction open the research info dialog for the requested unit or
			// action id, at its current research level.
			_dialogManager.GotoUnit += (unitDefId) =>
			                           {
				                           var unitDef = Logic.Defs.units[unitDefId];
				                           var itemInfo = InfoDialogEntry.Create(unitDef, unitDefId, DataCenter.ResearchModel.GetUnitLevel(unitDefId), -1, this.Logic, DataCenter.PerkManager);

				                           _guiManager.ShowDialog<Gui.Controllers.ResearchItemInfoDialog>().Init(itemInfo, null, false);
			                           };
			_dialogManager.GotoAction += (actionId) =>
			                             {
				                             var actionDef = Logic.Defs.actions[actionId];
				                             var itemInfo = InfoDialogEntry.Create(actionDef, actionId, DataCenter.ResearchModel.GetActionLevel(actionId), -1, this.Logic, DataCenter.PerkManager);

				                             _guiManager.ShowDialog<Gui.Controllers.ResearchItemInfoDialog>().Init(itemInfo, null, false);
			                             };
		}

		private void TutorPrepare()
		{
			InitializeDialogManager();

			// Sets up arrows and glow for highlighted buttons, then disables all buttons, new
			// buttons, back button processing and counters; TutorOff turns these back on.
			GameObject tutorArrowPrefab = Resources.Load<GameObject>("Gui/Tutorial/TutorialArrow");
			ButtonsController.Instance.SetArrowPrefab(tutorArrowPrefab);
			ButtonsController.Instance.SetArrowContainer(UnityEngine.Object.FindObjectOfType<Rambo.Gui.Canvases.TopCanvas>());

			Material selectedButtonMaterial = Resources.Load<Material>("Materials/TutorialButtonGlow");
			ButtonsController.Instance.SetSelectedButtonMaterial(selectedButtonMaterial);

			ButtonsController.Instance.SetAllButtonsEnabled(false);
			ButtonsController.Instance.SetNewButtonEnableStatus(false);

			_guiManager.DisableBackButtonProcessing(true);
			SetCounterEnable(false);
		}

	    private void SetCounterEnable(bool value)
	    {
            // The static flag is the inverse of value, and the main screen's task count is
            // refreshed only when that screen exists.
            Gui.Controllers.Elements.Counter.HideAllCounters = !value;

            var localGui = _guiManager.TryGet<Gui.Controllers.ScreenMain>();
            if (localGui != null)
                localGui.TaskList.UpdateCount();
        }

		private void OnTutorialStageChanged(string s)
		{
			// The completion event goes out for the stage being left, because _currentStageName
			// still holds it here.
			StatisticSystem.TutorStageCompleteEvent(_currentStageName);

			// The final-stage event is sent once per device, guarded by a PlayerPrefs key.
			if (_currentStageName == evtedor.ReservedTutorId.FinalStage && !PlayerPrefs.HasKey("TutorialCompleteEventSent"))
			{
				StatisticSystem.TutorEndEvent();
				PlayerPrefs.SetInt("TutorialCompleteEventSent", 1);
			}

			// OnCommandExecuted reads this flag and fires TutorEnd after the command if the
			// tutorial went off.
			_currentStageChanged = true;

			if (string.IsNullOrEmpty(s))
			{
				TutorOff();
				if (TutorStageDone != null)
				{
					TutorStageDone();
				}
			}
			else
			{
				InitTutorStage(s);
			}
		}

		private void TutorOff()
		{
			// A second call while inactive does nothing, so OnInit, a reload and an empty stage
			// can all call this.
			if (!IsTutorActive) return;

			IsTutorActive = false;

			_guiManager.OnGuiStackChanged -= OnGuiStackChangedHandler;

			ButtonsController.Instance.SetAllButtonsEnabled(true);
			ButtonsController.Instance.SetNewButtonEnableStatus(true);
			ButtonsController.Instance.ClearCurrentSetups();
			EventSystemManager.ExtendedInputModule.SetClickableObject(null);
			Common.CameraManager.Instance.LockCameraMovement = false;
			DataCenter.MapView.ShowResourceEffects(true);

			if (_dialogManager != null)
			{
				_dialogManager.HideDialog();
				_dialogManager.HideSpeech();
			}


			if (_currentStage != null)
			{
				_currentStage.StageDone -= CurrentStageDone;
				_currentStage.Uninit();
				_currentStage = null;
			}

			_guiManager.DisableBackButtonProcessing(false);
			SetCounterEnable(true);
			DataCenter.GlobalMapView.SetBubblesInteractable(true);
			FacebookButton.ForceDisable = false;

			_guiManager.TryGet<Gui.Controllers.ScreenLocal>(sc =>
			                                            {
				                                            sc.SetDisableBadges(false);
			                                            });
		}

		private void InitTutorStage(string s, bool isStartGame = false)
		{
			// The name is stored even when empty, and IsTutorActive follows it.
			_currentStageName = s;

			IsTutorActive = !string.IsNullOrEmpty(_currentStageName);
			if (!IsTutorActive) return;

			//report to analytics
			StatisticSystem.TutorStageStartEvent(_currentStageName);

			// The previous stage is unsubscribed and uninitialized before the new one replaces it.
			if (_currentStage != null)
			{
				_currentStage.StageDone -= CurrentStageDone;
				_currentStage.Uninit();
				_currentStage = null;
			}

			TextAsset json = Resources.Load<TextAsset>("Tutorial/" + _currentStageName);
			_currentStage = JsonReader.Deserialize<TutorialStage>(json.text);
            Resources.UnloadAsset(json);

			// At game start, a stage marked SkipOnReload is not shown; a skip command is issued
			// instead.
			if (isStartGame && _currentStage.SkipOnReload)
			{
				Logic.Commands.SkipTutorStage();
			}
			else
			{
				LaunchCurrentStage();
			}
		}

		private TutorialStage _currentStage;
		private NpcDialogManager _dialogManager;
		private TutorialSubStage _commonStageSettings;
		private ITickScheduler _tickScheduler;
		private ButtonNameProcessor _buttonNameProcessor;
		private SkillTutorialButtonProcessor _skillTutorialButtonProcessor;
		private AbilityTutorialButtonProcessor _abilityTutorialButtonProcessor;
		private bool _currentStageChanged;
		private IServiceContainer _container;

		private string _currentStageName;
		private const string _idfaPlacementTutorial = "defenders2";
		private Services.ViewServices.IGuiManager _guiManager;

		private void CurrentStageDone()
		{
			// Only logs the finished stage and unsubscribes itself.
			Tracer.Log("Stage done: " + _currentStage.Name, TagType.GUI);

			_currentStage.StageDone -= CurrentStageDone;
		}

		private void OnGuiStackChangedHandler(IGuiView view, bool added)
		{
			ShowSkippedTutorStages();
		}

		public void ShowSkippedTutorStages()
		{
			// Unsubscribing first means a launch that is queued again resubscribes exactly once.
			_guiManager.OnGuiStackChanged -= OnGuiStackChangedHandler;
			LaunchCurrentStage();
		}

        private void LaunchCurrentStage()
        {
            if (Logic.Data.self.tutorialStage == null)
			{
				return;
			}

            // && binds before ||, so OfferLock alone queues the launch, while open windows queue
            // it only for stages without doNotWaitForClosingGui. Example: with
            // doNotWaitForClosingGui true, a window open and OfferLock false, the launch proceeds.
            // A queued stage is retried on the next GUI stack change.
            if (!_currentStage.doNotWaitForClosingGui && _guiManager.HasOpenWindows() || OfferLock)
            {
                Tracer.Log("============ Gui is opened, tutorial" + _currentStage.Name + " queued", TagType.GUI);

                _guiManager.OnGuiStackChanged -= OnGuiStackChangedHandler;
                _guiManager.OnGuiStackChanged += OnGuiStackChangedHandler;
                return;
            }

			// A stage already in the done dictionary is not launched again.
			if (Logic.Data.self.tutorialStagesDone != null && Logic.Data.self.tutorialStagesDone.ContainsKey(Logic.Data.self.tutorialStage))
			{
				return;
			}

			TutorPrepare();

			_currentStage.StageDone += CurrentStageDone;

			_currentStage.Init(Logic.Data.self.tutorialStage, _dialogManager, GetHelpers(), _commonStageSettings, _buttonNameProcessor);

			if (TutorStageStarted != null)
			{
				TutorStageStarted();
			}
		}

		private List<BaseHelper> GetHelpers()
		{
			// A new set of helpers is built for each launch. mapHelper, cameraHelper and
			// inputHelper are also handed to HeroAbilitiesTutorialHelper, so it works with the
			// same instances as the stage.
			List<BaseHelper> helpers = new List<BaseHelper>();
			helpers.Add(new BattleHelper(DataCenter, Logic, _guiManager));
			CameraHelper cameraHelper = new CameraHelper(DataCenter, Logic);
			helpers.Add(cameraHelper);
			helpers.Add(new GlobalMapHelper(DataCenter, Logic));
			helpers.Add(new GuiHelper(_guiManager, DataCenter, Logic, _buttonNameProcessor));
			helpers.Add(new ResourcesHelper(DataCenter, Logic));
            InputHelper inputHelper = new InputHelper(DataCenter, _tickScheduler, Logic);
            helpers.Add(inputHelper);
            var mapHelper = new MapHelper(DataCenter, Use<ITapProvider>());
            helpers.Add(mapHelper);
            helpers.Add(new SlotHelper(DataCenter, Logic));
            helpers.Add(new SlHelper(DataCenter, Logic, _guiManager));
            helpers.Add(new SkillsTutorialHelper(_guiManager, DataCenter, Logic, _skillTutorialButtonProcessor));
			helpers.Add(new HeroAbilitiesTutorialHelper(_guiManager, DataCenter, Logic, _abilityTutorialButtonProcessor, mapHelper, cameraHelper, inputHelper));
			return helpers;
		}
	}
}
