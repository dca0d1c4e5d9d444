/*
 * Service that creates and holds the client's models and views and exposes them as properties.
 * Init builds them in dependency order. Models made through CreateModel share this service's
 * container and are tracked in a list that Reset disposes and that enumeration returns. The later
 * lifecycle methods set up the map, pass in the loaded game data, and start inbox and chat with
 * the session id. Init must run before them, since they dereference the objects it creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Resources;
using Rambo.Chat;
using Rambo.GlobalMap;
using Rambo.Gui.Controllers.ChestInfo;
using Rambo.Models;
using Rambo.Models.Competition.DuelClub;
using Rambo.NpcChain;
using Rambo.Perks;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Statistic;
using Rambo.Tutorial;
using Rambo.Views.Common;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo {
  public class DataCenter : ServiceBase, IDataCenter {
    /// <summary>
    /// Holds only models made through CreateModel. Objects built with new, such as InboxModel or
    /// ClanManager, are not in it, so Reset and enumeration skip them.
    /// </summary>
    private readonly List<ModelBase> _models = new List<ModelBase>();

    /// <summary>
    /// Resolved from the service container on each access rather than stored.
    /// </summary>
    private ISharedLogic Logic {
      get { return Use<ISharedLogic>(); }
    }

    private IGuiManager GuiManager {
      get { return Use<IGuiManager>(); }
    }

    /// <summary>
    /// Raised by InitWithData with the current game data.
    /// </summary>
    public event Action<GameData> DataInited;

    public void Init() {
      // Construction order matters. Models that receive this DataCenter or other models must come
      // after their dependencies; for example, RestrictionManager needs PlayerModel, MapModel,
      // GlobalMapModel and ClanManager, and GameplayHelper needs GlobalMapView.
      OpenChestQueue.Init(1, TaskQueueMode.ReturnToWaitAfterFinish);
      HeroesModel = CreateModel<HeroesModel>();
      SquadsModel = CreateModel<PlayerSquadsModel>();
      MapModel = CreateModel<MapModel>();
      PlayerModel = CreateModel<PlayerModel>();
      GlobalMapModel = CreateModel<GlobalMapModel>();
      ResearchModel = CreateModel<ResearchModel>();
      Missions = CreateModel<MissionsModel>();
      Achievements = CreateModel<AchievementsModel>();
      // Created directly rather than through CreateModel, so it is not tracked or disposed by
      // Reset.
      InboxModel = new InboxModel(Logic, GuiManager);
      BuffModel = CreateModel<BuffModel>();
      Tournament = CreateModel<TournamentModel>();
      SalesModel = CreateModel<SalesModel>();
      ClanChestModel = CreateModel<ClanChestModel>();
      HeadhuntingModel = CreateModel<HeadhuntingModel>();
      ActivitiesModel = CreateModel<ActivitiesModel>();
      EventsModel = CreateModel<EventsModel>();
      CompetitionsModel = CreateModel<CompetitionsModel>();
      DuelClubGamesModel = CreateModel<DuelClubGamesModel>();
      FreeChestModel = CreateModel<FreeChestModel>();
      DailyGiftModel = CreateModel<DailyGiftModel>();
      ActivatedFeaturesModel = CreateModel<ActivatedFeaturesModel>();
      PiggyBankModel = CreateModel<PiggyBankModel>();
      CustomColorsModel = CreateModel<CustomColorsModel>();
      FreeRecruiting = CreateModel<FreeRecruitingModel>();
      AdditionalRewardsModel = CreateModel<AdditionalRewardsModel>();
      NpcChainsModel = CreateModel<NpcChainsModel>();
      GiftModel = CreateModel<GiftModel>();
      InformersModel = CreateModel<InformersModel>();
      SubscriptionModel = CreateModel<SubscriptionModel>();
      TroopsTemplates = CreateModel<TroopsTemplatesModel>();
      LocationView = new LocationView(MapModel);
      GlobalMapView = new GlobalMapView(this, GuiManager, Logic.GlobalTicks);
      StatisticsLogicListener = new LogicListener(Logic, this, GuiManager);
      Tutorial = CreateModel<TutorialModel>();
      GameplayHelper = new GameplayHelper(Logic, GlobalMapView, GuiManager, this);
      Chat = new ChatRoom();
      BattleReportsManager = new BattleReportsManager(Logic);
      // BattleReportsManager must already exist, since ClanManager receives it; PerkManager below
      // in turn needs ClanManager.
      ClanManager = new ClanManager(this, BattleReportsManager);
      RestrictionManager = new RestrictionManager(PlayerModel, MapModel, GlobalMapModel, ClanManager);
      PerkManager = new PerkManager(Logic, ClanManager);
      // The global map views only store references here. Their prefabs are loaded later, on the
      // first CreateView.
      ClanGlobalMapView = new ClanGlobalMapView(Logic, this, GuiManager);
      NpcChainGlobalMapView = new NpcChainGlobalMapView(Logic, this, GuiManager);
      NpcChainsMediator = new NpcChainsMediator(NpcChainsModel, GuiManager, this, Use<IPlayerInfoManager>());
    }

    /// <summary>
    /// The model shares this service's container, so it reaches the other services and this
    /// DataCenter through it.
    /// </summary>
    private T CreateModel<T>() where T : ModelBase, new() {
      var model = new T();
      // Tracking here is what lets Reset dispose the model and lets enumeration return it.
      _models.Add(model);
      ShareContainer(model);
      return model;
    }

    public PlayerModel PlayerModel { get; private set; }

    public MapModel MapModel { get; private set; }
    /// <summary>
    /// Resolved from the container each time, unlike the stored views.
    /// </summary>
    public IMapView MapView {
      get { return Use<IMapView>(); }
    }
    public LocationView LocationView { get; private set; }
    public GlobalMapView GlobalMapView { get; private set; }
    public ClanGlobalMapView ClanGlobalMapView { get; private set; }
    public NpcChainGlobalMapView NpcChainGlobalMapView { get; private set; }
    public HeroesModel HeroesModel { get; private set; }
    public SquadsModel SquadsModel { get; private set; }
    public ResearchModel ResearchModel { get; private set; }
    public GlobalMapModel GlobalMapModel { get; private set; }
    public RestrictionManager RestrictionManager { get; private set; }

    /// <summary>
    /// Defs, Data and Queries are read live from the shared logic, so they reflect its current
    /// state.
    /// </summary>
    public DefData Defs {
      get { return Logic.Defs; }
    }

    public GameData Data {
      get { return Logic.Data; }
    }

    public QueryAPI Queries {
      get { return Logic.Queries; }
    }

    public MissionsModel Missions { get; private set; }
    public AchievementsModel Achievements { get; private set; }

    public TutorialModel Tutorial { get; private set; }

    public InboxModel InboxModel { get; private set; }

    public SalesModel SalesModel { get; set; }

    public BuffModel BuffModel { get; private set; }
    public ClanChestModel ClanChestModel { get; private set; }
    public HeadhuntingModel HeadhuntingModel { get; private set; }
    public ActivitiesModel ActivitiesModel { get; private set; }
    public EventsModel EventsModel { get; private set; }
    public CompetitionsModel CompetitionsModel { get; private set; }
    public DuelClubGamesModel DuelClubGamesModel { get; private set; }
    public FreeChestModel FreeChestModel { get; private set; }
    public DailyGiftModel DailyGiftModel { get; private set; }
    public ActivatedFeaturesModel ActivatedFeaturesModel { get; private set; }
    public PiggyBankModel PiggyBankModel { get; private set; }
    public CustomColorsModel CustomColorsModel { get; private set; }
    public FreeRecruitingModel FreeRecruiting { get; private set; }
    public AdditionalRewardsModel AdditionalRewardsModel { get; private set; }
    public GameplayHelper GameplayHelper { get; private set; }
    public LogicListener StatisticsLogicListener { get; private set; }

    public TournamentModel Tournament { get; private set; }
    public ChatRoom Chat { get; private set; }
    public BattleReportsManager BattleReportsManager { get; private set; }
    public NpcChainsModel NpcChainsModel { get; private set; }
    public NpcChainsMediator NpcChainsMediator { get; set; }
    public GiftModel GiftModel { get; private set; }
    public InformersModel InformersModel { get; private set; }
    public ClanManager ClanManager { get; private set; }
    public PerkManager PerkManager { get; private set; }
    public SubscriptionModel SubscriptionModel { get; private set; }
    /// <summary>
    /// Resolved from the container; Init configures it before any model is created.
    /// </summary>
    public IOpenChestSequence OpenChestQueue {
      get { return Use<IOpenChestSequence>(); }
    }
    public TroopsTemplatesModel TroopsTemplates { get; private set; }

    /// <summary>
    /// Builds the first map with default preview parameters, using the same setup sequence as the
    /// second half of InitializeMap.
    /// </summary>
    public void BeforeSharedLogicInited() {
      var parameters = new MapPreviewParameters();
      MapModel.Init(parameters);
      MapView.Initialize();
      MapView.Init(parameters);
      LocationView.Init(this, GuiManager);
    }

    public void InitWithData() {
      // Models waiting for the data (ModelBase.OnDataInited) run here.
      if (DataInited != null) {
        DataInited(Data);
      }
      InformersModel.InitWithData(Data);
      Missions.Start();
      PerkManager.Init();
      BattleReportsManager.Init();
      ClanManager.OnInitializationComplete();
    }

    public void OnInitializerDone(string sessionId) {
      InboxModel.Init();
      Chat.Init(Logic, this, sessionId);
      // Every system chat message forces the shared logic to send its pending batch at once.
      Chat.OnSystemMessageReceived += () => { Logic.SendBatchForce(); };
      BattleReportsManager.OnInitializerDone();
    }

    public void InitializeMap(IMapPreviewParameters parameters) {
      // Resource counters are reset before the old map is released.
      ResourceStorage.Instance.ClearCounters();

      // The old map is torn down in the order view, model, view and then rebuilt in reverse, so
      // each view is detached from the model before the model changes.
      LocationView.Dispose();
      MapModel.Clear();
      MapView.Reset();

      MapModel.Init(parameters);
      MapView.Initialize();
      MapView.Init(parameters);
      LocationView.Init(this, GuiManager);
    }

    /// <summary>
    /// Disposes and forgets the tracked models, then the three directly built objects that need
    /// disposal. The null checks cover a Reset before Init has created them.
    /// </summary>
    void IResettable.Reset() {
      _models.ForEach(m => m.Dispose());
      _models.Clear();
      if (LocationView != null) {
        LocationView.Dispose();
      }
      if (RestrictionManager != null) {
        RestrictionManager.Dispose();
      }
      if (StatisticsLogicListener != null) {
        StatisticsLogicListener.Dispose();
      }
    }

    /// <summary>
    /// Yields only the models made through CreateModel, in creation order.
    /// </summary>
    public IEnumerator<ModelBase> GetEnumerator() {
      return _models.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return GetEnumerator();
    }
  }
}
