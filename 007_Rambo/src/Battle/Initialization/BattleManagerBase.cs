/*
 * Runs one battle session from loading to teardown. Init, or a subclass calling
 * BeforeSwitchingToMap and then StartQueue, builds a LoadingQueue of tasks run in order. When the
 * queue completes, HandleTasks wires up the visualizer, the battle tool, the level and the
 * location, and subscribes a per-frame Update that advances the shared State.instance clock scaled
 * by Time.timeScale. When the visualizer reports the end, _battleEndHandler either raises End
 * directly or sends the end-battle batch, shows chest rewards and an end dialog whose OK raises
 * End. Dispose undoes every step that has run so far, and the Fill/Get helpers turn battle results
 * into statistic event fields for subclasses.
 */
using Elravan.Audio;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Resources;
using Elravan.Server;
using Elravan.SharedLogic;
using Rambo.Common;
using Rambo.Fx.Chest;
using Rambo.Gui.Controllers;
using Rambo.Initialization;
using Rambo.Initialization.Tasks;
using Rambo.SharedLogic;
using Rambo.Statistic.Events;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using evtedor.battle;
using lanvetor;
using lanvetor.rambo.gameData;
using lanvetor.rambo.modules.battleModule;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;
using StringBuilder = System.Text.StringBuilder;
using Squad = evtedor.battle.Squad;
using Unit = evtedor.battle.entities.Unit;
using Rambo.Extension;

namespace Rambo.Battle.Initialization
{
    /// <summary>
    /// Subclasses supply the end-dialog setup, the start/won/lost statistic events and the battle
    /// screen entry through the abstract hooks near the end.
    /// </summary>
    public abstract class BattleManagerBase : ContainerDependent, IBattleManager, IEventSubscriber
    {
        /// <summary>
        /// Raised only from DoEndBattle, either right after the battle or from the end dialog's OK;
        /// Dispose clears its subscribers.
        /// </summary>
        public event System.Action End;
        /// <summary>
        /// Raised with the failing task's ErrorMsg when loading fails, and with a null message when
        /// the end-battle batch fails.
        /// </summary>
        public event Action<BattleManagerErrorArgs> Error;
        public event System.Action BattleCanceled;
        public event System.Action BattleStarted;
        /// <summary>
        /// Fired once with the ready visualizer when loading completes, then set to null, so
        /// handlers added after that never run.
        /// </summary>
        public event System.Action<BattleVisualizer> SwitchBattleComplete;

        protected ScreenLoading _screenLoading;

        private ScreenBattle _battleScreen;
        /// <summary>
        /// Taken in BeforeSwitchingToMap and held until OnBattleEnded or Dispose, keeping batch
        /// auto-sending off for the whole battle.
        /// </summary>
        private IDisposable _batchAutoSendDisableToken;
        private BattleVisualizer _battleVisualizer;
        private BattleTool _battleTool;
        /// <summary>
        /// Environment.TickCount at the previous Update; each frame measures real elapsed
        /// milliseconds against it.
        /// </summary>
        private int _battleSyncTime;
        private LevelEventHandler _level;
        protected LevelLocation _location;
        private LoadingQueue _queue;
        private IDisposable _globalTicksPauseToken;
        private InitBattleTask _initBattleTask;
        private IProcessingTask _endBattleBatch;
        private LoadLocationTask _loadLocationTask;
        /// <summary>
        /// Accumulated battle time, already scaled by Time.timeScale, that Update passes to
        /// State.instance.update; reset to 0 in HandleTasks.
        /// </summary>
        private int _lastSyncTyme;
        protected Defs _defs;
        protected InitState _initState;
        /// <summary>
        /// Unserialized debug battle actions captured in SendEndBattleBatch, written into the
        /// replay if the batch fails.
        /// </summary>
        private haxe.root.Array _actions;
        protected EndBattleResult _endBattleResult;
        private readonly BattleTimeManager _timeManager;
        /// <summary>
        /// Picked at setup: EndBattle on the Init path, SendEndBattleBatch on the
        /// BeforeSwitchingToMap path; OnBattleEnded calls whichever is set.
        /// </summary>
        protected Action _battleEndHandler;

        protected BattleManagerBase()
        {
            // One time manager lives for the whole manager; ChangeSpeed forwards to it, and the
            // battle screen receives it in InitBattleScreen.
            _timeManager = new BattleTimeManager(1.0f, 2.0f, 4.0f);
        }

        /// <summary>
        /// Services are resolved through Use on every access rather than cached in fields.
        /// </summary>
        protected ISharedLogic Logic
        {
            get { return Use<ISharedLogic>(); }
        }

        protected IGuiManager GuiManager
        {
            get { return Use<IGuiManager>(); }
        }

        protected IDataCenter DataCenter
        {
            get { return Use<IDataCenter>(); }
        }

