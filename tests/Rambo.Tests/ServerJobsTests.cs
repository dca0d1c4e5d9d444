using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Elravan.Common;
using Rambo.Services.ViewServices;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.ChestInfo;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Clans.Headhunting;
using Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo;
using Rambo.Gui.Controllers.Inbox;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Views.Behaviours;
using Rambo.Views.ClanBase;
using UnityEngine;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// The jobs that rest on what the server stand-in keeps and answers, driven from the start: a fresh player
	/// reaches the home base against it, acts as the client lets a user act, and the stand-in's answers
	/// (computed by the rules on the player's state, or from what it stores) come back into the game.
	/// </summary>
	[Collection("Engine")]
	public class ServerJobsTests : IClassFixture<GameServerHost>
	{
		private readonly GameServerHost _host;

		public ServerJobsTests(GameServerHost host)
		{
			_host = host;
		}

		/// <summary>A new player by GameStart.ToHomeBase, until its first batch.</summary>
		private void Start()
		{
			var batches = _host.Server.Received.Count(r => r.Name == "batch");
			GameStart.ToHomeBase(_host);
			GameStart.RunUntil(() => _host.Server.Received.Count(r => r.Name == "batch") > batches, "the new player's first batch", 60);
		}

		private static void Call(object target, string method)
		{
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, null);
		}

		[Fact]
		public void ABuildingStartedStaysAfterARestartAndASecondWaitsForTheBuilder()
		{
			Start();
			var userId = GameStart.Logic.Data.self.userId;

			// The market's buy tool places a sawmill and its accept starts the build.
			GameStart.Container.Use<IBuyToolService>().BuyMapItem("resGenerator", null);
			HeadlessPlayer.RunFrames(5);
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<BuyTool>().First(), CanvasButtonType.Accept);
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(1, GameStart.Count("resGenerator"));

			// A second while the one builder works: the build is refused.
			GameStart.Container.Use<IBuyToolService>().BuyMapItem("resGenerator", null);
			HeadlessPlayer.RunFrames(5);
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<BuyTool>().First(), CanvasButtonType.Accept);
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(1, GameStart.Count("resGenerator"));

			// The stand-in ran the build on its copy of the state once the batch came.
			GameStart.Logic.SendBatchForce();
			GameStart.RunUntil(() => _host.Server.StateOf(userId)["map"]["items"].AsObject().Any(i => (string)i.Value["defId"] == "resGenerator"),
				"the stand-in keeps the sawmill");

			GameStart.Restart();
			Assert.Equal(1, GameStart.Count("resGenerator"));
			Assert.Equal("building", GameStart.Logic.Data.map.items.Values.Single(i => i.defId == "resGenerator").state.stateId);
		}

		[Fact]
		public void TheWelcomeMessageInTheInboxIsClaimedOnceForItsReward()
		{
			Start();
			var userId = GameStart.Logic.Data.self.userId;
			Assert.True(GameStart.Logic.Data.self.inboxMessages.ContainsKey("welcome"));
			int bucks = GameStart.Logic.Data.self.player.resources["bucks"];

			// The inbox as the task list's button opens it, once the message shows (its texts loaded); its row, and its claim button.
			GameStart.RunUntil(() => GameStart.Container.Use<IDataCenter>().InboxModel.GetItems().Any(m => m.id == "welcome"), "the message shows");
			var screen = UnityEngine.Object.FindObjectsOfType<ScreenMain>().Single();
			GameStart.Tap(screen, "Tasks/TasksButton");
			GameStart.Tap(screen.TaskList, "InboxButton");
			var inbox = GameStart.Container.Use<IGuiManager>().TryGet<InboxWindow>();
			GameStart.Tap(Row(inbox, "welcome"), "");
			// The row tapped shows selected (its back, its title's colour), the other not; each shows its type's icon.
			Assert.Equal("back_selected", GameStart.Field<UnityEngine.UI.Image>(Row(inbox, "welcome"), "_back").sprite?.name);
			Assert.Equal("back_unselected", GameStart.Field<UnityEngine.UI.Image>(Row(inbox, "raidChain"), "_back").sprite?.name);
			Assert.NotEqual(GameStart.Field<UnityEngine.UI.Text>(Row(inbox, "raidChain"), "_title").color, GameStart.Field<UnityEngine.UI.Text>(Row(inbox, "welcome"), "_title").color);
			Assert.Equal("limitedChest", GameStart.Field<UnityEngine.UI.Image>(Row(inbox, "welcome"), "_icon").sprite?.name);
			Assert.Equal("inboxMessage", GameStart.Field<UnityEngine.UI.Image>(Row(inbox, "raidChain"), "_icon").sprite?.name);
			GameStart.Tap(inbox, "Body/InboxCollectView(Clone)/ClaimButton");
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(bucks + 100, GameStart.Logic.Data.self.player.resources["bucks"]);
			// What it gave shows, with no chest.
			Assert.NotNull(GameStart.Container.Use<IGuiManager>().TryGet<Rambo.Gui.Controllers.Elements.UiEffectModal>());
			Assert.Equal("bucks", GameStart.Field<UnityEngine.UI.Image>(UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Elements.HeroBoostConsumableElement>().Single(), "_icon").sprite?.name);
			Assert.False(GameStart.Logic.Data.self.inboxMessages.ContainsKey("welcome"));

			// The window stays with the raid chain's news: its row offers no claim, its button opens the chain's screen, then its map.
			// The claim sent again: the rules refuse it, nothing more is given.
			Assert.Equal(new[] { "raidChain" }, GameStart.Container.Use<IDataCenter>().InboxModel.GetItems().Select(m => m.id));
			GameStart.Tap(Row(inbox, "raidChain"), "");
			Assert.Null(inbox.transform.Find("Body/InboxCollectView(Clone)"));
			GameStart.Tap(inbox, "Body/InboxNpcChainView(Clone)/ChainButton");
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.NpcChain.NpcChainSelectScreenElement>().Single(e => e.Data != null), "Available/Preview/GoButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.NpcChainGlobalMap, "the chain's map");
			string refused = null;
			GameStart.Logic.CommandFailed += message => refused = message;
			GameStart.Logic.Commands.ClaimInboxMessageRewards("welcome", null);
			HeadlessPlayer.RunFrames(5);
			Assert.NotNull(refused);
			Assert.Equal(bucks + 100, GameStart.Logic.Data.self.player.resources["bucks"]);

			// The stand-in ran the claim on its copy: after a restart the message stays claimed.
			GameStart.Logic.SendBatchForce();
			GameStart.RunUntil(() => (int)_host.Server.StateOf(userId)["self"]["player"]["resources"]["bucks"] == bucks + 100, "the stand-in gave the reward");
			GameStart.Restart();
			Assert.False(GameStart.Logic.Data.self.inboxMessages.ContainsKey("welcome"));
			Assert.Equal(bucks + 100, GameStart.Logic.Data.self.player.resources["bucks"]);
		}

		private static InboxListItem Row(InboxWindow inbox, string id)
		{
			return inbox.GetComponentsInChildren<InboxListItem>().Single(r => r.InboxItemData.id == id);
		}

		[Fact]
		public void AClanIsCreatedJoinedByASecondPlayerDonatedToAndLeft()
		{
			// The first player: a clan under a name the stand-in's clans hold is refused; one under a new name is made.
			Start();
			var leader = GameStart.Logic.Data.self.userId;
			var clans = GameStart.Container.Use<IDataCenter>().ClanManager;
			var executed = _host.Server.Received.Count(r => r.Name == "execute");
			clans.CreateClan("Iron Wolves", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => _host.Server.Received.Count(r => r.Name == "execute") > executed, "createClan sent");
			HeadlessPlayer.RunFrames(10);
			Assert.Null(GameStart.Logic.Clan);
			clans.CreateClan("Alpha", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null && GameStart.Logic.Data.self.clanRole == "leader", "the clan made");
			var clanId = GameStart.Logic.Clan.id;

			// The second player finds it open, joins, donates and leaves.
			Start();
			clans = GameStart.Container.Use<IDataCenter>().ClanManager;
			clans.JoinClan(clanId, "", null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null && GameStart.Logic.Data.self.clanId == clanId, "joined");
			var member = GameStart.Logic.Data.self.userId;
			Assert.Equal(new[] { leader, member }.OrderBy(i => i), GameStart.Logic.Clan.members.Keys.OrderBy(i => i));
			int bucks = GameStart.Logic.Data.self.player.resources["bucks"];

			var donated = false;
			clans.DonateResources(new Dictionary<string, int> { { "bucks", 100 } }, false, () => donated = true);
			GameStart.RunUntil(() => donated, "donated");
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(bucks - 100, GameStart.Logic.Data.self.player.resources["bucks"]);
			Assert.Equal(100, GameStart.Logic.Clan.resources["bucks"]);
			Assert.Equal(100, (int)_host.Server.ClanOf(clanId)["resources"]["bucks"]);

			clans.LeaveClan(null);
			GameStart.RunUntil(() => GameStart.Logic.Clan == null && GameStart.Logic.Data.self.clanId == null, "left");
			Assert.Null(_host.Server.ClanOf(clanId)["members"][member]);
			Assert.NotNull(_host.Server.ClanOf(clanId)["members"][leader]);
		}

		[Fact]
		public void AClanPerkResearchRunsOneAtATimeAndIsTheClansWhenItsTimeIsUp()
		{
			Start();
			var clans = GameStart.Container.Use<IDataCenter>().ClanManager;
			clans.JoinClan("c1", "", null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "joined Iron Wolves");
			Assert.Equal(0, clans.ClanHeadquartersLevel);

			// The laboratory's tap on the headquarters' health: its first grade, for the grade's research time.
			clans.ResearchPerkPackNextGrade("defense", "hqHealth", null);
			GameStart.RunUntil(() => GameStart.Logic.Clan.perkGradeResearch != null, "the research runs");
			var endTime = GameStart.Logic.Clan.perkGradeResearch.endTime;
			Assert.Equal(0, GameStart.Logic.Clan.perkGradeResearch.gradeIndex);
			Assert.InRange(clans.GetPerkResearchTimeLeft(), 3500000, 3600000);

			// A second research while it runs: refused, the running one stays.
			var executed = _host.Server.Received.Count(r => r.Name == "execute");
			clans.ResearchPerkPackNextGrade("defense", "hqHealth", null);
			GameStart.RunUntil(() => _host.Server.Received.Count(r => r.Name == "execute") > executed, "sent");
			HeadlessPlayer.RunFrames(10);
			Assert.Equal(endTime, GameStart.Logic.Clan.perkGradeResearch.endTime);
			Assert.Equal(endTime, (double)_host.Server.ClanOf("c1")["perkGradeResearch"]["endTime"]);

			// An hour on, the research ends: the grade is the clan's and the member's.
			GameStart.Logic.TimeProvider.Sync(GameStart.Logic.TimeProvider.GetTime() + 3600000);
			GameStart.RunUntil(() => GameStart.Logic.Clan.perkGradeResearch == null, "the research ended");
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(0, GameStart.Logic.Clan.perksTrees["defense"]["hqHealth"]);
			Assert.Equal(0, clans.GetGradeIndex("defense", "hqHealth"));
		}

		/// <summary>
		/// A new clan asks for its chest and is given the week's (defs clanChest) once; the clan window's chest tab shows
		/// its progress, none of the first chest's 100 points, and no collect button, as the player earned no reward.
		/// </summary>
		[Fact]
		public void AClanIsGivenItsChestOnceForThePeriodAndItsWindowShowsItWithNothingToCollect()
		{
			Start();
			var asked = _host.Server.CommandNames.Count(n => n == "updateClanChest");
			GameStart.Container.Use<IDataCenter>().ClanManager.CreateClan("Charlie", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null && GameStart.Logic.Clan.clanChest != null, "the clan's chest given");
			// Asked at once for a clan with no chest and by the first setup's refresh; with the chest given, no more.
			HeadlessPlayer.RunFrames(150);
			Assert.InRange(_host.Server.CommandNames.Count(n => n == "updateClanChest") - asked, 1, 2);
			var chest = GameStart.Logic.Clan.clanChest;
			Assert.Equal(chest.startTime, (double)_host.Server.ClanOf(GameStart.Logic.Clan.id)["clanChest"]["startTime"]);
			Assert.Equal(chest.startTime + 518400000, chest.endTime);

			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "ClanButton");
			GameStart.TapTab(gui.TryGet<ClanInfoDialog>(), "Chest");
			HeadlessPlayer.RunFrames(5);
			var content = UnityEngine.Object.FindObjectsOfType<ClanChestContent>().Single();
			var progress = GameStart.Field<Rambo.Gui.Controllers.Elements.ResourceProgresBar>(content, "_chestProgress");
			Assert.Equal(100L, GameStart.Field<long>(progress, "_capacity"));
			Assert.Equal(0L, GameStart.Field<long>(progress, "_currentValue"));
			Assert.Equal("0/1", GameStart.Field<UnityEngine.UI.Text>(content, "_chestLevel").text);
			Assert.False(GameStart.Field<Rambo.Tutorial.SpecialButton>(content, "_collectButton").gameObject.activeSelf);
		}

		/// <summary>
		/// What a member opens from the clan screens while the clan is neither at war nor hunting: the clan
		/// window's headhunting tab shows the hunt's two chests (the defs') as milestones; the workshop lists the
		/// clan war blueprint as held back until a war, with no craft button.
		/// </summary>
		[Fact]
		public void AClanMemberSeesTheHeadhuntingChestsAndTheClanWarBlueprintWhoseCraftWaitsForAWar()
		{
			Start();
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Container.Use<IDataCenter>().ClanManager.JoinClan("c1", "", null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "joined Iron Wolves");

			// The clan window's headhunting tab, then the hunt window's competition tab: the player's clan with its milestones.
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "ClanButton");
			GameStart.TapTab(gui.TryGet<ClanInfoDialog>(), "HeadHunting");
			HeadlessPlayer.RunFrames(5);
			GameStart.RunUntil(() => gui.TryGet<ClanHeadhuntingInfoView>().transform.Find("_competitionBtn").GetComponent<UnityEngine.UI.Button>().interactable, "its tab buttons unlocked once the batch is answered", 30);
			GameStart.Tap(gui.TryGet<ClanHeadhuntingInfoView>(), "_competitionBtn");
			HeadlessPlayer.RunFrames(5);
			var milestones = GameStart.Field<List<MilestoneView>>(UnityEngine.Object.FindObjectsOfType<HeadhuntingCompetitionUserElementView>().Single(), "_milestonesCache");
			Assert.Equal(new[] { 10, 50 }, milestones.Select(m => m.ViewModel.Points));

			// The workshop: the clan war blueprint says when it can be crafted and offers no craft.
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Views.WorkshopView>().Single(), CanvasButtonType.Craft);
			var workshop = gui.TryGet<WorkshopDialog>();
			var blueprint = GameStart.Field<Dictionary<string, WorkshopDialogItem>>(GameStart.Field<WorkshopDialogContentCraft>(workshop, "_craftContent"), "_items")["clanwarblueprint"];
			Assert.Equal("Available only during a clan war", GameStart.Field<UnityEngine.UI.Text>(blueprint, "_notAvailableLabel").text);
			Assert.False(GameStart.Field<Component>(blueprint, "_craftButtonsSlot").gameObject.activeSelf);
		}

		/// <summary>The clan club's menu on the clan base: its speedup button, then the hour's step, then the dialog's OK.</summary>
		private static void SpeedUpTheHourFromTheClubMenu()
		{
			var club = UnityEngine.Object.FindObjectsOfType<ClanClubView>().Single();
			club.SetSelected();
			HeadlessPlayer.RunFrames(2);
			var buttons = GameStart.Field<System.Collections.IDictionary>(GameStart.Field<LocationMapItemMenuManager>(club, "_menuManager"), "_buttons");
			GameStart.Field<UnityEngine.UI.Button>((Component)buttons[CanvasButtonType.SpeedUp], "_button").onClick.Invoke();
			GameStart.Field<UnityEngine.UI.Button>((Component)buttons[CanvasButtonType.SpeedUpByTime3], "_button").onClick.Invoke();
			HeadlessPlayer.RunFrames(2);
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single(), "ResourcesBlock/OkButton");
		}

		/// <summary>
		/// A perk research of the player's own clan sped up from the clan club's menu, its hour's step finishing it, for
		/// the gems the rules price it at (36) is the clan's at once; the next grade's (two hours) hour step costs 36
		/// again, more than the player has left: the dialog's OK sends nothing.
		/// </summary>
		[Fact]
		public void AClanPerkResearchIsSpedUpForItsGemsAndASpeedupBeyondThemIsRefused()
		{
			Start();
			var clans = GameStart.Container.Use<IDataCenter>().ClanManager;
			clans.CreateClan("Bravo", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the clan made");
			clans.ResearchPerkPackNextGrade("defense", "hqHealth", null);
			GameStart.RunUntil(() => GameStart.Logic.Clan.perkGradeResearch != null, "the research runs");
			var onBase = false;
			GameStateManager.GoToOurCarrier(() => onBase = true);
			GameStart.RunUntil(() => onBase, "on the clan base", 60);

			// The whole hour sped up: the gems taken, the grade finished by the client's own finalize.
			int real = GameStart.Logic.Data.self.player.resources["real"];
			SpeedUpTheHourFromTheClubMenu();
			GameStart.RunUntil(() => GameStart.Logic.Clan.perkGradeResearch == null, "the research ended");
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(0, clans.GetGradeIndex("defense", "hqHealth"));
			Assert.Equal(real - 36, GameStart.Logic.Data.self.player.resources["real"]);

			// The next grade's hour with the gems left: refused, the research keeps its end and the player the gems.
			clans.ResearchPerkPackNextGrade("defense", "hqHealth", null);
			GameStart.RunUntil(() => GameStart.Logic.Clan.perkGradeResearch != null, "the next grade's research runs");
			var endTime = GameStart.Logic.Clan.perkGradeResearch.endTime;
			var sent = _host.Server.CommandNames.Count(n => n == "speedupPerkResearch");
			SpeedUpTheHourFromTheClubMenu();
			HeadlessPlayer.RunFrames(10);
			Assert.Equal(sent, _host.Server.CommandNames.Count(n => n == "speedupPerkResearch"));
			Assert.Equal(endTime, GameStart.Logic.Clan.perkGradeResearch.endTime);
			Assert.Equal(real - 36, GameStart.Logic.Data.self.player.resources["real"]);
		}

		/// <summary>The workshop's menu, its craft button, then the craft tab of the dialog it opens.</summary>
		private static WorkshopDialogContentCraft OpenTheWorkshopsCraft(Rambo.Views.WorkshopView view)
		{
			view.SetSelected();
			HeadlessPlayer.RunFrames(2);
			var buttons = GameStart.Field<System.Collections.IDictionary>(GameStart.Field<LocationMapItemMenuManager>(view, "_menuManager"), "_buttons");
			GameStart.Field<UnityEngine.UI.Button>((Component)buttons[CanvasButtonType.Craft], "_button").onClick.Invoke();
			var dialog = GameStart.Container.Use<IGuiManager>().TryGet<WorkshopDialog>();
			GameStart.TapTab(dialog, "Craft");
			return GameStart.Field<WorkshopDialogContentCraft>(dialog, "_craftContent");
		}

		/// <summary>
		/// The medal blueprint crafted from the workshop's dialog for its 50 bucks and steel; while it runs the
		/// dialog's button is not shown, its finish button asks the speed-up's gems, and the craft sent anyway is refused; a minute on it is ready and the workshop's
		/// bubble collects the medal; sent again without the steel it is refused, nothing paid.
		/// </summary>
		[Fact]
		public void AWorkshopCraftsABlueprintForItsCostAndGivesItsResultAtTheCollect()
		{
			Start();
			var self = GameStart.Logic.Data.self;
			var view = (Rambo.Views.WorkshopView)Rambo.Tutorial.Helpers.MapHelper.FindItemView(GameStart.Container.Use<IDataCenter>(), "workshop");
			var model = GameStart.Container.Use<IDataCenter>().MapModel.GetMapItems<Rambo.Models.WorkshopModel>().Single();
			int bucks = self.player.resources["bucks"];
			GameStart.Tap(GameStart.Field<Dictionary<string, WorkshopDialogItem>>(OpenTheWorkshopsCraft(view), "_items")["medalBlueprint"], "CraftButtonsSlot/CraftButton");
			GameStart.RunUntil(() => model.State.stateId == "crafting", "crafting");
			Assert.Equal("medalBlueprint", model.ActiveBlueprintId);
			Assert.Equal(bucks - 50, self.player.resources["bucks"]);
			Assert.False(self.heroBoostConsumables.ContainsKey("steel"));
			var endTime = model.State.endTime;

			// While it runs: the dialog's craft button is not shown; the craft sent anyway is refused.
			var sent = _host.Server.CommandNames.Count(n => n == "startCraft");
			var row = GameStart.Field<Dictionary<string, WorkshopDialogItem>>(OpenTheWorkshopsCraft(view), "_items")["medalBlueprint"];
			Assert.False(row.transform.Find("CraftButtonsSlot/CraftButton").gameObject.activeInHierarchy);
			// Its finish button asks to speed the craft up for the gems its time costs.
			GameStart.Tap(row, "SpeedupButtonsSlot/FinishButton");
			var asked = UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.SimpleDialog>().Single().transform.Find("ResourcesBlock/OkButton").GetComponentInChildren<UnityEngine.UI.Text>().text;
			Assert.Equal(model.SpeedUpCost.GetResource("real").ToString(), asked);
			GameStart.Container.Use<IGuiManager>().CloseAllDialogs();
			model.Craft("medalBlueprint", true);
			GameStart.RunUntil(() => _host.Server.CommandNames.Count(n => n == "startCraft") > sent, "sent");
			HeadlessPlayer.RunFrames(10);
			Assert.Equal("medalBlueprint", model.ActiveBlueprintId);
			Assert.Equal(endTime, model.State.endTime);
			Assert.Equal(bucks - 50, self.player.resources["bucks"]);

			// A minute on the craft is ready; the bubble's tap collects the medal.
			GameStart.Logic.TimeProvider.Sync(GameStart.Logic.TimeProvider.GetTime() + 60000);
			GameStart.RunUntil(() => model.State.stateId == "ready", "ready");
			var bubble = GameStart.Field<GameObject>(GameStart.Field<LocationMapItemMenuManager>(view, "_menuManager"), "_infoBubble");
			GameStart.Tap(bubble.transform.parent, bubble.name);
			GameStart.RunUntil(() => model.State.stateId == "idle" && self.heroBoostConsumables["medal"] == 3, "the medal collected");
			Assert.Null(model.ActiveBlueprintId);

			// Without the steel (and gems not asked): refused, nothing paid.
			sent = _host.Server.CommandNames.Count(n => n == "startCraft");
			model.Craft("medalBlueprint", true);
			GameStart.RunUntil(() => _host.Server.CommandNames.Count(n => n == "startCraft") > sent, "sent again");
			HeadlessPlayer.RunFrames(10);
			Assert.Equal("idle", model.State.stateId);
			Assert.Equal(bucks - 50, self.player.resources["bucks"]);
			Assert.Equal(3, self.heroBoostConsumables["medal"]);
		}

		/// <summary>The market's Premium tab, and a tap on the product's element there.</summary>
		private static void BuyFromThePremiumTab(string productId)
		{
			var client = typeof(GameStateManager).Assembly;
			var market = GameStart.Container.Use<IGuiManager>().Show(client.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket"), null, Elravan.Gui.DisplayMode.Screen, true, null, null);
			market.GetType().GetMethod("Init", new[] { client.GetType("Rambo.Gui.Controllers.MarketType") }).Invoke(market, new[] { Enum.Parse(client.GetType("Rambo.Gui.Controllers.MarketType"), "Premium") });
			HeadlessPlayer.RunFrames(2);
			var element = UnityEngine.Object.FindObjectsOfType(client.GetType("Rambo.Gui.Controllers.Elements.Market.PremiumElement"))
				.Single(e => e.GetType().GetProperty("Data").GetValue(e) is Rambo.Gui.Data.MarketInAppData data && data.DefId == productId);
			GameStart.Tap((Component)element, "MainButton");
		}

		/// <summary>
		/// The gems product bought from the market's Premium tab: unpaid the purchase fails and nothing is registered;
		/// once the billing stand-in grants it, its receipt is registered, the purchase consumed and its 100 gems (its 10
		/// bonus counted in them) given, as its card shows them; the subscription granted, bought by its window's purchase
		/// button, gives its tier and its rented hero; a receipt the billing never granted is refused, nothing given.
		/// </summary>
		[Fact]
		public void AGrantedTestPurchaseGivesItsGemsAndAnUngrantedReceiptNothing()
		{
			Start();
			var self = GameStart.Logic.Data.self;
			int real = self.player.resources["real"];
			var failed = false;
			GameStart.Container.Use<Elravan.Payments.IPaymentManager>().PurchaseFailed += payment => failed = true;
			BuyFromThePremiumTab("rambo.gems.small");
			GameStart.RunUntil(() => failed, "the purchase failed");
			HeadlessPlayer.RunFrames(5);
			Assert.DoesNotContain("registerIap", _host.Server.CommandNames);
			Assert.Equal(real, self.player.resources["real"]);

			Prime31.GoogleIAB.GrantPurchaseForTest("rambo.gems.small");
			BuyFromThePremiumTab("rambo.gems.small");
			GameStart.RunUntil(() => self.player.resources["real"] == real + 100, "the gems given");
			Assert.Equal(1, self.counterIapPurchased);
			Assert.Empty(self.pendingPayments);

			// The subscription, granted: the Premium tab's subscription opens its window, whose tier shows its rented
			// hero and whose purchase button buys it; the window then shows the tier as the player's, the hero his.
			Prime31.GoogleIAB.GrantPurchaseForTest("rambo.narcosclub.month");
			var gui = GameStart.Container.Use<IGuiManager>();
			gui.CloseAllDialogs();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "ShopButton");
			GameStart.TapTab(gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket")), "Premium");
			var client = typeof(ScreenLocal).Assembly;
			// The gems given are what the gems product's card shows: its amount and its "+ bonus".
			var gems = (Component)UnityEngine.Object.FindObjectsOfType(client.GetType("Rambo.Gui.Controllers.Elements.Market.PremiumElement"))
				.Single(e => e.GetType().GetProperty("Data").GetValue(e) is Rambo.Gui.Data.MarketInAppData data && data.DefId == "rambo.gems.small");
			Assert.Equal(real + int.Parse(GameStart.Field<UnityEngine.UI.Text>(gems, "_topText").text) + int.Parse(GameStart.Field<UnityEngine.UI.Text>(gems, "_bonusText").text.TrimStart('+', ' ')), self.player.resources["real"]);
			var element = UnityEngine.Object.FindObjectsOfType(client.GetType("Rambo.Gui.Controllers.Elements.Market.PremiumElement"))
				.Single(e => e.GetType().GetProperty("Data").GetValue(e)?.GetType().Name == "MarketSubscriptionData");
			GameStart.Tap((Component)element, "MainButton");
			var tier = (Component)UnityEngine.Object.FindObjectOfType(client.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionTierView"));
			var reward = tier.GetComponentInChildren(client.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionHighlightedRewardView"));
			Assert.StartsWith("Ready in ", GameStart.Field<UnityEngine.UI.Text>(reward, "_text").text);
			var button = tier.GetComponentInChildren(client.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionPurchaseButtonView"));
			GameStart.Field<UnityEngine.UI.Button>(button, "_purchaseButton").onClick.Invoke();
			GameStart.RunUntil(() => GameStart.Logic.Queries.GetActiveSubscriptionTier("narcosClub", GameStart.Logic.TimeProvider.GetTime()) == 0, "the subscription's tier");
			HeadlessPlayer.RunFrames(5);
			var buttons = GameStart.Field<Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionButtonsView>(tier, "_buttonsView");
			Assert.StartsWith("Narcos club is yours for ", GameStart.Field<UnityEngine.UI.Text>(buttons, "infoText").text);
			Assert.Empty(GameStart.Field<System.Collections.IList>(buttons, "purchaseButtons"));
			Assert.Contains(self.heroes.Values, hero => hero.defId == "sicario");

			// A receipt of a purchase the billing never granted (no test purchase), as the receipt check sends it: refused.
			var purchase = new System.Text.Json.Nodes.JsonObject { ["orderId"] = "GPA.1", ["productId"] = "rambo.gems.small", ["purchaseState"] = 0 };
			var receipt = new System.Text.Json.Nodes.JsonObject { ["data"] = purchase.ToJsonString(), ["signature"] = "" };
			lanvetor.rambo.commonTypes.CheckRecieptResult refused = null;
			GameStart.Logic.ServerCommands.RegisterIap(receipt.ToJsonString(), "android", r => refused = r);
			GameStart.RunUntil(() => refused != null, "the receipt answered");
			Assert.False(refused.success);
			HeadlessPlayer.RunFrames(5);
			Assert.Empty(self.pendingPayments);
			Assert.Equal(real + 100, self.player.resources["real"]);
		}

		/// <summary>
		/// The wheel lottery from the start: the first day's reward gives the 100 gems its day shows and a wheel token, the
		/// black market the wheel asks for is built, the hero screen's consumables tab shows the token and its dialog's yes
		/// opens the wheel, whose sectors the stand-in draws from the lottery's chest (one of each reward category); the play button spends the
		/// token and the sector won gives its reward; the reset button without tokens buys its ten with 20 gems and
		/// draws the sectors anew; a spin sent without its price is refused, nothing taken or given.
		/// </summary>
		[Fact]
		public void TheWheelIsResetAndSpunForItsTokensAndASpinWithoutItsPriceIsRefused()
		{
			Start();
			var self = GameStart.Logic.Data.self;
			var gui = GameStart.Container.Use<IGuiManager>();
			// The day's reward: the home screen's daily panel opens its dialog, whose day's tap claims it; its effect shows
			// the token.
			var panel = GameStart.Field<Rambo.Gui.Controllers.Elements.FreeDailyPanel>(gui.TryGet<ScreenLocal>(), "_freeDailyPanel");
			var tile = GameStart.Field<List<Rambo.Gui.Controllers.NpcChain.DailyRewardItem>>(panel, "_dailyItems").Single(i => i.RewardDef != null);
			GameStart.Tap(tile, "");
			var day = GameStart.Field<List<Rambo.Gui.Controllers.NpcChain.DailyRewardItem>>(gui.TryGet<DailyRewardDialog>(), "_items").Single();
			// The first day's gems shown by their icon, on the panel's tile as on the dialog's.
			Assert.Equal(new[] { "real", "real" }, new[] { tile, day }.Select(i => GameStart.Field<UnityEngine.UI.Image>(i, "_itemImage").sprite?.name));
			Assert.True(day.IsReadyToClaim);
			// The day shows its 100 gems (as gems, the code's one resource of a day), which its tap gives, its effect flying
			// them by their icon.
			Assert.Equal("x100", GameStart.Field<UnityEngine.UI.Text>(day, "_quantityText").text);
			int gems = self.player.resources["real"];
			GameStart.Tap(day, "Button");
			Assert.Equal("real", GameStart.Field<UnityEngine.UI.Image>(UnityEngine.Object.FindObjectsOfType<Rambo.Fx.GrabResourceGuiEffect>()
				.Single(e => GameStart.Field<UnityEngine.UI.Text>(e, "_text").text == "+100"), "_resourceIcon").sprite?.name);
			var effect = gui.TryGet<Rambo.Gui.Controllers.Elements.UiEffectModal>();
			GameStart.RunUntil(() => GameStart.Field<UnityEngine.UI.Text>(effect, "_text").gameObject.activeSelf, "the token shown");
			Assert.False(day.IsReadyToClaim);
			// The dialog's close button closes it.
			GameStart.Tap(gui.TryGet<DailyRewardDialog>(), "Close");
			Assert.Null(gui.TryGet<DailyRewardDialog>());
			gui.CloseAllDialogs();
			Assert.Equal(1, self.heroBoostConsumables["lotteryToken"]);
			Assert.Equal(gems + 100, self.player.resources["real"]);

			// The black market, bought and placed from the market.
			GameStart.Container.Use<IBuyToolService>().BuyMapItem("blackMarket", null);
			HeadlessPlayer.RunFrames(5);
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<BuyTool>().First(), CanvasButtonType.Accept);
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(1, GameStart.Count("blackMarket"));

			// The hero button, the consumables tab, the token, the dialog's yes: the wheel with the stand-in's sectors.
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "HeroesButton");
			HeadlessPlayer.RunFrames(2);
			GameStart.TapTab(gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.Heroes.Select.ScreenHeroSelect")), "Consumable");
			HeadlessPlayer.RunFrames(2);
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Elements.HeroBoostConsumableElement>().Single(e => e.Data?.DefId == "lotteryToken"), "_button");
			HeadlessPlayer.RunFrames(2);
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single(), "CommonBlock/YesButton");
			GameStart.RunUntil(() => self.lotteryData?.wheelLottery?.rewardCategorys != null, "the wheel's sectors");
			Assert.Equal(2, self.lotteryData.wheelLottery.rewardCategorys.Length);
			Assert.Equal(0, self.lotteryData.wheelLottery.starsCount);
			var wheel = gui.TryGet<Rambo.Gui.Controllers.Lottery.WheelLotteryPresentation>();
			// The wheel's slots show them: the hero parts and the hero, each on its hero slot.
			var slots = GameStart.Field<Rambo.Gui.Controllers.Lottery.WheelSlotController[]>(GameStart.Field<Rambo.Gui.Controllers.Lottery.LotteryWheelController>(wheel, "_wheelController"), "_slotItems");
			Assert.Equal(2, slots.Length);
			Assert.All(slots, slot => Assert.True(GameStart.Field<Rambo.Gui.Controllers.Lottery.WheelHeroSlot>(slot, "_heroSlot").gameObject.activeSelf));
			Assert.Equal(new[] { ("1", 1f) }, slots.Select(slot => GameStart.Field<UnityEngine.UI.Text>(GameStart.Field(slot, "_heroSlot"), "_starsAmount"))
				.Where(stars => stars.gameObject.activeSelf).Select(stars => (stars.text, stars.color.a)));

			// The play button: the token spent, the wheel turns to the sector won, whose hero or hero parts are given.
			int won = (self.heroParts?.Values.Sum() ?? 0) + self.heroes.Count;
			GameStart.Tap(wheel, "PlayButton");
			var turning = GameStart.Field<Rambo.Gui.Controllers.Lottery.LotteryWheelController>(wheel, "_wheelController");
			GameStart.RunUntil(() => GameStart.Field<string>(turning, "_currentState") == "play", "the wheel turns");
			// The back button while it turns, its close button locked: the wheel stays.
			gui.OnAndroidBackButtonPressed();
			Assert.NotNull(gui.TryGet<Rambo.Gui.Controllers.Lottery.WheelLotteryPresentation>());
			Time.timeScale = 100;
			try
			{
				GameStart.RunUntil(() => GameStart.Field<string>(turning, "_currentState") == "stop", "the wheel stopped");
			}
			finally
			{
				Time.timeScale = 1;
			}
			Assert.False(self.heroBoostConsumables.ContainsKey("lotteryToken"));
			Assert.True((self.heroParts?.Values.Sum() ?? 0) + self.heroes.Count > won, "the sector's reward given");

			// The reset button without tokens: the dialog's OK buys its ten for 20 gems; the sectors are drawn anew.
			int real = self.player.resources["real"];
			GameStart.Tap(wheel, "ResetButton");
			HeadlessPlayer.RunFrames(2);
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single(), "ResourcesBlock/OkButton");
			GameStart.RunUntil(() => self.player.resources["real"] == real - 20, "reset for 20 gems");
			Assert.Equal(2, self.lotteryData.wheelLottery.rewardCategorys.Length);

			// A spin sent without a token and without gems asked: refused, nothing taken or given.
			won = (self.heroParts?.Values.Sum() ?? 0) + self.heroes.Count;
			var spins = _host.Server.CommandNames.Count(n => n == "getLotteryWin");
			GameStart.Logic.ServerCommands.GetLotteryWin(false, "wheel", GameStart.Logic.TimeProvider.GetTime());
			GameStart.RunUntil(() => _host.Server.CommandNames.Count(n => n == "getLotteryWin") > spins, "sent");
			HeadlessPlayer.RunFrames(10);
			Assert.Equal(real - 20, self.player.resources["real"]);
			Assert.Equal(won, (self.heroParts?.Values.Sum() ?? 0) + self.heroes.Count);

			// The close button, free again once the reset's sectors are shown: the wheel closes and the home screen it hid
			// is back.
			Assert.Null(gui.TryGet<ScreenLocal>());
			GameStart.RunUntil(() => GameStart.Field<Rambo.Tutorial.SpecialButton>(wheel, "_closeButton").interactable, "the close button free");
			GameStart.Tap(wheel, "CloseButton");
			HeadlessPlayer.RunFrames(2);
			Assert.Null(gui.TryGet<Rambo.Gui.Controllers.Lottery.WheelLotteryPresentation>());
			Assert.NotNull(gui.TryGet<ScreenLocal>());
		}

		/// <summary>
		/// Two hero chests bought in a row from the chest dialog (its buy button and the price's OK, twice) open one after
		/// the other: the first shows its hero by name once its folder's animation ends, and its reveal's close button lets
		/// the second open. The heroes the rules gave on the stand-in are the player's; a chest no longer held is refused.
		/// </summary>
		[Fact]
		public void AChestBoughtOpensWithTheRewardsTheRulesGaveAndOneNotHeldDoesNot()
		{
			Start();
			var userId = GameStart.Logic.Data.self.userId;
			int real = GameStart.Logic.Data.self.player.resources["real"];

			var dialog = GameStart.OpenTheChestDialog("heroChest");
			GameStart.BuyOneChest(dialog);
			GameStart.BuyOneChest(dialog);
			GameStart.RunUntil(() => GameStart.Logic.Data.self.player.resources["real"] == real - 30, "both bought");
			Assert.Contains(GameStart.RevealedHero(), new[] { "Sniper", "Commando" });
			// The second waits for the first's reveal to close.
			HeadlessPlayer.RunFrames(10);
			Assert.Equal(1, _host.Server.CommandNames.Count(n => n == "openChest"));
			GameStart.CloseTheReveal();
			Assert.Contains(GameStart.RevealedHero(), new[] { "Sniper", "Commando" });
			GameStart.CloseTheReveal();
			GameStart.RunUntil(() => _host.Server.CommandNames.Count(n => n == "openChest") == 2 && !GameStart.Container.Use<IDataCenter>().OpenChestQueue.IsRunning, "both opened");
			Assert.False(GameStart.Logic.Data.self.chests.ContainsKey("heroChest"));

			// What the rules gave on the stand-in is what the player now holds: the sniper and two heroes more.
			var kept = _host.Server.StateOf(userId)["self"];
			Assert.Equal(3, GameStart.Logic.Data.self.heroes.Count);
			Assert.Equal(kept["heroes"].AsObject().Count, GameStart.Logic.Data.self.heroes.Count);

			// A chest the player no longer holds: the rules refuse to open it, nothing is given.
			var executed = _host.Server.Received.Count(r => r.Name == "execute");
			GameStart.Logic.ServerCommands.OpenChest("heroChest");
			GameStart.RunUntil(() => _host.Server.Received.Count(r => r.Name == "execute") > executed, "sent");
			HeadlessPlayer.RunFrames(10);
			Assert.Equal(3, GameStart.Logic.Data.self.heroes.Count);
			Assert.Equal(real - 30, GameStart.Logic.Data.self.player.resources["real"]);
		}

		/// <summary>
		/// The medal chest's pack button: its 80 gems, past a new player's 50, refused (the shop offered in its stead,
		/// whose gems, granted by the billing stand-in, bought there), then it buys the pack of ten for them, the first of
		/// which opens with its medals.
		/// </summary>
		[Fact]
		public void AChestPackPastTheGemsIsRefusedAndBoughtOnceTheyAreThere()
		{
			Start();
			var self = GameStart.Logic.Data.self;
			var gui = GameStart.Container.Use<IGuiManager>();
			int real = self.player.resources["real"], medals = self.heroBoostConsumables.GetValueOrDefault("medal");
			GameStart.Tap(GameStart.OpenTheChestDialog("medalChest"), "MultipleButton");
			GameStart.Tap(gui.TryGet<SimpleDialog>(), "CommonBlock/OkButton");
			HeadlessPlayer.RunFrames(2);
			Assert.Null(gui.TryGet<ChestInfoDialog>());
			Assert.Equal(real, self.player.resources["real"]);
			Assert.DoesNotContain("buyChestPack", _host.Server.CommandNames);

			// The shop it opens: its gems product (granted), then the chest there.
			var elementType = typeof(GameStateManager).Assembly.GetType("Rambo.Gui.Controllers.Elements.Market.PremiumElement");
			Func<Func<object, bool>, Component> element = data => (Component)UnityEngine.Object.FindObjectsOfType(elementType).Single(e => data(elementType.GetProperty("Data").GetValue(e)));
			Prime31.GoogleIAB.GrantPurchaseForTest("rambo.gems.small");
			GameStart.Tap(element(data => data is Rambo.Gui.Data.MarketInAppData inApp && inApp.DefId == "rambo.gems.small"), "MainButton");
			GameStart.RunUntil(() => self.player.resources["real"] == real + 100, "the gems given");
			// Each item shows its price: the chest its gems, with the gem's icon; the gems product its store price, without it.
			var chestPrice = GameStart.Field<Component>(element(data => (data as Rambo.Gui.Data.MarketElementData)?.DefId == "medalChest"), "_priceElement");
			Assert.Equal("10", GameStart.Field<UnityEngine.UI.Text>(chestPrice, "_text").text);
			Assert.True(chestPrice.transform.Find("RealIcon")?.gameObject.activeSelf == true, "the chest's price shows the gem's icon");
			var gemsPrice = GameStart.Field<Component>(element(data => data is Rambo.Gui.Data.MarketInAppData inApp && inApp.DefId == "rambo.gems.small"), "_priceElement");
			Assert.False(gemsPrice.transform.Find("RealIcon").gameObject.activeSelf);
			GameStart.Tap(element(data => (data as Rambo.Gui.Data.MarketElementData)?.DefId == "medalChest"), "MainButton");
			var chest = gui.TryGet<ChestInfoDialog>();
			GameStart.Tap(chest, "MultipleButton");
			var buy = GameStart.Field<SimpleDialog>(chest, "_buyDialog");
			Assert.Equal("Buy the Medal chest x10 for 80 gems?", GameStart.Field<UnityEngine.UI.Text>(GameStart.Field(buy, "_resourcesBlock"), "_label").text);
			GameStart.Tap(buy, "ResourcesBlock/OkButton");
			GameStart.RunUntil(() => self.player.resources["real"] == real + 100 - 80, "the pack bought");
			GameStart.RunUntil(() => self.heroBoostConsumables.GetValueOrDefault("medal") == medals + 5, "the first chest's medals");
			Assert.Equal(9, self.chests["medalChest"]);
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("buyChestPack"), "the pack's purchase sent");
		}

		/// <summary>
		/// A player holding two heroes, the sniper and the subscription's rented sicario (the Premium tab's subscription, its
		/// window's purchase button, the purchase granted; skills0 then set), back home from a won battle (the switch home
		/// brings his data anew): the hero chest bought from its dialog reveals its hero by name once its folder's animation
		/// ends, and its reveal's close button closes it.
		/// </summary>
		[Fact]
		public void TheHeroChestOfAPlayerHoldingTwoHeroesRevealsItsHeroAndCloses()
		{
			Start();
			var gui = GameStart.Container.Use<IGuiManager>();
			var client = typeof(ScreenLocal).Assembly;
			Prime31.GoogleIAB.GrantPurchaseForTest("rambo.narcosclub.month");
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "ShopButton");
			var element = UnityEngine.Object.FindObjectsOfType(client.GetType("Rambo.Gui.Controllers.Elements.Market.PremiumElement"))
				.Single(e => e.GetType().GetProperty("Data").GetValue(e)?.GetType().Name == "MarketSubscriptionData");
			GameStart.Tap((Component)element, "MainButton");
			var window = (Component)UnityEngine.Object.FindObjectOfType(client.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionWindowView"));
			var button = window.GetComponentInChildren(client.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionPurchaseButtonView"));
			GameStart.Field<UnityEngine.UI.Button>(button, "_purchaseButton").onClick.Invoke();
			GameStart.RunUntil(() => GameStart.Logic.Data.self.heroes.Values.Any(hero => hero.defId == "sicario"), "the rented hero given");
			HeadlessPlayer.RunFrames(5);
			Assert.Equal("skills0", GameStart.Logic.Data.self.tutorialStage);
			GameStart.Field<UnityEngine.UI.Button>(window, "_closeButton").onClick.Invoke();
			GameStart.Tap((Component)gui.TryGet(client.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket")), "Close");
			HeadlessPlayer.RunFrames(2);
			GameStart.WinTheOutpostBattle();
			HeadlessPlayer.RunFrames(5);
			GameStart.HomeFromTheBattle();

			GameStart.BuyOneChest(GameStart.OpenTheChestDialog("heroChest"));
			Assert.Contains(GameStart.RevealedHero(), new[] { "Sniper", "Commando" });
			GameStart.CloseTheReveal();
			Assert.Null(gui.TryGet<Rambo.Gui.Controllers.Elements.UiEffectModal>());
			Assert.Equal(3, GameStart.Logic.Data.self.heroes.Count);
		}
	}
}
