using System.Linq;
using Elravan.Common;
using haxe.lang;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements.GlobalItemPopups;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Session = Rambo.Tests.ModulesProgressionTests.Session;

namespace Rambo.Tests
{
	/// <summary>
	/// The world's data (008_evtedor/data): cells and their battles, the NPC chain, competitions, the
	/// duel club and clan levels, run through Context.execute as the client joins the rules, today.
	/// </summary>
	public class WorldDataTests
	{
		/// <summary>2026-12-14 00:00 UTC.</summary>
		const double Today = 1797206400000.0;

		[Fact]
		public void ACellOpensForItsCostAndTheInformersBaseWaitsForItsEvent()
		{
			Session session = new Session();
			session.Run(Today, "sessionStart", 0);
			int bucks = session.Resource("bucks");
			session.Run(Today + 1000, "openGlobalMapCell", "zone2", false);
			Assert.Equal(bucks - 100, session.Resource("bucks"));
			Assert.Equal("npcOutpost", Runtime.toString(session.Get("self", "globalMap", "openCells", "zone2", "npcMapId")));
			Assert.ThrowsAny<System.Exception>(() => session.Run(Today + 2000, "openGlobalMapCell", "zone2", false));
			Assert.ThrowsAny<System.Exception>(() => session.Run(Today + 3000, "startCellBattle", "informers1", false, new haxe.root.Array<object>()));
		}

		[Fact]
		public void ABattleStartsOnAnNpcCellOnItsBasesMap()
		{
			Session session = new Session();
			session.Run(Today, "sessionStart", 0);
			// The switch to the cell's NPC base brings its map from the defs, as the server answers it.
			session.context.storage._set(ModulesProgressionTests.Path("map"), session.context.defs._get(ModulesProgressionTests.Path("maps", "npcOutpost")));
			session.Run(Today + 1000, "startCellBattle", "zone1", false, new haxe.root.Array<object>());
			Assert.Equal("zone1", Runtime.toString(session.Get("self", "currentBattle", "kind", "cellId")));
			// The story cell's base is another map.
			Assert.ThrowsAny<System.Exception>(() => session.Run(Today + 2000, "startCellBattle", "story1", false, new haxe.root.Array<object>()));
		}

		[Fact]
		public void CompetitionsAndTheDuelClubRunTodayAndClanDonateExpGivesLevels()
		{
			Session session = new Session();
			session.Run(Today, "sessionStart", 0);
			Assert.Equal("cupEvent", Runtime.toString(session.Get("self", "competitions", "cup", "eventId")));
			session.Run(Today + 1000, "clearObstacle", 1, false);
			Assert.Equal(10, Runtime.toInt(session.Get("self", "events", "cupEvent", "score")));

			// The duel club is the duel competition's mini game: it starts with its energy.
			string gameId = Runtime.toString(session.Get("self", "competitions", "duel", "gameId"));
			session.Run(Today + 2000, "updateDuelClub", gameId);
			Assert.Equal(5, Runtime.toInt(session.Get("self", "miniGames", gameId, "duelClub", "energy", "amount")));
			session.Run(Today + 3000, "buyDuelEnergy", gameId, 1);
			Assert.Equal(6, Runtime.toInt(session.Get("self", "miniGames", gameId, "duelClub", "energy", "amount")));

			// Donate levels at 0 and 100 exp, then one a 100 more; below the first there is none.
			evtedor.modules.PlayerModule player = session.context.modules.player;
			Assert.Equal(0, player.clanDonateExpToLevel(50));
			Assert.Equal(1, player.clanDonateExpToLevel(100));
			Assert.Equal(2, player.clanDonateExpToLevel(200));
			Assert.ThrowsAny<System.Exception>(() => player.clanDonateExpToLevel(-1));
		}
	}

	/// <summary>
	/// The world's jobs from the start: competitions and the duel club run; the global map shows its
	/// cells, a closed one opens.
	/// </summary>
	[Collection("Engine")]
	public class WorldStartTests : IClassFixture<GameServerHost>
	{
		private readonly GameServerHost _host;