        private ITransitionService TransitionService
        {
            get { return Use<ITransitionService>(); }
        }

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Init reuses an already open loading screen if there is one. It clears the map model and
        /// view and disposes the location view so the battle location can replace them. Because the
        /// end handler is EndBattle, this path never sends an end-battle batch to the server.
        /// </summary>
        public void Init(IBattleDataProvider dataProvider)
        {
            InvokeBattleStartedEvent();

            _screenLoading = GuiManager.TryGet<ScreenLoading>() ?? GuiManager.ShowScreen<ScreenLoading>();
            DataCenter.MapModel.Clear();
            DataCenter.MapView.Reset();
            DataCenter.LocationView.Dispose();
            _battleEndHandler = EndBattle;
            StartQueue(dataProvider, null);
        }

        /// <summary>
        /// Raises BattleCanceled before showing the dialog. errorId is used as a localization key.
        /// With a link, the dialog becomes a yes/no dialog whose yes button opens that URL; without
        /// one it is a plain OK dialog.
        /// </summary>
        protected SimpleDialog ShowErrorMessage(string errorId, string link = "")
        {
            if (BattleCanceled != null)
            {
                BattleCanceled();
            }

            Tracer.Log("Lock error : " + errorId);
            var simpleDialog = GuiManager.ShowDialog<SimpleDialog>();
            if (string.IsNullOrEmpty(link))
            {
                simpleDialog.InitOkDialog("lockErrorCaption".Localize(), errorId.Localize(), "ok_button".Localize());
            }
            else
            {
                simpleDialog.InitYesNoDialog("lockErrorCaption".Localize(), errorId.Localize(),
                    "update_game_button".Localize(), "cancel_button".Localize());
                simpleDialog.OnYesCallback += delegate(){Application.OpenURL(link);};
            }
            return simpleDialog;
        }

        protected void InvokeBattleStartedEvent()
        {
            if (BattleStarted != null)
            {
                BattleStarted();
            }
        }

        /// <summary>
        /// Entry path for battles that report to the server. It closes every meta-map screen that
        /// is open and always opens a fresh loading screen. It must run before StartQueue, which
        /// hands the queue to _screenLoading. Batch auto-sending stays disabled under the "battle"
        /// key until the battle ends.
        /// </summary>
        protected void BeforeSwitchingToMap()
        {
            InvokeBattleStartedEvent();

            //close meta map screens
            GuiManager.TryGet<ScreenLocal>(screen => screen.Close());
            GuiManager.TryGet<ScreenGlobal>(screen => screen.Close());
            GuiManager.TryGet<ScreenMain>(screen => screen.Close());
            GuiManager.TryGet<ScreenMine>(screen => screen.Close());
            GuiManager.TryGet<Rambo.Gui.Controllers.PreviewScreens.IScreenPreview>(screen => screen.Close());
            GuiManager.TryGet<ScreenReplay>(screen => screen.Close());
            GuiManager.TryGet<ScreenWar>(screen => screen.Close());
            GuiManager.TryGet<ScreenNpcChain>(screen => screen.Close());

            _screenLoading = GuiManager.ShowScreen<ScreenLoading>();

            _batchAutoSendDisableToken = Logic.DisableBatchAutoSending("battle");
            DataCenter.MapModel.Clear();
            DataCenter.MapView.Reset();
            DataCenter.LocationView.Dispose();
            _battleEndHandler = SendEndBattleBatch;
        }

