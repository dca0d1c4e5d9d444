/*
 * Drives the main in-game HUD: player name, level and experience bar, battle rating, resource
 * bars, free builders, shield timer and the offer indicator row. It also runs two slide-out side
 * panels, battle reports and tasks. Init must run first: it fills the resource map, subscribes to
 * player, map, tutorial, clan, camera and GUI-stack events, and builds the indicator container and
 * its indicators. OnDispose detaches those same handlers and disposes the helper controllers.
 * Resource bars are refreshed together by UpdateResourcesProgress whenever the clan or its perks
 * change. The panels slide through coroutines, except at Low graphics quality, where they jump to
 * their final position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Elravan.Utils;
using Elravan.Log;
using Elravan.Gui;
using Elravan.EditorShared;
using Rambo.Ads;
using Rambo.Common;
using Rambo.Gui.Controllers.BattleReports;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Elements.Tooltips;
using Rambo.Gui.Controllers.PreviewScreens;
using Rambo.Gui.Controllers.Indicators;
using Rambo.Gui.Controllers.Inbox;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Models;
using Rambo.Scenarios;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Rambo.Views.Common;
using lanvetor;
using lanvetor.rambo.battleReport;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Rambo.Clan;
using Elravan;
using Elravan.Common;
using Elravan.EditorShared.Logger;
using Elravan.Rambo.Resources;
using Elravan.SharedLogic;
using Debug = UnityEngine.Debug;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/ScreenMain")]
    public class ScreenMain : GuiController
    {
        /// <summary>
        /// Sibling position the indicator container gets under the parent of the second offers row,
        /// so it sits in a fixed slot among its siblings.
        /// </summary>
        private const int _indicatorsRowSiblingIndex = 3;
        /// <summary>
        /// Resource id to progress bar, filled once in InitValues with six entries. The builders
        /// bar is not in this map; build-thread events drive it instead.
        /// </summary>
        private readonly Dictionary<string, ProgresBase> _resources = new Dictionary<string, ProgresBase>();

        [SerializeField] private Button _addButton;
        [SerializeField] private Button _addRealButton;
        [SerializeField] private Button _addBuildersButton;
        [SerializeField] private Button _addShieldButton;
        
        [SerializeField] private GameObject _addObject;
        [SerializeField] private GameObject _addRealObject;
        [SerializeField] private GameObject _addBuildersObject;
        [SerializeField] private GameObject _addShieldObject;
        /// <summary>
        /// Objects hidden while the game state is our own mine, and destroyed in OnDispose.
        /// </summary>
        [SerializeField] private GameObject[] _mineRestrictionObjects = new GameObject[0];
        
        [SerializeField] private Text _levelLabel;
        [SerializeField] private Button _levelButton;
        
        [SerializeField] private Text _fpsLabel;

        [SerializeField] private StagedProgressBar _exp;
        [SerializeField] private ProgresBase _real;
        [SerializeField] private ProgresBase _builders;
        [SerializeField] private ProgresBase _product;
        [SerializeField] private ProgresBase _wood;
        [SerializeField] private ProgresBase _iron;
        [SerializeField] private ProgresBase _stone;
        [SerializeField] private ProgresBase _bucks;
        [SerializeField] private LevelTooltip _levelTooltip;
        [SerializeField] private ResourceTooltip _resourceTooltip;
        [SerializeField] private SimpleTooltip _ratingTooltip;
        [SerializeField] private Text _shieldStatusText;
        
        [SerializeField] private GameObject _ratingObject;
        [SerializeField] private Text _rating;

        [SerializeField] private RectTransform _battleReportsContainer;
        [SerializeField] private GameObject _battleReportsPrefab;
        [SerializeField] private StretchCounter _battleReportsCounter;
        
        [SerializeField] private RectTransform _tasksContainer;
        
        [SerializeField] private Text _nameText;
        [SerializeField] private GameObject _secondOffersRow;

        [SerializeField] private Material _glowClanWarMaterial;

        [SerializeField] private Sprite _previewExpSprite;

        [SerializeField] private GameObject _offerwall;

        public event Action OnInfoPanelOpen;

        public BaseIndicatorContainer indicatorsCollection { get { return _indicatorContainer; } }

        [SerializeField] private TaskListMediator _taskList;
        public TaskListMediator TaskList { get { return _taskList; } }

        [SerializeField] private SpritesMap _sprites;

        [SerializeField] private GameObject _battleReportsMask;
        [SerializeField] private GameObject _tasksMask;

        /// <summary>
        /// Created in Init as either a swiping or a one-line container, depending on a definitions
        /// flag.
        /// </summary>
        private BaseIndicatorContainer _indicatorContainer;
        /// <summary>
        /// Guards InitValues so its event subscriptions are made only once; later calls just
        /// refresh the bars.
        /// </summary>
        private bool _isValuesInited = false;

        private Tooltip[] _tooltips;
        /// <summary>
        /// Looks up every Tooltip under this screen, inactive ones included, on first access and
        /// caches the array. OnDispose destroys them only if this getter has run.
        /// </summary>
        private Tooltip[] Tooltips
        {
            get
            {
                _tooltips = _tooltips ?? GetComponentsInChildren<Tooltip>(true);
                return _tooltips;
            }
        }

        private bool _subcribeOnClanPerkChange;
        /// <summary>
        /// The clan instance whose perk events are attached. Detaching through this field reaches
        /// the instance that was subscribed, even after _logic.Clan points to another clan.
        /// </summary>
        private ClanData _subscribedClan;

        private SaleIndicatorsController _saleIndicatorsController = null;
        private InboxIndicatorsController _inboxIndicatorsController = null;
        private AdWatcher _adWatcher;
        private IndicatorViewFactory _indicatorViewFactory = null;

        /// <summary>
        /// First call: registers the six resource bars, builds the experience stages, subscribes to
        /// player-model and battle-report events, then pushes current values into the widgets.
        /// Later calls only refresh resource bars.
        /// </summary>
        private void InitValues()
        {
            if (_isValuesInited)
            {
                UpdateResourcesProgress();
                return;
            }

            _resources.Clear();
            _resources.Add("product", _product);
            _resources.Add("bucks", _bucks);
            _resources.Add("wood", _wood);
            _resources.Add("stone", _stone);
            _resources.Add("iron", _iron);
            _resources.Add("real", _real);

            // Stage thresholds start at 0, then take each player level's exp in table order. For a
            // table with exp 100 and 250 the stages are [0, 100, 250].
            var expLevels = new List<int>() {0};
            foreach (var expLevelDef in _logic.Defs.playerLevelsTable)
                expLevels.Add(expLevelDef.exp);
            _exp.SetCapacityStages(expLevels.ToArray());
            
            // When the bar crosses a stage, the stage index becomes the displayed level through
            // OnLvlChanged.
            _exp.OnStageCapacityChanged += OnProgressBarLevelChanged;

            _dataCenter.PlayerModel.ResourceChanged += OnResourceChanged;
            _dataCenter.PlayerModel.NameChanged += InitName;
            _dataCenter.PlayerModel.ExpChanged += OnExpChanged;
            _dataCenter.PlayerModel.RatingChanged += OnRatingChanged;
            _dataCenter.PlayerModel.ResourceLimitChanged += OnResourceLimitChanged;

            _dataCenter.BattleReportsManager.ReportsCountChanged += UpdateNewBattleReportsCount;

            OnLvlChanged(_dataCenter.PlayerModel.Level);
            _exp.SetValue(_dataCenter.PlayerModel.Experience,false);
            OnRatingChanged(_dataCenter.PlayerModel.BattleRating);
            UpdateNewBattleReportsCount();
            UpdateResourcesProgress();

            _isValuesInited = true;
        }

        public void TryShowMissionTooltipByQuestId(string questId)
        {
            _taskList.TryShowMissionByQuestId(questId);
        }

        /// <summary>
        /// Shows a bar only when its id is in the player's available resources. "real" is always
        /// shown, as long as the available list is not null; a null list hides every bar. Visible
        /// bars get capacity and value from the player model.
        /// </summary>
        private void UpdateResourcesProgress()
        {
            // The keys are copied into an array first, and the loop walks that copy.
            var iterator = new string[_resources.Count];
            _resources.Keys.CopyTo(iterator, 0);

            var availableResources = _dataCenter.PlayerModel.GetAvailableResources();

            foreach (var id in iterator)
            {
                var progres = _resources[id];
                if (availableResources != null && (availableResources.Contains(id) || id == "real"))
                {
                    progres.gameObject.SetActive(true);
                    progres.SetCapacity(_dataCenter.PlayerModel.GetCapacity(id));
                    progres.SetValue(_dataCenter.PlayerModel.GetResource(id), true);
                }
                else
                    progres.gameObject.SetActive(false);
                
            }
        }

        /// <summary>
        /// In preview, shows the given name, disables the level button and swaps in the preview exp
        /// sprite. Otherwise it restores the player's own name, rating and cached level.
        /// </summary>
        public void SetPreviewMode(bool isPreview, string userName, int? level, int? rating)
        {
            InitName(isPreview ? userName : _dataCenter.PlayerModel.Name);
            if (!isPreview)
            {
                _levelButton.enabled = true;
                OnRatingChanged(_dataCenter.PlayerModel.BattleRating);
            }
            else
            { 
                _levelButton.enabled = false;
            }
            _exp.SetImage(isPreview ? _previewExpSprite : null);
            // The level is zero-based, so it is shown plus one: preview level 4 displays "5", and
            // a null preview level leaves the label empty. Outside preview the cached _curLevel is
            // used.
            _levelLabel.text = isPreview ? level.HasValue ? (level.Value + 1).ToString() : string.Empty : (_curLevel + 1).ToString();
            // Rating stays visible outside preview, and inside preview only if a rating was
            // passed. A passed rating overwrites the text in either mode.
            _ratingObject.SetActive(!isPreview || rating.HasValue);
            if (rating.HasValue)
            {
                _rating.text = rating.Value.ToString();
            }
        }

        /// <summary>
        /// Skips a null collection and null entries, which includes Unity objects that have already
        /// been destroyed.
        /// </summary>
        private void EnableObjects(IEnumerable<GameObject> objects, bool enable)
        {
            if (objects == null) return;
            foreach (var currObject in objects)
            {
                if (currObject != null)
                {
                    currObject.SetActive(enable);
                }
            }
        }

        /// <summary>
        /// Also serves as the PlayerModel.NameChanged handler.
        /// </summary>
        private void InitName(string userName)
        {
            _nameText.text = userName;
        }

        /// <summary>
        /// Attaches perk handlers to the current clan. It does nothing when there is no clan or the
        /// guard flag is set.
        /// </summary>
        private void SubscribeOnClanPerkChange()
        {
            if (_logic.Clan == null || _subcribeOnClanPerkChange) return;
            _subscribedClan = _logic.Clan;
            _subscribedClan.perkGradeResearchChanged += OnPerkGradeResearchChanged;
            _subscribedClan.perksTreesChanged += OnPerksTreesChanged;

        }

        /// <summary>
        /// Detaches from the clan recorded at subscribe time and clears the record, so the next
        /// subscribe can attach to a new clan.
        /// </summary>
        private void UnsubscribeOnClanPerkChange()
        {
            if (_logic.Clan == null || _subscribedClan == null) return;
            _subscribedClan.perkGradeResearchChanged -= OnPerkGradeResearchChanged;
            _subscribedClan.perksTreesChanged -= OnPerksTreesChanged;

            _subscribedClan = null;
            _subcribeOnClanPerkChange = false;
        }

        /// <summary>
        /// Perk changes can alter which resources are available and their capacities, so every bar
        /// is refreshed.
        /// </summary>
        private void OnPerksTreesChanged(DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>> tree)
        {
            UpdateResourcesProgress();
        }

        private void OnPerkGradeResearchChanged(PerkGradeResearch perkGradeResearch)
        {
            UpdateResourcesProgress();
        }

        /// <summary>
        /// Order matters. Values and the resource map come first, then the indicator container and
        /// factory, then event wiring, then the first UpdateView. The task list, ad watcher and
        /// indicators follow, and PostInit runs last. Several events are removed before they are
        /// added, so a repeated Init does not double those handlers.
        /// </summary>
        public void Init()
        {
            InitName(_dataCenter.PlayerModel.Name);
            SubscribeOnClanPerkChange();

            InitValues();
            _indicatorViewFactory = new IndicatorViewFactory();
            ShareContainer(_indicatorViewFactory);
            _indicatorContainer = _dataCenter.Defs.commonVariables.useSwipingIndicators
                ? _guiManager.ShowComponent<SwipingContainer>(_secondOffersRow.transform.parent)
                : _guiManager.ShowComponent<OneLineContainer>(_secondOffersRow.transform.parent);
            _indicatorContainer.transform.SetSiblingIndex(_indicatorsRowSiblingIndex);
            _indicatorViewFactory.SetIndicatorsContainer(_indicatorContainer);
            _dataCenter.Tutorial.TutorStageStarted -= UpdateView;
            _dataCenter.Tutorial.TutorStageStarted += UpdateView;
            _dataCenter.Tutorial.TutorStageDone -= UpdateView;
            _dataCenter.Tutorial.TutorStageDone += UpdateView;
            _dataCenter.MapModel.OnMapModelInited -= OnMapModelInited;
            _dataCenter.MapModel.OnMapModelInited += OnMapModelInited;
            _dataCenter.MapModel.BuildThreadsChanged -= OnBuildThreadsChanged;
            _dataCenter.MapModel.BuildThreadsChanged += OnBuildThreadsChanged;
            // Primes the builders bar right away. The handler ignores both arguments, so -1 and
            // null are placeholders.
            OnBuildThreadsChanged(-1, null);

            _levelTooltip.gameObject.SetActive(false);
            _resourceTooltip.gameObject.SetActive(false);
            _ratingTooltip.gameObject.SetActive(false);

            // Runs before _adWatcher is created below. That is why UpdateOfferwallButton checks it
            // for null.
            UpdateView();

            _logic.ClanChanged += OnClanChanged;
            // Called directly so bars and perk subscriptions match the clan that is already set.
            OnClanChanged(_logic.Clan);

            _taskList.Init(_dataCenter, _logic, _guiManager, this.Use<ITransitionService>(), this.Use<IScenarioService>(), this);

            _logic.VideoRewardReceived -= OnLogicOnVideoRewardReceived;
            _logic.VideoRewardReceived += OnLogicOnVideoRewardReceived;
            
            // Dragging either the island camera or the global-map camera closes the open side
            // panels.
            CameraManager.Instance.GetCamera(CameraType.LocalIsland).DragStarted += CloseInfoPanels;
            CameraManager.Instance.GetCamera(CameraType.GlobalMap).DragStarted += CloseInfoPanels;

            // The watcher calls UpdateOfferwallButton when availability changes; the direct call
            // sets the initial state.
            _adWatcher = new AdWatcher(AdsManager.AdPlacements.MainScreenOfferwall, UpdateOfferwallButton);
            UpdateOfferwallButton();

            _fpsLabel.gameObject.SetActive(false);
            _guiManager.OnGuiStackChanged += OnGuiStackChanged;
            _dataCenter.BuffModel.OnBuffChanged += OnBuffChanged;

            InitIndicators();
            PostInit();
        }

        /// <summary>
        /// Creates the indicator controllers and icons through the shared factory. It makes one
        /// competition icon per competition model and one icon of each other kind. Both controllers
        /// are disposed in OnDispose.
        /// </summary>
        private void InitIndicators()
        {
            _saleIndicatorsController = new SaleIndicatorsController(_indicatorViewFactory, ViewModel, _dataCenter, _logic, _guiManager);
            _saleIndicatorsController.Launch();

            _inboxIndicatorsController = new InboxIndicatorsController(_indicatorViewFactory, _dataCenter, _logic);
            _inboxIndicatorsController.Launch();

            foreach (var competitionModel in _dataCenter.CompetitionsModel)
            {
                var competitionIndicatorView = _indicatorViewFactory.CreateIcon<CompetitionIndicatorView>();
                competitionIndicatorView.ViewModel.Initialize(competitionModel.Id);
            }

            _indicatorViewFactory.CreateIcon<PiggyBankIndicatorView>();
            _indicatorViewFactory.CreateIcon<ClanHeadhuntingIndicatorView>();
            _indicatorViewFactory.CreateIcon<GiftIndicatorView>();
            _indicatorViewFactory.CreateIcon<NpcChainIndicatorView>();
            _indicatorViewFactory.CreateIcon<ClanWarIndicatorView>();
            _indicatorViewFactory.CreateIcon<InformersIndicatorView>();
        }

        /// <summary>
        /// Shows a message only for rewards whose ad content option has placement type
        /// "BuildingSpeedup". The speedup span is treated as milliseconds and formatted as a
        /// duration.
        /// </summary>
        private void OnLogicOnVideoRewardReceived(VideoRewardReceivedData videoRewardReceivedData)
        {
            var adContentOption = _logic.Defs.ads.adContentOptions.FirstOrDefault(a => a.id == videoRewardReceivedData.adContentId);
            if (adContentOption != null && adContentOption.placementType == "BuildingSpeedup")
            {
                _guiManager.ShowMessage("building_speedup_complete".Localize(
                    ((long)videoRewardReceivedData.speedupTimeSpan.Value).MsToFormatedString()));
            }
        }

        /// <summary>
        /// Resets the effect on each listed bar, then applies the glow material. Keys with no bar
        /// are ignored. Each call starts its own reset coroutine, and the first one to finish
        /// clears the glow from every bar.
        /// </summary>
        public void HiglightResources(Dictionary<string, int> resources)
        {
            foreach (var key in resources.Keys)
            {
                if (_resources.ContainsKey(key))
                {
                    Rambo.Utils.GuiEffect.GuiEffect.Reset(_resources[key].gameObject, this);

                    Rambo.Utils.GuiEffect.GuiEffect.SetCustomMaterial(_resources[key].gameObject, this, _glowClanWarMaterial);
                }
            }
            StartCoroutine(ResetResourcesHiglight());
        }

        private float _resHighlightDuration = 5;
        /// <summary>
        /// Waits the highlight duration, then resets all bars. The null checks cover the screen
        /// being destroyed during the wait, since Unity destroyed objects compare equal to null.
        /// </summary>
        IEnumerator ResetResourcesHiglight()
        {
            yield return new WaitForSeconds(_resHighlightDuration);
            if (this  != null && gameObject  != null && _resources != null)
                foreach(var key in _resources.Keys)
                {
                    Rambo.Utils.GuiEffect.GuiEffect.Reset(_resources[key].gameObject, this);
                }
        }

        /// <summary>
        /// Refreshes the bars and moves the perk subscriptions from the old clan to the new one.
        /// </summary>
        private void OnClanChanged(ClanData clanData)
        {
            UpdateResourcesProgress();
            UnsubscribeOnClanPerkChange();
            SubscribeOnClanPerkChange();
        }

        /// <summary>
        /// Public entry that repeats PostInit. PostInit removes its tutorial handler before adding
        /// it and restarts the shield timer, so running it again does not stack work.
        /// </summary>
        public void OnInitializerDone()
        {
            PostInit();
        }

        private void PostInit()
        {
            if (_dataCenter.Tutorial != null)
            {
                _dataCenter.Tutorial.OnDialogShow -= OnTutorialDialogShow;
                _dataCenter.Tutorial.OnDialogShow += OnTutorialDialogShow;
            }

            InitShieldStatus();
        }

        /// <summary>
        /// Starts at -1, so the first OnLvlChanged, even for level 0, updates the label.
        /// </summary>
        private int _curLevel = -1;

        /// <summary>
        /// Re-evaluates which HUD parts fit the current game state. The purchase button shows on
        /// the primary owned location, the global map or our mine. Premium and shield buttons hide
        /// during a fight. The builders bar shows only on the primary location. It also runs on
        /// every tutorial stage start and finish.
        /// </summary>
        public void UpdateView()
        {
            var isFight = GameStateTools.IsFight(GameStateManager.GameState);
            var isLocation = GameStateTools.IsLocation(GameStateManager.GameState);
            var isPrimary = isLocation && _dataCenter.MapModel.IsPrimaryOwnedMap();
            var isGlobalMap = GameStateTools.IsGlobalMap(GameStateManager.GameState);
            var isOurMine = GameStateTools.IsOurMine(GameStateManager.GameState);

            EnableObjects(_mineRestrictionObjects, !isOurMine);
            _addObject.SetActive(isPrimary || isGlobalMap || isOurMine);
            _addRealObject.SetActive(!isFight);
            _addShieldObject.SetActive(!isFight);
            _builders.gameObject.SetActive(isPrimary);

            UpdateBuildersButton();

            UpdateOfferwallButton();
        }

        /// <summary>
        /// Hides the second offers row while the hero-select, market or contracts screen is
        /// present. The early return covers calls after this screen has been destroyed.
        /// </summary>
        private void CheckOffersRowActivity()
        {
            if (this == null || gameObject == null || _guiManager == null)
            {
                return;
            }
            bool rowIsVisible = _guiManager.TryGet<ScreenHeroSelect>() == null &&
                _guiManager.TryGet<ScreenMarket>() == null && _guiManager.TryGet<ScreenContracts>() == null;
            _secondOffersRow.SetActive(rowIsVisible);
        }
        
        /// <summary>
        /// Re-attaches the build-thread handler after the map model re-initialises, then refreshes
        /// the builders bar from the new model.
        /// </summary>
        private void OnMapModelInited()
        {
            _dataCenter.MapModel.BuildThreadsChanged -= OnBuildThreadsChanged;
            _dataCenter.MapModel.BuildThreadsChanged += OnBuildThreadsChanged;
            OnBuildThreadsChanged(-1, null);
        }

        /// <summary>
        /// The button is clickable only in a location state, and only when the first builders base
        /// found reports it can be upgraded.
        /// </summary>
        private void UpdateBuildersButton()
        {
            var builders = _dataCenter.MapModel.GetMapItems<BuildersBaseModel>();
            _addBuildersButton.interactable =
                builders != null && builders.Count > 0 && builders[0].IsUpgradable &&
                (GameStateTools.IsLocation(GameStateManager.GameState));
        }

        private bool IsPrimaryLocation()
        {
            return GameStateTools.IsLocation(GameStateManager.GameState) && _dataCenter.MapModel.IsPrimaryOwnedMap();
        }

        /// <summary>
        /// Opens the first inbox message that carries a reward, and throws if there is none.
        /// </summary>
        public void OnGiftPressed()
        {
            var message = _dataCenter.InboxModel.GetItems().FirstOrDefault(i => i.reward != null);
            if (message == null)
                throw new Exception("No reward with gift found");
            _guiManager.ShowDialog<InboxWindow>().Init(message.id);
        }

        /// <summary>
        /// With an active clan war it opens the clan global map. A member whose role can manage
        /// wars gets a dialog where yes starts clan matchmaking and no stops it. Everyone else goes
        /// to our carrier.
        /// </summary>
        public void OnClanWarPressed()
        {
            ClanMemberRole role = ClanMemberRole.Create(_logic.Data.self.clanRole);

            if (_logic.Clan.war != null)
            {
                GameStateManager.OpenClanGlobalMap();
            } else if (role.CanManageWar())
            {
                SimpleDialog dialog = _guiManager.ShowDialog<SimpleDialog>();
                dialog.InitYesNoDialog(
                    "clan_war_challenge".Localize(),
                    "clan_message_clan_war_invite".Localize(),
                    "chat_button_accept".Localize(),
                    "chat_button_decline".Localize());
                dialog.OnYesCallback += () => { _logic.ServerCommands.StartClanMatchmaking(); };
                dialog.OnNoCallback += () => { _logic.ServerCommands.StopClanMatchmaking(); };
            } else
            {
                GameStateManager.GoToOurCarrier();
            }
        }

        /// <summary>
        /// Disposes the tick and clears the caller's field through the ref, so a second call does
        /// nothing.
        /// </summary>
        private void DisposeTick(ref ITickEvent tick)
        {
            if (tick == null) return;

            tick.Dispose();
            tick = null;
        }

        /// <summary>
        /// Returns the id of the first inbox message whose typeValueId matches the definition id,
        /// or null when none does.
        /// </summary>
        private string FindRelatedInboxItemId(string defId)
        {
            var inboxMessage = _dataCenter.InboxModel.GetItems().FirstOrDefault(data => data.typeValueId == defId);
            return inboxMessage == null ? null : inboxMessage.id;
        }

        /// <summary>
        /// Undoes Init and InitValues: detaches every handler, disposes the helper controllers and
        /// task list, and destroys the mine-restriction objects and cached tooltips. Cameras are
        /// null-checked because a camera may be missing at teardown.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            UnsubscribeOnClanPerkChange();
            _guiManager.OnGuiStackChanged -= OnGuiStackChanged;
            _dataCenter.BuffModel.OnBuffChanged -= OnBuffChanged;

            if (_dataCenter.Tutorial != null)
            {
                _dataCenter.Tutorial.OnDialogShow -= OnTutorialDialogShow;
            }

            OnInfoPanelOpen = null;

            if (_dataCenter.BattleReportsManager != null)
            {
                _dataCenter.BattleReportsManager.ReportsCountChanged -= UpdateNewBattleReportsCount;
            }

            _logic.ClanChanged -= OnClanChanged;
            _logic.VideoRewardReceived -= OnLogicOnVideoRewardReceived;

            _dataCenter.PlayerModel.ResourceChanged -= OnResourceChanged;
            _dataCenter.PlayerModel.NameChanged -= InitName;
            _dataCenter.PlayerModel.ExpChanged -= OnExpChanged;
            _dataCenter.PlayerModel.RatingChanged -= OnRatingChanged;
            _dataCenter.PlayerModel.ResourceLimitChanged -= OnResourceLimitChanged;

            _dataCenter.MapModel.OnMapModelInited -= OnMapModelInited;
            _dataCenter.MapModel.BuildThreadsChanged -= OnBuildThreadsChanged;

            _dataCenter.Tutorial.TutorStageStarted -= UpdateView;
            _dataCenter.Tutorial.TutorStageDone -= UpdateView;

            _saleIndicatorsController.Dispose();
            _inboxIndicatorsController.Dispose();
            _taskList.Dispose();

            if (_mineRestrictionObjects != null)
            {
                for (var i = 0; i < _mineRestrictionObjects.Length; i++)
                {
                    var currObject = _mineRestrictionObjects[i];
                    if (currObject != null)
                    {
                        Destroy(currObject);
                        currObject = null;
                    }
                }
                _mineRestrictionObjects = null;
            }

            var camera = CameraManager.Instance.GetCamera(CameraType.LocalIsland);
            if (camera != null)
            {
                camera.DragStarted -= CloseInfoPanels;
            }
            camera = CameraManager.Instance.GetCamera(CameraType.GlobalMap);
            if (camera != null)
            {
                camera.DragStarted -= CloseInfoPanels;
            }

            _exp.OnStageCapacityChanged -= OnProgressBarLevelChanged;

            _resources.Clear();

            if (_tooltips != null)
            {
                for (var i = 0; i < _tooltips.Length; i++)
                {
                    Destroy(_tooltips[i].gameObject);
                }
                _tooltips = null;
            }

            _adWatcher.Dispose();
        }

        /// <summary>
        /// Capacity comes from the logic query rather than the event value, and the bar is forced
        /// visible even if it was hidden as unavailable.
        /// </summary>
        private void OnResourceLimitChanged(string id, int val)
        {
            if (_resources.ContainsKey(id))
            {
                _resources[id].gameObject.SetActive(true);
                _resources[id].SetCapacity(_logic.Queries.GetPlayerResourceLimit(id));
                _resources[id].SetValue(_dataCenter.PlayerModel.GetResource(id), false);
            }
        }

        /// <summary>
        /// Skips repeat values. Otherwise it shows the zero-based level plus one and caches it for
        /// SetPreviewMode.
        /// </summary>
        private void OnLvlChanged(int lvl)
        {
            if (_curLevel == lvl) return;
            _levelLabel.text = string.Format("{0}", lvl + 1);
            _curLevel = lvl;
        }

        private void OnExpChanged(int exp)
        {
            _exp.SetValue(exp, true);
        }

        private void OnRatingChanged(int rating)
        {
            _rating.text = rating.ToString();
        }

        /// <summary>
        /// Uses the single-argument SetValue; unknown ids are ignored.
        /// </summary>
        private void OnResourceChanged(string id, int val)
        {
            if (_resources.ContainsKey(id))
            {
                _resources[id].SetValue(val);
            }
        }

        /// <summary>
        /// The bar shows free builders. With 3 max threads and 1 in use, capacity is 3 and value is
        /// 2.
        /// </summary>
        private void OnBuildThreadsChanged(int itemId, IMapItemModel model)
        {
            _builders.SetCapacity(_dataCenter.MapModel.MaxBuildThreads);
            _builders.SetValue(_dataCenter.MapModel.MaxBuildThreads - _dataCenter.MapModel.CurrentBuildThreads);
            UpdateBuildersButton();
        }

        private void OnCompetitionIndicatorActiveChanged(IIndicatorView view, bool avtive)
        {
            CheckOffersRowActivity();
        }

        /// <summary>
        /// Opens the premium market on the purchasable in-app definition chosen from the logic.
        /// </summary>
        public void OnAddRealsClicked()
        {
            var screen = _guiManager.TryGetOrCreate<ScreenPlayerMarket>();
            SetupMarketScreenCloseCallback(screen);
            screen.Init(MarketType.Premium, global::DefTools.GetPurchasableInAppDefId(_logic));
        }

        public void OnAddShieldsClicked()
        {
            var screen = _guiManager.TryGetOrCreate<ScreenPlayerMarket>();
            SetupMarketScreenCloseCallback(screen);
            screen.Init(MarketType.Premium, "shield");
        }

        /// <summary>
        /// In a preview game state, closing the market shows the last preview screen again and
        /// reinitialises its view model, so the preview reappears with fresh data.
        /// </summary>
        private void SetupMarketScreenCloseCallback(ScreenPlayerMarket screen)
        {
            if (GameStateTools.IsPreview(GameStateManager.GameState))
            {
                screen.CloseCallback += delegate
                {
                    Type lastPreviewScreenType = GameStateManager.LastScreenPreviewType;
                    var previewScreen = _guiManager.Show(lastPreviewScreenType);
                    (previewScreen.GetViewModel() as ScreenPreviewViewModel).Reinit();
                };
            }
        }

        /// <summary>
        /// Opens the builders-base market page only when the first builders base can be upgraded.
        /// It logs a warning when no builders base exists.
        /// </summary>
        public void OnAddBuildersClicked()
        {
            var builders = _dataCenter.MapModel.GetMapItems<BuildersBaseModel>();
            if (builders != null && builders.Count > 0)
            {
                if (builders[0].IsUpgradable)
                {
                    _guiManager.TryGetOrCreate<ScreenPlayerMarket>().Init(MarketType.Premium, "buildersBase");
                }
            }
            else
            {
                Tracer.LogWarning("Builders base hasn't been found!", TagType.SHARED);
            }
        }

        /// <summary>
        /// Shows experience relative to the current level. With experience 350, current-level
        /// experience 250 and next-level experience 500, the tooltip gets level+1, 100 and 250.
        /// </summary>
        public void OnLevelClicked()
        {
            HideAllTooltips();
            _levelTooltip.Init(_dataCenter.PlayerModel.Level + 1, _dataCenter.PlayerModel.Experience - _dataCenter.PlayerModel.CurLevelExperience,
                _dataCenter.PlayerModel.NextLevelExperience - _dataCenter.PlayerModel.CurLevelExperience);
        }

        /// <summary>
        /// Toggles the rating tooltip. A second click hides it only if it is still active, because
        /// another tooltip may have replaced it.
        /// </summary>
        public void OnRatingClicked()
        {
            if (_ratingTooltipShown && _ratingTooltip.gameObject.activeInHierarchy)
            {
                HideAllTooltips();
            }
            else
            {
                HideAllTooltips();
                _ratingTooltip.Init("rating".Localize(), "rating_tooltip_label".Localize());
                _ratingTooltipShown = true;
            }
        }

        /// <summary>
        /// Hides every cached tooltip and clears both "which tooltip is showing" markers.
        /// </summary>
        private void HideAllTooltips()
        {
            foreach (var tooltip in Tooltips)
            {
                tooltip.gameObject.SetActive(false);
            }
            _ratingTooltipShown = false;
            _curTooltipRes = null;
        }

        private bool _ratingTooltipShown = false;
        private string _curTooltipRes;

        /// <summary>
        /// A second click on the same resource hides its tooltip. Another known resource switches
        /// the tooltip to it, keeping the tooltip's own y and moving its x to that bar. Unknown
        /// types are ignored.
        /// </summary>
        public void OnResourceClicked(string type)
        {
            if (_resourceTooltip.gameObject.activeInHierarchy && _curTooltipRes == type)
                HideAllTooltips();
            else if (_resources.ContainsKey(type))
            {
                HideAllTooltips();

                var resourceProgres = _resources[type];
                new PlayerResourceTooltipInitializer(this, type).Initialize(_resourceTooltip);
                _resourceTooltip.transform.localPosition = new Vector3(
                    resourceProgres.transform.localPosition.x, _resourceTooltip.transform.localPosition.y);
                _curTooltipRes = type;
            }
        }

        private IEnumerator _updateShieldStatusTimer;
        /// <summary>
        /// Stops any running countdown first. With shield time left it shows the time and refreshes
        /// the text every second from the buff model; otherwise it shows the no-shield text.
        /// </summary>
        public void InitShieldStatus()
        {
            this.StopBehaviourTimer(ref _updateShieldStatusTimer);
            var shieldTimeLeft = _dataCenter.BuffModel.GetTimerTimeLeftOfBuffType("shield");
            if (shieldTimeLeft > 0)
            {
                _shieldStatusText.text = ((long) shieldTimeLeft).MsToFormatedString();
                _updateShieldStatusTimer = this.StartBehaviourTimer(1, true, () =>
                {
                    var shieldTimeLeft2 = _dataCenter.BuffModel.GetTimerTimeLeftOfBuffType("shield");
                    _shieldStatusText.text = ((long) shieldTimeLeft2).MsToFormatedString();
                });
            }
            else
            {
                _shieldStatusText.text = "shield_none_text".Localize();
            }
        }

        /// <summary>
        /// Only shield buffs restart the status display.
        /// </summary>
        private void OnBuffChanged(string buffId, string buffType)
        {
            if (buffType == "shield")
                InitShieldStatus();
        }

        public void OnProgressBarLevelChanged(int index, int upperValue)
        {
            OnLvlChanged(index);
        }

        #region Battle reports

        private IEnumerator _battleReportsCoroutine;
        private BattleReportsPanel _battleReportsPanel;

        /// <summary>
        /// Toggles the battle reports panel; the panel object's existence marks it as open. Any
        /// running slide is stopped so two animations never fight over the container.
        /// </summary>
        public void OnBattleReportsButton()
        {
            if (_battleReportsCoroutine != null)
            {
                StopCoroutine(_battleReportsCoroutine);
                _battleReportsCoroutine = null;
            }

            var battleReportPrefabWidth = ((RectTransform)_battleReportsPrefab.transform).sizeDelta.x;
            float toX;
            Action callback;
            // Opening creates the panel and marks new reports as viewed. It updates the counter,
            // clears the map selection, notifies listeners and turns the mask off.
            if (!IsBattleReportsPanelOpen())
            {
                toX = 0;
                _battleReportsPanel = _battleReportsPrefab.InstantiateInParent<BattleReportsPanel>(_battleReportsContainer);
                _battleReportsPanel.Init(_guiManager, _logic, _dataCenter, gameObject, CloseBattleReports);
                if (_dataCenter.BattleReportsManager.NewBattleReportsCount() > 0)
                {
                    _dataCenter.BattleReportsManager.MarkReportsAsViewed();
                }
                UpdateNewBattleReportsCount();
                MapItemBase.ClearSelection();
                callback = () => _battleReportsCoroutine = null;
                if(OnInfoPanelOpen != null)
                {
                    OnInfoPanelOpen();
                }
                ShowMask(_battleReportsMask, false);


            }
            else
            {
                // Closing slides the container left by the prefab's width. The panel is destroyed
                // only in the callback, after the slide ends.
                toX = -battleReportPrefabWidth;
                _battleReportsPanel.Unselect();
                callback = () =>
                {
                    _battleReportsCoroutine = null;
                    Destroy(_battleReportsPanel.gameObject);
                    _battleReportsPanel = null;
                };

                ShowMask(_battleReportsMask, true);
            }

            // At Low graphics quality there is no slide: the position is set directly and the
            // callback runs at once.
            if (QualitySettings.GetQualityLevel() != (int)GraphicsQuality.Low)
            {
                var to = _battleReportsContainer.anchoredPosition;
                to.x = toX;
                _battleReportsCoroutine = Rambo.Utils.GuiEffect.GuiEffect.AnimateSlide(_battleReportsContainer, to, 0.2f, callback);
                StartCoroutine(_battleReportsCoroutine);
            }
            else
            {
                var to = _battleReportsContainer.anchoredPosition;
                to.x = toX;
                _battleReportsContainer.anchoredPosition = to;
                callback();
            }
        }

        public bool IsBattleReportsPanelOpen()
        {
            return _battleReportsPanel != null;
        }

        /// <summary>
        /// Closes by toggling, so it shares the animation and teardown path of the button.
        /// </summary>
        public void CloseBattleReports()
        {
            if (IsBattleReportsPanelOpen())
            {
                OnBattleReportsButton();
            }
        }

        public bool HasBattleReports()
        {
            return _logic.Data.self.battleReports.Count > 0;
        }

        public void UpdateNewBattleReportsCount()
        {
            var count = _dataCenter.BattleReportsManager.NewBattleReportsCount();
            _battleReportsCounter.SetValue(count);
        }

        #endregion

        #region tasks

        private IEnumerator _tasksCoroutine;

        /// <summary>
        /// Toggles the tasks panel. Unlike battle reports, open is judged by the container's x
        /// offset, not by an object.
        /// </summary>
        public void OnTasksButtonClick()
        {
            if (_tasksCoroutine != null)
            {
                StopCoroutine(_tasksCoroutine);
                _tasksCoroutine = null;
            }

            float toX;
            if (IsTasksPanelOpen())
            {
                toX = 0;
                _taskList.OnClose();
            }
            else
            {
                _taskList.OnOpen();

                toX = -_tasksContainer.sizeDelta.x;
                MapItemBase.ClearSelection();
                if (OnInfoPanelOpen != null)
                {
                    OnInfoPanelOpen();
                }
            }

            // Evaluated before the container moves, so it reflects the old state: opening turns
            // the mask off and closing turns it on.
            ShowMask(_tasksMask, IsTasksPanelOpen());

            if (QualitySettings.GetQualityLevel() != (int)GraphicsQuality.Low)
            {
                var to = _tasksContainer.anchoredPosition;
                to.x = toX;
                _tasksCoroutine = Rambo.Utils.GuiEffect.GuiEffect.AnimateSlide(_tasksContainer, to, 0.2f, () => _tasksCoroutine = null);
                StartCoroutine(_tasksCoroutine);
            }
            else
            {
                var to = _tasksContainer.anchoredPosition;
                to.x = toX;
                _tasksContainer.anchoredPosition = to;
            }
        }

        /// <summary>
        /// Any x offset larger than 0.01 counts as open, so the panel is already "open" partway
        /// through a slide.
        /// </summary>
        public bool IsTasksPanelOpen()
        {
            return Math.Abs(_tasksContainer.anchoredPosition.x) > 0.01;
        }

        public void CloseTasks()
        {
            if (IsTasksPanelOpen())
            {
                OnTasksButtonClick();
            }
        }

        #endregion

        public bool IsInfoPanelsOpen()
        {
            return IsBattleReportsPanelOpen() || IsTasksPanelOpen();
        }

        /// <summary>
        /// Battle reports close first, then tasks.
        /// </summary>
        public void CloseInfoPanels()
        {
            CloseBattleReports();
            CloseTasks();
        }

        /// <summary>
        /// Any newly pushed view except a blocking overlay closes the side panels; removals are
        /// ignored.
        /// </summary>
        private void OnGuiStackChanged(IGuiView view, bool added)
        {
            if (added && !(view is BlockingOverlay))
            {
                CloseInfoPanels();
            }
        }

        private void OnTutorialDialogShow()
        {
            CloseInfoPanels();
        }

        public void ShowBuilders(bool show)
        {
            _builders.gameObject.SetActive(show);
            UpdateBuildersButton();
        }

        /// <summary>
        /// Closes both panels before hiding their containers, so neither stays open while hidden.
        /// </summary>
        public void HideInfoPanelsButtons()
        {
            CloseInfoPanels();
            _battleReportsContainer.gameObject.SetActive(false);
            _tasksContainer.gameObject.SetActive(false);
        }

        public void ShowInfoPanelsButtons()
        {
            _battleReportsContainer.gameObject.SetActive(true);
            _tasksContainer.gameObject.SetActive(true);
        }

        /// <summary>
        /// Turns both the Image and the Mask on or off, so the mask's graphic and its clipping
        /// change together.
        /// </summary>
        private void ShowMask(GameObject mask, bool visible)
        {
            mask.GetComponent<Image>().enabled = visible;
            mask.GetComponent<Mask>().enabled = visible;
        }

        public void OnOfferwallClicked()
        {
            var screen = _guiManager.ShowScreen<AdTaskSelectScreen>();
            screen.Init();
        }

        /// <summary>
        /// The offerwall button shows only on the primary owned location, with a watcher present
        /// that reports an ad as available.
        /// </summary>
        private void UpdateOfferwallButton()
        {
            if (IsPrimaryLocation() && _adWatcher != null &&  _adWatcher.IsAvailable())
                _offerwall.SetActive(true);
            else
                _offerwall.SetActive(false);
        }
    }
}