		public WorldStartTests(GameServerHost host)
		{
			_host = host;
		}

		private sealed class Services : IContainerDependent
		{
			public IServiceContainer Container;

			public void SetContainer(IServiceContainer container)
			{
				Container = container;
			}

			public void ShareContainer(IContainerDependent to)
			{
			}

			public void OnContainerSet()
			{
			}
		}

		private static IDataCenter DataCenter()
		{
			var services = new Services();
			GameStateManager.ShareContainer(services);
			return services.Container.Use<IDataCenter>();
		}

		[Fact]
		public void CompetitionsRunAndTheDuelClubHasItsEnergyFromTheStart()
		{
			GameStart.ToHomeBase(_host);
			// A won battle and home first: the duel club's game follows the player's data the switch home brings anew.
			GameStart.WinTheOutpostBattle();
			GameStart.HomeFromTheBattle();
			var dataCenter = DataCenter();
			Assert.True(dataCenter.CompetitionsModel["cup"].IsActive);
			Assert.True(dataCenter.CompetitionsModel["duel"].IsMiniGameActive);
			var duel = dataCenter.DuelClubGamesModel.Single();
			Assert.Equal(5, duel.EnergyAmount);
			// No own base is chosen yet: asking for its def is refused.
			Assert.False(duel.HasOwnBase);
			Assert.ThrowsAny<System.Exception>(() => duel.OwnBaseDef);

			// The duel's indicator opens the competitions' selector on the duel, whose mini game shows the duel club's
			// game: its base selection with the two candidates the server offered (the defs' duelBases of the player's
			// level); the second's select button makes it the own base, and the game goes on to its modification stage.
			var gui = GameStart.Container.Use<Rambo.Services.ViewServices.IGuiManager>();
			var indicators = gui.TryGet<Rambo.Gui.Controllers.ScreenMain>().GetComponentsInChildren<Rambo.Gui.Controllers.Indicators.CompetitionIndicatorView>(true);
			var duelIndicator = indicators.Single(i => i.ViewModel.CompetitionId == "duel");
			GameStart.RunUntil(() => duelIndicator.gameObject.activeInHierarchy && duel.OwnBaseCandidates != null, "the duel's indicator and the base candidates");
			UnityEngine.HeadlessPlayer.RunFrames(1);
			GameStart.Tap(duelIndicator, "_button");
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.MiniGames.DuelClub.OwnBaseSelectionView>().Any(), "the duel club's base selection", 10);
			var candidates = UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.MiniGames.DuelClub.OwnBaseCandidateView>();
			Assert.Equal(new[] { "npcCamp", "npcOutpost" }, candidates.Select(c => duel.GetOwnBaseCandidate(c.ViewModel.CandidateIndex).mapId).OrderBy(id => id));
			GameStart.Tap(candidates.Single(c => duel.GetOwnBaseCandidate(c.ViewModel.CandidateIndex).mapId == "npcOutpost"), "_selectButton");
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.MiniGames.DuelClub.ModificationBaseStageView>().Any(), "the duel club's modification stage", 10);
			Assert.Equal("npcOutpost", duel.GetOwnBaseData().mapId);
			Assert.Equal(2, duel.OwnBaseDef.level);

			// The first activated slot's button generates a modifier on the base for the energy's 1 (the server draws it
			// from the defs' generation groups: fortified).
			GameStart.Tap(Views<Rambo.Gui.Controllers.MiniGames.DuelClub.ActivatedModifierSlotView>().Single(v => v.ViewModel.SlotId == 0), "_button");
			GameStart.RunUntil(() => duel.GetActivatedModifierId(0) == "fortified", "the modifier generated");
			Assert.Equal(4, duel.EnergyAmount);
			Assert.Equal(new[] { "fortified" }, duel.GetCurrentModifiers());
			var selectorType = typeof(GameStateManager).Assembly.GetType("Rambo.Gui.Controllers.Competition.CompetitionSelector.CompetitionSelectorView");
			GameStart.Tap((UnityEngine.Component)UnityEngine.Object.FindObjectsOfType(selectorType).Single(), "_closeButton");
			Assert.Null(gui.TryGet(selectorType));