        /// <summary>
        /// Tasks are added in dependency order, and later tasks take earlier ones as constructor
        /// inputs; for example, LoadUnitPrefabsTask reads what ExtractPreloadDataTask extracted. In
        /// FailAtFirstError mode the first failing task ends loading and OnQueueError fires. Any
        /// initial tasks run before the fixed sequence.
        /// </summary>
        protected void StartQueue(IBattleDataProvider dataProvider, params ILoadingTask[] initialTasks)
        {
            // Resource counters are reset so this load starts counting from zero.
            ResourceStorage.Instance.ClearCounters();

            _queue = new LoadingQueue(1, TaskQueueMode.FailAtFirstError);

            if (initialTasks != null)
            {
                foreach (var initialTask in initialTasks)
                {
                    _queue.Add(initialTask);
                }
            }

            var extractPreloadDataTask = new ExtractPreloadDataTask(dataProvider);
            _queue.Add(extractPreloadDataTask);

            var loadUnitPrefabsTask = new LoadUnitPrefabsTask(dataProvider, extractPreloadDataTask);
            _queue.Add(loadUnitPrefabsTask);

            var loadMapItemPrefabsTask = new LoadMapItemPrefabsTask(dataProvider);
            _queue.Add(loadMapItemPrefabsTask);

            // Needs the preload data and both prefab tasks. It is wrapped in NodeToTaskAdapter
            // because it is a node rather than an ILoadingTask.
            InitLocationEffectManagerTaskAsync initLocationEffectManager = new InitBattleEffectManagerTaskAsync(Logic, dataProvider, extractPreloadDataTask, loadUnitPrefabsTask, loadMapItemPrefabsTask, Logic.Defs);

            _queue.Add(new NodeToTaskAdapter(initLocationEffectManager));

            _loadLocationTask = new LoadLocationTask(dataProvider);
            _queue.Add(_loadLocationTask);

            // Global ticks pause once the location has loaded and stay paused for the battle. The
            // token is disposed in EndBattle, OnBatchComplete or Dispose.
            _loadLocationTask.Complete += delegate
            {
                _globalTicksPauseToken = Logic.GlobalTicks.Pause();
            };

            // Its BattleVisualizer and BattleTool outputs are read in HandleTasks once the queue
            // completes.
            _initBattleTask = new InitBattleTask(Logic, dataProvider, loadMapItemPrefabsTask, initLocationEffectManager);
            _queue.Add(_initBattleTask);

            LoadAudioTaskAsync loadAudioTaskAsync = new LoadAudioTaskAsync(RamboAudioBundleLoader.Bundle.AudioBattle);
            _queue.Add(new NodeToTaskAdapter(loadAudioTaskAsync));

            MagicTask magicTask = new MagicTask();
            _queue.Add(new NodeToTaskAdapter(magicTask));

            // The loading screen shows this queue's progress.
            _screenLoading.SetProgressProvider(_queue);

            // Handlers are attached after every task has been added and before Start, so
            // completion and errors are not missed.
            _queue.Complete += OnQueueComplete;
            _queue.Error += OnQueueError;

            _queue.Start();
        }

        public void ChangeSpeed()
        {
            _timeManager.ChangeSpeed();
        }

        /// <summary>
        /// Collects the outputs of the finished tasks. _queue is dropped first so that Dispose no
        /// longer tries to stop a completed queue.
        /// </summary>
        protected void HandleTasks()
        {

            _queue = null;

            _battleVisualizer = _initBattleTask.BattleVisualizer;
            _battleTool = _initBattleTask.BattleTool;

            // Restarting the sync time here means the first Update measures from this moment, and
            // the battle clock starts at 0.
            _battleSyncTime = Environment.TickCount;
            _lastSyncTyme = 0;
            // From here on, every frame advances State.instance; Dispose removes this
            // subscription.
            UpdateProvider.Instance.SubscribeUpdate(Update, false);


            //End handler
            _battleVisualizer.BattleEnded += OnBattleEnded;
            //Tooler
            _level = _loadLocationTask.LevelEventHandler;
            // Level events are routed to the battle tool; Dispose sets the listener back to null.
            _level.SetListener(_battleTool);

            _location = _loadLocationTask.LevelLocation;
            _location.Initialize();

            // Runs last because it needs both the loaded location and the visualizer.
            UpdateLockedArea();
        }

        /// <summary>
        /// Shows the battle screen as persistent, using the tool, the time manager and the
        /// subclass's entry.
        /// </summary>
        private void InitBattleScreen()
        {
            _battleScreen = GuiManager.ShowPersistent<ScreenBattle>();
            _battleScreen.Init(_battleTool, _timeManager, GetScreenBattleEntry());
        }

        /// <summary>
        /// HandleTasks runs first so the visualizer exists before the pause handlers and the battle
        /// screen use it. Both subscriptions pass this as the subscriber, so Release(this) in
        /// Dispose removes them.
        /// </summary>
        protected virtual void OnQueueComplete(ILoadingTask task)
        {
            HandleTasks();

            Use<IEventDispatcher>().Subscribe<ApplicationPaused>(this, OnApplicationPaused);
            Use<IEventDispatcher>().Subscribe<ApplicationResumed>(this, OnApplicationResumed);

            InitBattleScreen();

            if (_screenLoading != null)
                _screenLoading.Close();
            _screenLoading = null;

            if (SwitchBattleComplete != null)
            {
                SwitchBattleComplete(_battleVisualizer);
            }
            SwitchBattleComplete = null;

            SendBattleStartEvent();

            MusicSystem.Instance.PlayMusic(AudioLibrary.Music_battle);
        }

        /// <summary>
        /// Moves the location's "lockedArea" slot to the position the visualizer reports; nothing
        /// happens if the location or the slot is missing.
        /// </summary>
        private void UpdateLockedArea()
        {
            if (_loadLocationTask.LevelLocation != null)
            {
                Transform t = _loadLocationTask.LevelLocation.GetSlotPosition("lockedArea");
                if (t != null)
                {
                    t.position = _battleVisualizer.LockedAreaPosition;
                }
            }
        }

