using Rambo.ActiveMarket;
using Rambo.Buildings.Events;
using Rambo.Chat;
using Rambo.Clans;
using Rambo.Common;
using Rambo.Compensation;
using Rambo.Configuration;
using Rambo.Features.Invasion;
using Rambo.GlobalMap;
using Rambo.Gui;
using Rambo.Gui.Popups.Events;
using Rambo.Gui.Popups.Reports;
using Rambo.Inbox;
using Rambo.Models;
using Rambo.Squads;
using Rambo.DystopiaEvent;
using Elravan.GUI;
using Elravan.Resources;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Tutorial;
using Rambo.Views.Common;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Log;
using Elravan;
using Elravan.Main;
using Elravan.Network;
using lanvetor.rambo.requests;

namespace Rambo {
  public class DataCenter {
    private readonly ISharedLogic _logic;
    private readonly GuiManager _guiManager;

    public DataCenter(ISharedLogic logic, GuiManager guiManager) {
      _logic = logic;
      _guiManager = guiManager;

      // Construction order matters. Models that receive this DataCenter or other models must come
      // after their dependencies; for example, RestrictionManager needs PlayerModel, MapModel and
      // GlobalMapModel, and GameplayHelper needs GlobalMapView.
      HeroesModel = new HeroesModel(logic, this);
      SquadsModel = new SquadsModel(logic, this);
      MapModel = new MapModel(logic, this);
      PlayerModel = new PlayerModel(logic);
      GlobalMapModel = new GlobalMapModel(logic, this);
      ResearchModel = new ResearchModel(logic);
      Missions = new MissionsModel(logic);
      Achievements = new AchievementsModel(logic);
      InboxModel = new InboxModel(logic, guiManager);
      BuffModel = new BuffModel(logic);
      Tournament = new TournamentModel(this, logic);
      SalesModel = new SalesModel(_logic, guiManager);
      LocationView = new LocationView(MapModel);
      MapView = new MapView(this, _logic, guiManager, _logic.MapTicks);
      GlobalMapView = new GlobalMapView(this, guiManager, _logic.GlobalTicks);
      RestrictionManager = new RestrictionManager(PlayerModel, MapModel, GlobalMapModel);
      StatisticsLogicListener = new LogicListener(logic, this, guiManager);
      Tutorial = new TutorialModel(logic, guiManager, this);
      GameplayHelper = new GameplayHelper(logic, GlobalMapView, guiManager, this);
      Chat = new ChatRoom();
      // BattleReportsManager is created before ClanManager, which takes it as a constructor
      // argument.
      BattleReportsManager = new BattleReportsManager(logic);
      ClanManager = new ClanManager(logic, this, guiManager, _logic.GlobalTicks, BattleReportsManager);
      // ClanGlobalMapView only stores references here. Its prefab is loaded later, on the first
      // CreateView.
      ClanGlobalMapView = new ClanGlobalMapView(logic, this, _guiManager);
      ServerCommandsManager = new ServerCommandsManager(logic, this, _guiManager);
    }

    public PlayerModel PlayerModel { get; private set; }

    public MapModel MapModel { get; private set; }
    public MapView MapView { get; private set; }
    public LocationView LocationView { get; private set; }
    public GlobalMapView GlobalMapView { get; private set; }
    public ClanGlobalMapView ClanGlobalMapView { get; private set; }
    public HeroesModel HeroesModel { get; private set; }
    public SquadsModel SquadsModel { get; private set; }
    public ResearchModel ResearchModel { get; private set; }
    public GlobalMapModel GlobalMapModel { get; private set; }
    public RestrictionManager RestrictionManager { get; private set; }

    public DefData Defs {
      get { return _logic.Defs; }
    }

    public GameData Data {
      get { return _logic.Data; }
    }

    public MissionsModel Missions { get; private set; }
    public AchievementsModel Achievements { get; private set; }

    public TutorialModel Tutorial { get; private set; }

    public InboxModel InboxModel { get; private set; }

    public SalesModel SalesModel { get; set; }

    public BuffModel BuffModel { get; private set; }
    public GameplayHelper GameplayHelper { get; private set; }
    public LogicListener StatisticsLogicListener { get; private set; }

    public TournamentModel Tournament { get; private set; }
    public ChatRoom Chat { get; private set; }
    public BattleReportsManager BattleReportsManager { get; private set; }
    internal ClanManager ClanManager { get; private set; }
    internal ServerCommandsManager ServerCommandsManager { get; private set; }

    public void BeforeSharedLogicInited() {
      // Before shared logic is ready, the map model is set up with no location and the view is set
      // to non-readonly with damage shown.
      MapModel.Init(null);
      MapView.Init(false, true);
      LocationView.Init(this, _guiManager);
    }

    public void AfterSharedLogicInited() {
      MapView.UpdateTribute();
      Missions.Start();
      BattleReportsManager.Init();
      // Runs once shared logic has its data, so models can read the initial state, such as the
      // player's clan.
      ClanManager.OnInitializationComplete();
    }

    public void OnInitializerDone(string sessionId) {
      InboxModel.Init();
      Chat.Init(_logic, sessionId);
      // Each system chat message triggers a server ping.
      Chat.OnSystemMessageReceived += () => { _logic.PingServer(); };
      BattleReportsManager.OnInitializerDone();
    }

    public void InitializeMap(string location, bool readonlyMode, bool showDamage) {
      // Resource counters are reset before the old map is torn down so that counts reflect only
      // the new location.
      ResourceStorage.Instance.ClearCounters();

      // The old map is disposed in the order view, model, view and then rebuilt in reverse, so
      // each view is detached from the model before the model changes.
      LocationView.Dispose();
      MapModel.Dispose();
      MapView.Dispose();

      MapModel.Init(location);
      MapView.Init(readonlyMode, showDamage);
      LocationView.Init(this, _guiManager);
    }
  }
}