			// The cup's indicator, once the batch the close sent is answered (its button is locked while a batch
			// flies, as every batch-locked button), opens the selector again; closed.
			var cupIndicator = indicators.Single(i => i.ViewModel.CompetitionId == "cup");
			GameStart.RunUntil(() => GameStart.Field<Rambo.Tutorial.SpecialButton>(cupIndicator, "_button").interactable, "the cup's indicator unlocked");
			GameStart.Tap(cupIndicator, "_button");
			Assert.NotNull(gui.TryGet(selectorType));
			GameStart.Tap((UnityEngine.Component)gui.TryGet(selectorType), "_closeButton");

			// The game's view opened again: the second power attack (9 energy) lacks 5, whose price (5 hours' restore)
			// is more than the player's gems: the buy dialog's OK is refused with the premium market.
			GameStart.RunUntil(() => GameStart.Field<Rambo.Tutorial.SpecialButton>(duelIndicator, "_button").interactable, "the duel's indicator unlocked");
			GameStart.Tap(duelIndicator, "_button");
			GameStart.RunUntil(() => Views<Rambo.Gui.Controllers.MiniGames.DuelClub.PowerAttackWithPreviewView>().Any(), "the power attacks", 10);
			var attacks = Views<Rambo.Gui.Controllers.MiniGames.DuelClub.PowerAttackWithPreviewView>().Single();
			int real = GameStart.Logic.Data.self.player.resources["real"];
			Assert.True(duel.GetEnergyRealCost(5) > real);
			GameStart.Tap(attacks, "_nextButton");
			Assert.Equal(9, duel.GetTotalAttackCost(1));
			GameStart.Tap(attacks.GetComponentInChildren<Rambo.Gui.Controllers.Buttons.ResourceButtonView>(), "_button");
			GameStart.Tap(gui.TryGet<SimpleDialog>(), "ResourcesBlock/OkButton");
			var marketType = typeof(GameStateManager).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket");
			GameStart.RunUntil(() => gui.TryGet(marketType) != null, "the premium market");
			Assert.Equal(4, duel.EnergyAmount);
			Assert.Equal(real, GameStart.Logic.Data.self.player.resources["real"]);
			GameStart.Tap((Component)gui.TryGet(marketType), "Close");