        /// <summary>
        /// Walks the squads by index j. Only indexes 0 to 3 have event fields, and a skipped
        /// undeployed squad keeps its index, so the squad at index 2 still fills the Squad3 fields.
        /// Levels are stored zero-based and reported plus one; for example, unitsLevel 2 at index 1
        /// sets Squad2ArmyUpgrade to 3.
        /// </summary>
        protected void FillSquadsData(BattleEventBase evt, haxe.root.Array squads, bool skipUndeployedSquads = false)
        {
            bool hasHeroBonus = false;
            var heroBonus = new StringBuilder();
            var heroAbilities = new StringBuilder();

            for (int j = 0; j < squads.length; j++)
            {
                var squad = (Squad)squads[j];

                if (skipUndeployedSquads && squad.deployed == false)
                    continue;

                string defId = squad.unitsDef.defId;
                int count = squad.unitsCount;
                int level = squad.unitsLevel + 1;
                switch (j)
                {
                    case 0:
                        evt.Squad1UnitId = defId;
                        evt.Squad1UnitAmt = count;
                        evt.Squad1ArmyUpgrade = level;
                        break;
                    case 1:
                        evt.Squad2UnitId = defId;
                        evt.Squad2UnitAmt = count;
                        evt.Squad2ArmyUpgrade = level;
                        break;
                    case 2:
                        evt.Squad3UnitId = defId;
                        evt.Squad3UnitAmt = count;
                        evt.Squad3ArmyUpgrade = level;
                        break;
                    case 3:
                        evt.Squad4UnitId = defId;
                        evt.Squad4UnitAmt = count;
                        evt.Squad4ArmyUpgrade = level;
                        break;
                }

                // A missing hero or one with no health left skips the hero fields, the talents and
                // the "/" separator for that squad.
                if (squad.hero == null || squad.hero.health <= 0)
                    continue;

                var heroId = squad.hero.def;
                var heroLevel = squad.hero.level + 1;
                var heroRank = squad.hero.fusion;

                bool needsBonus = false;
                switch (j)
                {
                    case 0:
                        evt.Squad1HeroId = heroId;
                        evt.Squad1HeroLevel = heroLevel;
                        evt.Squad1HeroRank = heroRank;
                        evt.Squad1HeroAbilities = squad.hero.heroId.StringifyHeroAbilities(Logic);
                        // GetHeroBonusData may return null, which StringBuilder.Append adds as
                        // nothing.
                        heroBonus.Append(GetHeroBonusData(squad.hero.heroId, out needsBonus));
                        break;
                    case 1:
                        evt.Squad2HeroId = heroId;
                        evt.Squad2HeroLevel = heroLevel;
                        evt.Squad2HeroRank = heroRank;
                        evt.Squad2HeroAbilities = squad.hero.heroId.StringifyHeroAbilities(Logic);
                        heroBonus.Append(GetHeroBonusData(squad.hero.heroId, out needsBonus));
                        break;
                    case 2:
                        evt.Squad3HeroId = heroId;
                        evt.Squad3HeroLevel = heroLevel;
                        evt.Squad3HeroRank = heroRank;
                        evt.Squad3HeroAbilities = squad.hero.heroId.StringifyHeroAbilities(Logic);
                        heroBonus.Append(GetHeroBonusData(squad.hero.heroId, out needsBonus));
                        break;
                    case 3:
                        evt.Squad4HeroId = heroId;
                        evt.Squad4HeroLevel = heroLevel;
                        evt.Squad4HeroRank = heroRank;
                        evt.Squad4HeroAbilities = squad.hero.heroId.StringifyHeroAbilities(Logic);
                        heroBonus.Append(GetHeroBonusData(squad.hero.heroId, out needsBonus));
                        break;
                }
                // Talents are appended for every living hero, including at indexes above 3, which
                // have no per-squad fields.
                heroAbilities.Append(squad.hero.heroId.StringifyHeroTalents(Logic));
                hasHeroBonus = hasHeroBonus || needsBonus;

                // A separator follows a living hero unless it is at the last index. For example,
                // living heroes at indexes 0 and 2 of three squads give "a/b".
                if (j < squads.length - 1)
                {
                    heroBonus.Append("/");
                    heroAbilities.Append("/");
                }
            }

            // CohortName is set only when at least one hero had a set bonus, while TalentId is
            // always set, possibly to an empty string.
            if (hasHeroBonus)
            {
                evt.CohortName = heroBonus.ToString();
            }

            evt.TalentId = heroAbilities.ToString();
        }

        /// <summary>
        /// The id must parse as an int and exist among the player's heroes. Only the first
        /// ability-set bonus is reported, as "id_rank" with the rank plus one; for example, bonus
        /// id 5 with rank 0 gives "5_1".
        /// </summary>
        private string GetHeroBonusData(string id, out bool hasBonus)
        {
            int id_i = 0;
            if (!Int32.TryParse(id, out id_i) || !Logic.Data.self.heroes.ContainsKey(id_i))
            {
                hasBonus = false;
                return null;
            }

            var abilitySetBonuses = Logic.Queries.GetHeroAbilitySetBonuses(id_i);
            if (abilitySetBonuses.Length == 0)
            {
                hasBonus = false;
                return null;
            }

            hasBonus = true;

            return string.Format("{0}_{1}", abilitySetBonuses[0].id, abilitySetBonuses[0].rank + 1);
        }

        /// <summary>
        /// With no Error subscribers, a loading failure is dropped without any other handling.
        /// </summary>
        private void OnQueueError(ILoadingTask task)
        {
            if (Error == null)
            {
                return;
            }

            var errorArgs = new BattleManagerErrorArgs(task.ErrorMsg);
            Error(errorArgs);
        }

        /// <summary>
        /// IsDisposed makes repeated calls do nothing. Events are cleared first so the teardown
        /// cannot raise End or Error. Every resource is null-checked because disposal can happen
        /// mid-load, during the battle or after it.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            End = null;
            Error = null;
            BattleCanceled = null;
            _endBattleResult = null;

            if (_batchAutoSendDisableToken != null)
            {
                _batchAutoSendDisableToken.Dispose();
                _batchAutoSendDisableToken = null;
            }
            if (_globalTicksPauseToken != null)
            {
                _globalTicksPauseToken.Dispose();
                _globalTicksPauseToken = null;
            }
            // Non-null only while loading is still in progress, because HandleTasks clears it.
            if (_queue != null)
            {
                _queue.StopImmediately();
            }
            if (_endBattleBatch != null)
            {
                _endBattleBatch.Stop();
            }

            if (_battleScreen != null)
            {
                _battleScreen.Close();
            }

            UpdateProvider.Instance.UnSubscribeUpdate(Update);

            // The shared battle state is finished only if one exists.
            if (State.instance != null)
                State.instance.done();

            if (_level != null)
            {
                _level.SetListener(null);
            }
            if (_location != null)
            {
                // Destroys the loaded location's GameObject, which HandleTasks initialized.
                Object.Destroy(_location.gameObject);
                _location = null;
            }

            var dispatcher = Use<IEventDispatcher>();
            if (dispatcher != null)
            {
                dispatcher.Release(this);
            }
            if (_battleVisualizer != null)
            {
                _battleVisualizer.BattleEnded -= OnBattleEnded;
                _battleVisualizer.Uninit();
                _battleVisualizer = null;
            }
            if (_timeManager != null)
            {
                _timeManager.Uninit();
            }

            // Removes every object created under the battle parent.
            GameObjectManager.Instance.DestroyParent(GoType.Battle);

            IsDisposed = true;
        }

        /// <summary>
        /// Called by the visualizer when the battle ends. The time manager stops first. The
        /// auto-send token is released only after the handler has run, so SendEndBattleBatch issues
        /// its end command while the disable is still held.
        /// </summary>
        private void OnBattleEnded()
        {
            if (_timeManager != null)
            {
                _timeManager.Uninit();
            }
            if (_battleEndHandler != null)
            {
                _battleEndHandler();
            }
            if (_batchAutoSendDisableToken != null)
            {
                _batchAutoSendDisableToken.Dispose();
                _batchAutoSendDisableToken = null;
            }
        }

        /// <summary>
        /// Init-path end: global ticks resume, then End is raised; the pause token was taken when
        /// the location finished loading.
        /// </summary>
        private void EndBattle()
        {
            _globalTicksPauseToken.Dispose();
            _globalTicksPauseToken = null;
            DoEndBattle();
        }

        /// <summary>
        /// Also hooked to the end dialog's OK button, so on the map path End is raised only once
        /// the player closes the dialog.
        /// </summary>
        protected virtual void DoEndBattle()
        {
            if (End != null)
            {
                End();
            }
        }

        /// <summary>
        /// Captures the debug action list for a possible replay, then sends BattleEnd with the
        /// battle time. Only inside the callback, once the reward data is stored, does it send the
        /// batch manually and attach completion handlers.
        /// </summary>
        protected void SendEndBattleBatch()
        {
            _actions = (haxe.root.Array)haxe.Unserializer.run(Logic.Queries.GetDebugBattleActions());

            Logic.Commands.BattleEnd(State.instance.time, rewardData =>
            {
                _endBattleResult = rewardData;
                _endBattleBatch = Logic.SendBatch();

                _endBattleBatch.Complete += OnBatchComplete;
                _endBattleBatch.Error += OnBatchError;
            });
        }