			// The first power attack (5 energy) lacks 1: its OK buys it for its price in gems, and the own base's battle
			// starts with it.
			GameStart.Tap(attacks, "_prevButton");
			int cost = duel.GetEnergyRealCost(1);
			GameStart.Tap(attacks.GetComponentInChildren<Rambo.Gui.Controllers.Buttons.ResourceButtonView>(), "_button");
			GameStart.Tap(gui.TryGet<SimpleDialog>(), "ResourcesBlock/OkButton");
			GameStart.RunUntil(() => GameStart.Logic.Data.self.player.resources["real"] == real - cost, "the energy bought");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Fight, "the own base's battle");
			GameStart.RunUntil(() => GameStart.Logic.Data.self.currentBattle != null, "the own base battle's start command", 60);
			Assert.Equal(0, duel.EnergyAmount);
		}

		private static T[] Views<T>() where T : UnityEngine.Object
		{
			return UnityEngine.Object.FindObjectsOfType<T>();
		}

		[Fact]
		public void TheGlobalMapShowsItsCellsAndAClosedOneOpens()
		{
			GameStart.ToHomeBase(_host);
			var map = DataCenter().GlobalMapModel;
			Assert.Equal(new[] { "chain1", "home", "mine1", "story1", "zone1" }, map.GetOpenCells().Select(c => c.CellId).OrderBy(id => id));
			Assert.Equal("npcOutpost", map.GetOpenCell("zone1").NpcMapId);

			Assert.False(map.IsCellBuyable("informers1"));
			Assert.True(map.IsCellBuyable("zone2"));
			map.OpenCell("zone2", false);
			GameStart.RunUntil(() => map.GetOpenCell("zone2") != null, "zone2 opens");
		}

		/// <summary>
		/// On the Fight button's global map a tap on zone1 opens its popup, whose attack (beside the preview, with no way
		/// home) starts the battle on its outpost, which is won (the end dialog's rating row beside its icon); back on the map the won cell's popup offers neither attack
		/// nor preview, and the home cell's popup offers only the way home, which it takes. Once the rules' spawn brings an
		/// NPC back on zone1 (the stand-in's clock two hours ahead), its popup offers the attack again; the map screen's menu's
		/// strengthen button opens the strengthen dialog, and its home button brings the player home.
		/// </summary>
		[Fact]
		public void ZoneOneIsAttackedFromItsCellsPopupAndThePlayerComesHomeByTheHomeCells()
		{
			GameStart.ToHomeBase(_host);
			GameStart.ToTheGlobalMap();
			var popup = GameStart.TapCell<GlobalItemPopup>("zone1");
			Assert.Equal("Outpost", popup.transform.Find("Back/Title").GetComponent<Text>().text);
			Assert.True(popup.transform.Find("Back/Buttons/PreviewButton").gameObject.activeSelf);
			Assert.False(popup.transform.Find("Back/Buttons/GoHomeButton").gameObject.activeSelf);
			GameStart.Tap(popup, "Back/Buttons/AttackButton");
			GameStart.WinTheBattle();

			HeadlessPlayer.RunFrames(1);
			// The end dialog's rating row: the rating won beside the rating's icon.
			var end = GameStart.Container.Use<IGuiManager>().TryGet<BattleEndDialog>();
			var rating = GameStart.Field<RectTransform>(end, "_ratingItemContainer").GetComponentsInChildren<Rambo.Gui.Controllers.Elements.RewardElement>().Single();
			Assert.Equal("+" + GameStart.Field<lanvetor.rambo.modules.battleModule.EndBattleResult>(end, "_battleReward").rating, GameStart.Field<Text>(rating, "_value").text);
			Assert.Equal("rating", rating.RewardIcon.sprite?.name);
			GameStart.Tap(end, "CloseButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.GlobalMap, "the global map after the battle", 60);
			Assert.True(DataCenter().GlobalMapModel.GetOpenCell("zone1").IsEverTakeover);
			// The won cell, its NPC gone, offers neither attack nor preview.
			popup = GameStart.TapCell<GlobalItemPopup>("zone1");
			Assert.Null(DataCenter().GlobalMapModel.GetOpenCell("zone1").NpcMapId);
			Assert.False(popup.transform.Find("Back/Buttons/AttackButton").gameObject.activeSelf);
			Assert.False(popup.transform.Find("Back/Buttons/PreviewButton").gameObject.activeSelf);
			popup = GameStart.TapCell<GlobalItemPopup>("home");
			Assert.Equal("Your base", popup.transform.Find("Back/Title").GetComponent<Text>().text);
			Assert.False(popup.transform.Find("Back/Buttons/AttackButton").gameObject.activeSelf);
			GameStart.Tap(popup, "Back/Buttons/GoHomeButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location, "home", 60);

			// Two hours later the rules' spawn brings an NPC back on it, and its popup offers the attack again.
			try
			{
				_host.Server.ClockAheadForTest = System.TimeSpan.FromHours(2);
				GameStart.Restart();
			}
			finally
			{
				_host.Server.ClockAheadForTest = System.TimeSpan.Zero;
			}
			GameStart.ToTheGlobalMap();
			popup = GameStart.TapCell<GlobalItemPopup>("zone1");
			Assert.NotNull(DataCenter().GlobalMapModel.GetOpenCell("zone1").NpcMapId);
			Assert.True(popup.transform.Find("Back/Buttons/AttackButton").gameObject.activeSelf);
			Assert.True(popup.transform.Find("Back/Buttons/PreviewButton").gameObject.activeSelf);
			// The map screen's menu offers to strengthen the squads the battle thinned: its button opens the strengthen dialog.
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.ScreenGlobal>(), "TrainSquadsMenu/StrengthenSquadsButton");
			Assert.NotNull(gui.TryGet<Rambo.Gui.Controllers.StrengthenSquadsDialogView>());
			gui.Close<Rambo.Gui.Controllers.StrengthenSquadsDialogView>();
			// The map screen's home button brings the player home too.
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.ScreenGlobal>(), "HomeButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location, "home by the map's home button", 60);
		}

		/// <summary>
		/// A tap on mine1 opens the mine's popup, titled by its def (the NPC holds it: no owner's name), whose attack (beside
		/// the preview, with no way home) starts the battle on the mine's NPC base. An attack retreated leaves the NPC's mine
		/// named by its def (no player holds it) on the battle screen, its bubble and, after a restart, its popup. Won, its end
		/// dialog leads to the player's mine, the player's on the client and the stand-in, whose hero slot's tap opens the hero
		/// select for the mine, whose card's placing tool puts the hero on it (Heroes: 1/1); the mine screen's map button brings
		/// back the global map, where the mine's bubble is named by the player and its popup offers its production and go home
		/// (no attack), which opens the mine again. Home by the map, the mine's iron truck stands at the home base; an hour on,
		/// its tap gives the hour's production (60 iron) on the client and the stand-in, and its second tap nothing.
		/// </summary>
		[Fact]
		public void TheMinesPopupOpensAndItsAttackStartsTheMinesBattle()
		{
			GameStart.ToHomeBase(_host);
			GameStart.ToTheGlobalMap();
			var popup = GameStart.TapCell<Rambo.GlobalMap.MineGlobalItemPopup>("mine1");
			Assert.Equal("Mine", GameStart.Field<UnityEngine.UI.Text>(popup, "_titleText").text);
			Assert.True(popup.transform.Find("Back/Enemy/Buttons/PreviewButton").gameObject.activeSelf);
			Assert.False(popup.transform.Find("Back/Owned/GoHomeButton").gameObject.activeSelf);
			Assert.Matches("^Produces \\d+ iron$", GameStart.Field<UnityEngine.UI.Text>(popup, "_upperText").text);
			var gui = GameStart.Container.Use<IGuiManager>();
			// The first attack retreated: the mine stays the NPC's, named by its def.
			GameStart.Tap(popup, "Back/Enemy/Buttons/AttackButton");
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ScreenBattle>().FirstOrDefault() != null && evtedor.battle.State.instance != null, "the mine's battle screen", 60);
			var battle = UnityEngine.Object.FindObjectsOfType<ScreenBattle>().First();
			Assert.Equal("Mine", GameStart.Field<UnityEngine.UI.Text>(battle, "_nameText").text);
			Assert.Null(GameStart.Logic.Data.self.globalMap.openCells["mine1"].playerId);
			var tool = GameStart.Field<Rambo.Battle.BattleTool>(battle, "_battleTool");
			tool.Switch("deploy", 3);
			tool.OnClick(new Vector2(38, 38));
			HeadlessPlayer.RunFrames(10);
			GameStart.Tap(battle, "RetreatButton");
			HeadlessPlayer.RunFrames(10);
			GameStart.Tap(battle, "RetreatButton");
			Time.timeScale = 100;
			try
			{
				GameStart.RunUntil(() => gui.TryGet<BattleEndDialog>() != null, "the retreated battle's end dialog", 60);
			}
			finally
			{
				Time.timeScale = 1;
			}
			HeadlessPlayer.RunFrames(1);
			GameStart.Tap(gui.TryGet<BattleEndDialog>(), "CloseButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.GlobalMap, "the global map after the retreat", 60);
			Assert.Null(GameStart.Logic.Data.self.globalMap.openCells["mine1"].playerId);
			GameStart.RunUntil(() => GameStart.Bubble("mine1") != null && GameStart.Bubble("mine1").Visible, "the mine's bubble", 60);
			Assert.Equal("Mine", GameStart.Field<UnityEngine.UI.Text>(GameStart.Bubble("mine1"), "_name").text);
			GameStart.Restart();
			GameStart.ToTheGlobalMap();
			popup = GameStart.TapCell<Rambo.GlobalMap.MineGlobalItemPopup>("mine1");
			Assert.Equal("Mine", GameStart.Field<UnityEngine.UI.Text>(popup, "_titleText").text);
			Assert.Equal("Mine", GameStart.Field<UnityEngine.UI.Text>(GameStart.Bubble("mine1"), "_name").text);
			GameStart.Tap(popup, "Back/Enemy/Buttons/AttackButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Fight, "the mine's battle", 60);
			GameStart.RunUntil(() => GameStart.Logic.Data.self.currentBattle != null, "the mine battle's start command", 60);
			Assert.Equal("npcMine", GameStart.Logic.Data.map.id);
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ScreenBattle>().FirstOrDefault() != null, "the mine's battle screen", 60);
			Assert.Equal("Mine", GameStart.Field<UnityEngine.UI.Text>(UnityEngine.Object.FindObjectsOfType<ScreenBattle>().First(), "_nameText").text);
			var userId = GameStart.Logic.Data.self.userId;
			GameStart.RunUntil(() => (string)_host.Server.StateOf(userId)["self"]["currentBattle"]?["kind"]?["cellId"] == "mine1", "the stand-in keeps the mine's battle");
			GameStart.WinTheBattle();
			HeadlessPlayer.RunFrames(1);
			GameStart.Tap(GameStart.Container.Use<IGuiManager>().TryGet<BattleEndDialog>(), "CloseButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.OurMine, "the player's mine", 60);
			Assert.Equal(userId, GameStart.Logic.Data.map.owner);
			Assert.False(GameStart.Logic.Data.map.mineUpgrades.ContainsKey("mine1"));
			Assert.Equal(userId, GameStart.Logic.Data.self.globalMap.openCells["mine1"].playerId);
			GameStart.RunUntil(() => (string)_host.Server.StateOf(userId)["self"]["globalMap"]["openCells"]["mine1"]["playerId"] == userId, "the stand-in gives the player the mine");
			var screen = GameStart.Container.Use<IGuiManager>().TryGet<ScreenMine>();
			Assert.Equal("Player's mine", GameStart.Field<UnityEngine.UI.Text>(screen, "_nameText").text);
			// The mine's hero slot: its tap opens the hero select for the mine, whose card's placing tool's accept puts the
			// hero on the mine, on the client and the stand-in.
			Assert.Equal("Heroes: 0/1", GameStart.Field<UnityEngine.UI.Text>(screen, "_unitsHeader").text);
			GameStart.Tap(GameStart.Field<RectTransform>(screen, "_unitsContainer"), "UnitItem(Clone)");
			gui = GameStart.Container.Use<IGuiManager>();
			var heroSelect = typeof(ScreenMine).Assembly.GetType("Rambo.Gui.Controllers.Heroes.Select.ScreenHeroSelect");
			GameStart.RunUntil(() => gui.TryGet(heroSelect) != null, "the hero select");
			Assert.Equal(Rambo.Models.HeroActionType.Mine, GameStart.Field<Rambo.Models.HeroActionData>(gui.TryGet(heroSelect), "_data").Type);
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Any(c => GameStart.Field<object>(c, "_hero") != null), "the hero select's cards");
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Elements.HeroSelectItem>().First(c => GameStart.Field<object>(c, "_hero") != null), "MainButton");
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Rambo.Tools.HeroTool>().Length == 1, "the hero's placing tool");
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Tools.HeroTool>().Single(), Rambo.Views.Behaviours.CanvasButtonType.Accept);
			GameStart.RunUntil(() => GameStart.Logic.Data.self.heroes.Values.Any(h => h.mapId == GameStart.Logic.Data.map.id), "the hero on the mine");
			var mineHero = GameStart.Logic.Data.self.heroes.Keys.Single(id => GameStart.Logic.Data.self.heroes[id].mapId == GameStart.Logic.Data.map.id);
			GameStart.RunUntil(() => (string)_host.Server.StateOf(userId)["self"]["heroes"][mineHero.ToString()]["mapId"] == GameStart.Logic.Data.map.id, "the stand-in puts the hero on the mine");
			GameStart.RunUntil(() => gui.TryGet<ScreenMine>() != null, "the mine screen again");
			screen = gui.TryGet<ScreenMine>();
			Assert.Equal("Heroes: 1/1", GameStart.Field<UnityEngine.UI.Text>(screen, "_unitsHeader").text);
			GameStart.Tap(screen, "MapButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.GlobalMap, "the global map from the mine", 60);
			popup = GameStart.TapCell<Rambo.GlobalMap.MineGlobalItemPopup>("mine1");
			Assert.Equal("Player's mine", GameStart.Field<UnityEngine.UI.Text>(GameStart.Bubble("mine1"), "_name").text);
			Assert.False(popup.transform.Find("Back/Enemy").gameObject.activeSelf);
			Assert.Equal("Produces 60 iron", GameStart.Field<UnityEngine.UI.Text>(popup, "_ownedText").text);
			GameStart.Tap(popup, "Back/Owned/GoHomeButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.OurMine, "the player's mine by its go home", 60);
			Assert.Equal(userId, GameStart.Logic.Data.map.owner);

			// The mine's iron comes to the home base by truck. Home by the map's home popup, the iron truck stands there. An
			// hour on the stand-in's clock, it brings the hour's production (the rules' tribute, its popup's 60 iron), which its
			// tap puts in the player's iron, on the client and the stand-in; its second tap, nothing produced since, collects
			// nothing and sends nothing.
			GameStart.Tap(gui.TryGet<ScreenMine>(), "MapButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.GlobalMap, "the global map from the mine again", 60);
			GameStart.Tap(GameStart.TapCell<GlobalItemPopup>("home"), "Back/Buttons/GoHomeButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location, "home from the mine", 60);
			System.Func<Rambo.Views.Transport.PickupView> ironTruck = () => UnityEngine.Object.FindObjectsOfType<Rambo.Views.Transport.PickupView>()
				.SingleOrDefault(t => t.ViewModel != null && t.ViewModel._resourceType == "iron");
			GameStart.RunUntil(() => ironTruck() != null, "the iron truck at home", 60);
			try
			{
				_host.Server.ClockAheadForTest = System.TimeSpan.FromHours(1);
				GameStart.Restart();
			}
			finally
			{
				_host.Server.ClockAheadForTest = System.TimeSpan.Zero;
			}
			GameStart.RunUntil(() => ironTruck() != null && !Rambo.Common.UiLockController.Locked, "the iron truck an hour on", 60);
			Assert.Equal(60, GameStart.Logic.Queries.GetMinesTribute("iron", GameStart.Logic.TimeProvider.GetTime()).tribute);
			var resources = GameStart.Logic.Data.self.player.resources;
			int iron = resources["iron"];
			int collects = _host.Server.CommandNames.Count(n => n == "collectTribute");
			var truck = ironTruck();
			truck.OnClicked();
			GameStart.RunUntil(() => resources["iron"] > iron, "the truck's iron collected");
			Assert.Equal(iron + 60, resources["iron"]);
			Assert.Equal(0, GameStart.Logic.Queries.GetMinesTribute("iron", GameStart.Logic.TimeProvider.GetTime()).tribute);
			Assert.True(truck != null && truck.ViewModel.Collected);
			truck.OnClicked();
			HeadlessPlayer.RunFrames(10);
			Assert.Equal(iron + 60, resources["iron"]);
			GameStart.Logic.SendBatchForce();
			GameStart.RunUntil(() => (int?)_host.Server.StateOf(userId)["self"]["player"]["resources"]["iron"] == iron + 60, "the stand-in gives the player the truck's iron");
			Assert.Equal(collects + 1, _host.Server.CommandNames.Count(n => n == "collectTribute"));
		}
	}
}