        /// <summary>
        /// Both handlers are detached so a later batch cannot call back into this manager. Global
        /// ticks resume, chest rewards are shown, and then the end dialog follows.
        /// </summary>
        private void OnBatchComplete(IProcessingTask sendBatchTask)
        {
            _endBattleBatch.Complete -= OnBatchComplete;
            _endBattleBatch.Error -= OnBatchError;
            _globalTicksPauseToken.Dispose();
            _globalTicksPauseToken = null;
            ShowChestResults(ShowBattleEndDialog);
        }

        /// <summary>
        /// Null chest lists are replaced with empty sequences, so the chest manager always receives
        /// sequences; callback runs after the reward display.
        /// </summary>
        private void ShowChestResults(Action callback)
        {
            var chestsIds = _endBattleResult.chests ?? Enumerable.Empty<string>();
            var chestResults = _endBattleResult.chestResults ?? Enumerable.Empty<OpenChestResult>();

            OpenChestManager chestManager = new OpenChestManager(Logic);
            chestManager.ShowCommonReward(chestsIds, chestResults, callback);
        }

        /// <summary>
        /// Because the chest display runs before this, the manager may already be disposed or the
        /// battle state gone, and then nothing is shown. Otherwise it swaps the battle screen for
        /// the end dialog and sends the won or lost event according to result.victory.
        /// </summary>
        private void ShowBattleEndDialog()
        {
            if (IsDisposed || State.instance == null)
            {
                return;
            }
            var result = State.instance.getResult();

            if (_battleScreen != null)
            {
                _battleScreen.Close();
            }
            _battleScreen = null;

            var dialog = GuiManager.ShowDialog<BattleEndDialog>();

            InitBattleEndDialog(dialog, result);

            dialog.OnOkCallback += DoEndBattle;
            dialog.ReviveButtonClicked += delegate() { TransitionService.GoToSquadStrengthen(); };

            if (result.victory)
            {
                SendBattleWonEvent();
            }
            else
            {
                SendBattleLostEvent();
            }
        }

        /// <summary>
        /// Subclass hooks: dialog contents, statistic events for start, win and loss, and the
        /// battle screen entry.
        /// </summary>
        protected abstract void InitBattleEndDialog(BattleEndDialog dialog, ProcessResult result);
        protected abstract void SendBattleStartEvent();
        protected abstract void SendBattleWonEvent();
        protected abstract void SendBattleLostEvent();
        protected abstract ScreenBattleEntry GetScreenBattleEntry();

        /// <summary>
        /// Builds UnitsLost as "losses;heroes;bombs", with one "|"-separated slot per squad id of
        /// the player, in key order. A separator is written before every slot after the first, even
        /// when a squad has no result, so positions stay aligned. For example, squad one losing 3
        /// units and its hero and squad two with no result gives "3|;1|;" followed by the bomb
        /// count.
        /// </summary>
        protected void FillBattleEndEventData(BattleEndEventBase evt, string battleId)
        {
            haxe.ds.IntMap results = State.instance.result.squads;
            var losses = new StringBuilder();
            var hero = new StringBuilder();
            bool isInitiator = false;
            var squadsIds = Logic.Data.self.squads.Keys.ToArray();
            for (int i = 0; i < squadsIds.Length; i++)
            {
                if (i > 0)
                {
                    losses.Append("|");
                    hero.Append("|");
                }

                int squadId = squadsIds[i];
                var squadResult = results.@get(squadId) as SquadResult;
                if (squadResult == null)
                    continue;

                // Unit losses are reported only if the squad started with units; otherwise the
                // slot stays empty.
                var unitLostValue = (squadResult.initialUnitHealths != null && squadResult.initialUnitHealths.length > 0) ? squadResult.losses.units.ToString() : string.Empty;
                losses.Append(unitLostValue);

                // "1" means the hero was lost and "0" that it survived; the slot is empty when the
                // squad had no hero health at the start.
                var heroLostValue = squadResult.initialHeroHealth > 0 ? ((squadResult.losses.hero != null) ? "1" : "0") : string.Empty;
                hero.Append(heroLostValue);

                // True if any squad with a result was deployed.
                isInitiator |= squadResult.deployed;
            }

            // The bomb count is the sum of spawnCounter over every non-null squad in the battle
            // state.
            int bombsLost = 0;
            haxe.root.Array squads = State.instance.squads;
            for (int i = 0; i < squads.length; i++)
            {
                if (squads[i] != null)
                    bombsLost += ((Squad)squads[i]).spawnCounter;
            }
            losses.Append(";").Append(hero).Append(";").Append(bombsLost);

            // Integer division, so an endTime of 65400 gives 65.
            evt.Duration = State.instance.endTime / 1000;
            evt.UnitsLost = losses.ToString();
            evt.IsInitiator = isInitiator;
            evt.CustomInfo1 = battleId;
        }

        /// <summary>
        /// Does nothing without an event or before the battle tool exists. Counts come from the
        /// tool by action key, with "touch" counted as FlareAmtOne, and levels come from
        /// GetActionLevel.
        /// </summary>
        protected void FillSkillData(IBattleSkillData evt)
        {
            if (evt == null) return;

            if (_battleTool == null) return;

            evt.ArtilleryAmt = _battleTool.GetActionUseCount("artillery");
            evt.EnrageAmt = _battleTool.GetActionUseCount("enrage");
            evt.FlareAmtAll = _battleTool.GetActionUseCount("flare");
            evt.FlareAmtOne = _battleTool.GetActionUseCount("touch");
            evt.FreezeAmt = _battleTool.GetActionUseCount("freeze");
            evt.MedkitAmt = _battleTool.GetActionUseCount("medkit");
            evt.NapalmAmt = _battleTool.GetActionUseCount("napalm");
            evt.ParatroopersAmt = _battleTool.GetActionUseCount("paratroops");
            evt.SmokeAmt = _battleTool.GetActionUseCount("smoke");

            evt.ArtilleryLevel = GetActionLevel("artillery");
            evt.EnrageLevel = GetActionLevel("enrage");
            evt.FlareLevel = GetActionLevel("flare");
            evt.FreezeLevel = GetActionLevel("freeze");
            evt.MedkitLevel = GetActionLevel("medkit");
            evt.NapalmLevel = GetActionLevel("napalm");
            evt.ParatrooperLevel = GetActionLevel("paratroops");
            evt.SmokeLevel = GetActionLevel("smoke");
        }

        /// <summary>
        /// Stored levels are zero-based, so a stored level of 2 returns 3; an action the player
        /// does not have returns 0.
        /// </summary>
        public int GetActionLevel(string action)
        {
            return Logic.Data.self.actions.ContainsKey(action) ? Logic.Data.self.actions[action].level + 1 : 0;
        }

        /// <summary>
        /// Only squads whose hero was lost get an entry, always true, so a missing key means the
        /// hero survived or there was none. A null squads map gives an empty dictionary.
        /// </summary>
        protected Dictionary<int, bool> GetHeroLosses(ProcessResult result)
        {
            var losses = new Dictionary<int, bool>();
            if (result.squads != null)
            {
                var it = result.squads.keys() as haxe.ds._IntMap.IntMapKeyIterator;
                while (it.hasNext())
                {
                    int squadKey = it.next();
                    SquadLosses squadLosses = ((SquadResult)result.squads.@get(squadKey)).losses;
                    if (squadLosses.hero != null)
                    {
                        losses[squadKey] = true;
                    }
                }
            }

            return losses;
        }

        /// <summary>
        /// Every squad in the result gets its unit loss count, including 0; a null squads map gives
        /// an empty dictionary.
        /// </summary>
        protected Dictionary<int, int> GetLosses(ProcessResult result)
        {
            var losses = new Dictionary<int, int>();
            if (result.squads != null)
            {
                var it = result.squads.keys() as haxe.ds._IntMap.IntMapKeyIterator;
                while (it.hasNext())
                {
                    int squadKey = it.next();
                    SquadLosses squadLosses = ((SquadResult)result.squads.@get(squadKey)).losses;
                    losses[squadKey] = squadLosses.units;
                }
            }

            return losses;
        }

        /// <summary>
        /// Serializes State.VERSION followed by an object holding defs, initial state and the
        /// captured actions. Each call overwrites replay_hx.txt under persistentDataPath/Replay,
        /// creating the folder if needed, and returns the same string for logging.
        /// </summary>
        private string SaveReplay()
        {
            var replay = new haxe.lang.DynamicObject();
            haxe.root.Reflect.setField(replay, "defs", _defs);
            haxe.root.Reflect.setField(replay, "state", _initState);
            haxe.root.Reflect.setField(replay, "batch", _actions);
            var s = new haxe.Serializer();
            s.serialize(State.VERSION);
            s.serialize(replay);
            string replayString = s.toString();

            string folderPath = Application.persistentDataPath + "/Replay";
            var info = new DirectoryInfo(folderPath);

            if (!info.Exists)
            {
                info.Create();
            }

            File.WriteAllText(folderPath + "/replay_hx.txt", replayString);

            return replayString;
        }

        /// <summary>
        /// Detaches both handlers, saves the replay and logs it, then raises Error with a null
        /// message.
        /// </summary>
        private void OnBatchError(IProcessingTask sendBatchTask)
        {
            _endBattleBatch.Complete -= OnBatchComplete;
            _endBattleBatch.Error -= OnBatchError;

            string replay = SaveReplay();
            Tracer.LogError("BATTLE REPLAY!\n" + replay);

            if (Error != null)
            {
                Error(new BattleManagerErrorArgs(null));
            }
        }

        /// <summary>
        /// Adds real elapsed milliseconds scaled by Time.timeScale to the battle clock. For
        /// example, 20 ms at scale 2 adds 40, and 15 ms at scale 0.5 adds 7 because the cast
        /// truncates.
        /// </summary>
        private void Update()
        {
            int timeDiff = Environment.TickCount - _battleSyncTime;
            _battleSyncTime = Environment.TickCount;

            _lastSyncTyme += (int)(timeDiff * Time.timeScale);
            State.instance.update(_lastSyncTyme);
        }

        /// <summary>
        /// While the application is paused, the visualizer pauses with a duration of 0.
        /// </summary>
        private void OnApplicationPaused(ApplicationPaused args)
        {
            _battleVisualizer.Pause(true, 0);
        }

        private void OnApplicationResumed(ApplicationResumed args)
        {
            // The pause length is scaled like battle time; for example, a PauseDuration of 3000 at
            // scale 2 passes 6000 to the visualizer.
            int duration = (int)(args.PauseDuration * Time.timeScale);
            _battleVisualizer.Pause(false, duration);
        }

        /// <summary>
        /// Logs each of the four squads' current health against its estimated full health, plus a
        /// total line. Unit health values are divided by 100 before logging and summing.
        /// </summary>
        public void LogAttackerSquadsHealth()
        {
            int[] unitMaxHealths = new int[4];
            int[] heroMaxHealths = new int[4];
            int[] totalHealthAll = new int[4];

            var allUnits = new List<Unit>();
            foreach (var unit in State.instance.attackers.units)
            {
                // Nulls and repeated units are skipped, keeping the first occurrence; IndexOf
                // makes this a linear search per unit.
                if (unit == null || allUnits.IndexOf(unit) > -1)
                    continue;

                allUnits.Add(unit);
            }

            List<Unit>[] units = new List<Unit>[4];
            for (int squadId = 0; squadId < 4; squadId++)
            {
                // Groups units by squad id 0 to 3; units without a squad are left out.
                units[squadId] = allUnits.Where(unit => unit.squad != null && unit.squad.id == squadId).ToList();
            }

            int totalHealthPercentage = 0;
            int totalHealth = 0;

            for (int squadId = 0; squadId < 4; squadId++)
            {
                Squad squad = (Squad)State.instance.squads[squadId];
                if (squad == null)
                    continue;

                // The starting per-unit maximum comes from the unit definition at the squad's
                // level and is raised below if a live unit's stats are higher.
                unitMaxHealths[squadId] = Logic.Defs.units[squad.unitsDef.defId].levels[squad.unitsLevel].health;

                foreach (var unit in units[squadId])
                {
                    Tracer.Log(string.Format("[Squad] count {0} {1} {2} / {3}", unit.squad.id, unit.stats.def.defId, unit.health / 100, unit.stats.health / 100));
                    totalHealthAll[squadId] += unit.health / 100;

                    if (unit.def.isHero)
                    {
                        heroMaxHealths[unit.squad.id] = unit.stats.health / 100;
                        Tracer.Log(string.Format("[Squad] {0}, Hero {1} max hp {2}", unit.squad.id, unit.stats.def.defId, unit.stats.health / 100));
                    }
                    else if (unit.stats.health / 100 > unitMaxHealths[unit.squad.id])
                    {
                        unitMaxHealths[unit.squad.id] = unit.stats.health / 100;
                        Tracer.Log(string.Format("[Squad] {0}, Unit {1} max hp {2}", unit.squad.id, unit.stats.def.defId, unit.stats.health / 100));
                    }
                }

                // Full health is the hero maximum plus the per-unit maximum times the unit count;
                // for example, hero 50 plus 20 times 5 units gives 150.
                int totalUnitHealth = unitMaxHealths[squadId] * squad.unitsCount;
                int squadTotalHealth = heroMaxHealths[squadId] + totalUnitHealth;

                totalHealthPercentage += totalHealthAll[squadId];
                totalHealth += squadTotalHealth;

                // Squads with zero full health skip the percentage line so it never divides by
                // zero; the total line below is guarded the same way.
                if (squadTotalHealth == 0)
                    continue;

                Tracer.Log(string.Format("Squad {0}: {1} units, {2}/{3} {4}%", squadId, squad.unitsCount, totalHealthAll[squadId], squadTotalHealth, 100 * totalHealthAll[squadId] / squadTotalHealth));
            }

            if (totalHealth == 0)
                return;

            Tracer.Log(string.Format("[Squad] total: {0}/{1} {2}%", totalHealthPercentage, totalHealth, 100 * totalHealthPercentage / totalHealth));
        }
    }
}
