using System;
using System.Linq;
using Elravan.Common;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Clans.Headhunting;
using Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo;
using Rambo.Gui.Controllers.Competition;
using Rambo.Gui.Controllers.Indicators;
using Rambo.Gui.Controllers.PreviewScreens;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Views.ClanGlobalMap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// The clan war, the clans' headhunting and the competitions, driven from the start against the server stand-in,
	/// which makes them from the defs and the players and clans it keeps, each opened and acted on by its own screens:
	/// a war against a clan it keeps to its result, a hunt's points and chest, the cup's places and reward once its stage
	/// ends (its clock run ahead).
	/// </summary>
	[Collection("Engine")]
	public class ClanEventsJobsTests : IClassFixture<GameServerHost>
	{
		private readonly GameServerHost _host;

		public ClanEventsJobsTests(GameServerHost host)
		{
			_host = host;
		}

		/// <summary>A new player by GameStart.ToHomeBase, until its first batch; gives the player's device (data folder, device id).</summary>
		private (string path, string device) Start()
		{
			var batches = _host.Server.Received.Count(r => r.Name == "batch");
			GameStart.ToHomeBase(_host);
			GameStart.RunUntil(() => _host.Server.Received.Count(r => r.Name == "batch") > batches, "the new player's first batch", 60);
			return (Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH"), Environment.GetEnvironmentVariable("UNITY_DEVICE_ID"));
		}

		/// <summary>The game started again on an earlier player's device, which signs in with the auth data it stored.</summary>
		private void StartAgain((string path, string device) player)
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", player.path);
			Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", player.device);
			var inits = _host.Server.Received.Count(r => r.Name == "init");
			GameStart.Launch();
			GameStart.RunUntil(() => Example.Program.AcceptTerms() && _host.Server.Received.Count(r => r.Name == "init") > inits
				&& GameStateManager.GameState == GameState.Location, "started again", 120);
		}

		/// <summary>The next run of an activity of the defs, after now: its start as the rules' scheduler counts it.</summary>
		private static double NextRun(string activityId, double now)
		{
			var defs = haxe.Json.parse(ModulesProgressionTests.Data("defs.json"));
			var activity = haxe.root.Reflect.field(haxe.root.Reflect.field(defs, "activities"), activityId);
			var scheduled = haxe.root.Reflect.field(defs, "scheduledActivities");
			var start = evtedor.modules.ActivitiesScheduler.calculateActivityStartTime(now, activityId, activity, scheduled);
			return start > now ? start : evtedor.modules.ActivitiesScheduler.calculateActivityStartTime(start + evtedor.ActivityTools.getDuration(
				haxe.Json.parse("{\"startTime\":" + start + ",\"stageDurations\":" + haxe.Json.stringify(haxe.root.Reflect.field(activity, "stageDurations")) + "}")), activityId, activity, scheduled);
		}

		/// <summary>When the stage of an activity's run that started at runStart starts.</summary>
		private static double StageStart(string activityId, double runStart, int stage)
		{
			var activity = haxe.root.Reflect.field(haxe.root.Reflect.field(haxe.Json.parse(ModulesProgressionTests.Data("defs.json")), "activities"), activityId);
			return evtedor.ActivityTools.getStageStartTime(haxe.Json.parse("{\"startTime\":" + runStart + ",\"stageDurations\":" + haxe.Json.stringify(haxe.root.Reflect.field(activity, "stageDurations")) + "}"), stage);
		}

		/// <summary>Runs the stand-in's clock so far ahead that it is that time now.</summary>
		private void ClockAt(double time)
		{
			_host.Server.ClockAheadForTest = TimeSpan.FromMilliseconds(time - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
		}

		/// <summary>A tap on a button, once it shows and takes taps (the game unlocks its buttons when it is not waiting on the server).</summary>
		private static void Press(Button button)
		{
			GameStart.RunUntil(() => button.interactable && button.gameObject.activeInHierarchy, "the button " + button.name + " to tap");
			button.onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
		}

		/// <summary>A tap on a view the code proxies the pointer's events to (a map object's label or bubble).</summary>
		private static void Tap(Rambo.Input.ExtendedEventTrigger trigger)
		{
			trigger.triggers.Single(t => t.eventID == UnityEngine.EventSystems.EventTriggerType.PointerClick).callback.Invoke(null);
			HeadlessPlayer.RunFrames(2);
		}

		/// <summary>The main screen's clan war indicator: the clan war map, with its war screen once the war's clans are in.</summary>
		private static ScreenWar OpenTheWar()
		{
			var gui = GameStart.Container.Use<IGuiManager>();
			var indicator = gui.TryGet<ScreenMain>().GetComponentsInChildren<ClanWarIndicatorView>(true).Single();
			GameStart.RunUntil(() => indicator.gameObject.activeInHierarchy, "the clan war indicator");
			HeadlessPlayer.RunFrames(1);
			Press(GameStart.Field<Rambo.Tutorial.SpecialButton>(indicator, "_button"));
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.ClanGlobalMap && gui.TryGet<ScreenWar>() != null, "the clan war map", 60);
			var screen = gui.TryGet<ScreenWar>();
			GameStart.RunUntil(() => GameStart.Field<ClanWarPanel>(screen, "_warPanel") != null, "the war screen's panel");
			return screen;
		}

		/// <summary>The main screen's hunt indicator: the clan window, its headhunting tab: the hunt's board.</summary>
		private static ClanHeadhantingBoardView OpenTheHunt()
		{
			var gui = GameStart.Container.Use<IGuiManager>();
			var indicator = gui.TryGet<ScreenMain>().GetComponentsInChildren<ClanHeadhuntingIndicatorView>(true).Single();
			GameStart.RunUntil(() => indicator.gameObject.activeInHierarchy, "the hunt's indicator");
			HeadlessPlayer.RunFrames(1);
			Press(GameStart.Field<Rambo.Tutorial.SpecialButton>(indicator, "_button"));
			HeadlessPlayer.RunFrames(1);
			GameStart.TapTab(gui.TryGet<ClanInfoDialog>(), "HeadHunting");
			HeadlessPlayer.RunFrames(2);
			return GameStart.Field<ClanHeadhantingBoardView>(gui.TryGet<ClanHeadhuntingInfoView>(), "_clanHuntingBoardContent");
		}

		/// <summary>The main screen's cup indicator: the cup, on its summary.</summary>
		private static CompetitionSummaryView OpenTheCup()
		{
			var gui = GameStart.Container.Use<IGuiManager>();
			var indicator = gui.TryGet<ScreenMain>().GetComponentsInChildren<CompetitionIndicatorView>(true).Single(i => i.ViewModel.CompetitionId == "cup");
			GameStart.RunUntil(() => indicator.gameObject.activeInHierarchy, "the cup's indicator");
			HeadlessPlayer.RunFrames(1);
			Press(GameStart.Field<Rambo.Tutorial.SpecialButton>(indicator, "_button"));
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<CompetitionSummaryView>().Any(), "the cup's summary");
			return UnityEngine.Object.FindObjectsOfType<CompetitionSummaryView>().Single();
		}

		/// <summary>The players the summary lists, once the player is matched and it lists that many, by place.</summary>
		private static Assets.Rambo.Gui.Controllers.TopPlayerFrame[] Rows(CompetitionSummaryView summary, int count)
		{
			Func<Assets.Rambo.Gui.Controllers.TopPlayerFrame[]> rows = () => summary.GetComponentsInChildren<Assets.Rambo.Gui.Controllers.TopPlayerFrame>().Where(r => r.Data != null).ToArray();
			GameStart.RunUntil(() => GameStart.Logic.Queries.GetEventOpponents("cupEvent") != null && rows().Length == count, "the cup's players");
			return rows().OrderBy(r => GameStart.Field<Text>(r, "_placeText").text).ToArray();
		}

		/// <summary>The summary's result, once the place is calculated.</summary>
		private static CompetitionSummaryResultView Result(CompetitionSummaryView summary)
		{
			GameStart.RunUntil(() => summary.GetComponentsInChildren<CompetitionSummaryResultView>().Any(r => GameStart.Field<GameObject>(r, "_place").activeSelf), "the cup's result");
			HeadlessPlayer.RunFrames(2);
			return summary.GetComponentsInChildren<CompetitionSummaryResultView>().Single();
		}

		/// <summary>The war screen's back button: home.</summary>
		private static void BackHome(ScreenWar screen)
		{
			Press(GameStart.Field<LocalScreenBackButton>(screen, "_backButton"));
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location, "home", 60);
			HeadlessPlayer.RunFrames(1);
		}

		/// <summary>The main screen's clan war indicator, shown to a leader or officer as the challenge while the clan has its
		/// war invitation: its tap, then the challenge dialog's yes.</summary>
		private static void AcceptTheWarChallenge()
		{
			var indicator = WarIndicator();
			GameStart.RunUntil(() => indicator.gameObject.activeInHierarchy, "the war challenge's indicator");
			Assert.True(indicator.ViewModel.Highlight);
			Press(GameStart.Field<Rambo.Tutorial.SpecialButton>(indicator, "_button"));
			HeadlessPlayer.RunFrames(2);
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single(), "CommonBlock/YesButton");
		}

		private static ClanWarIndicatorView WarIndicator()
		{
			return GameStart.Container.Use<IGuiManager>().TryGet<ScreenMain>().GetComponentsInChildren<ClanWarIndicatorView>(true).Single();
		}

		/// <summary>
		/// A clan of two at war: the clan war troop dialog, opened and initialized as the clan base's squads open it, then
		/// initialized again (its attacks published anew), shows one attack button for each of the defs' attacks, the view
		/// model's current attack selected.
		/// </summary>
		[Fact]
		public void TheClanWarTroopDialogShowsOneButtonForEachAttack()
		{
			var leader = Start();
			GameStart.Container.Use<IDataCenter>().ClanManager.CreateClan("Juliett", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the clan made");
			var clanId = GameStart.Logic.Clan.id;
			Start();
			GameStart.Container.Use<IDataCenter>().ClanManager.JoinClan(clanId, "", null);
			GameStart.RunUntil(() => GameStart.Logic.Clan?.warInvitation != null, "joined, the clan's invitation");
			StartAgain(leader);
			AcceptTheWarChallenge();
			GameStart.RunUntil(() => GameStart.Logic.Clan.war != null && GameStart.Logic.Data.self.clanWarFirstPeriod != null, "the war and its first period");

			var dialog = GameStart.Container.Use<IGuiManager>().ShowDialog<ClanWarTroopDialog>();
			dialog.ViewModel.Initialize();
			HeadlessPlayer.RunFrames(1);
			dialog.ViewModel.Initialize();
			HeadlessPlayer.RunFrames(1);
			var buttons = GameStart.Field<RectTransform>(dialog, "_attacksButtonsContainer").GetComponentsInChildren<DeployButton>(true);
			Assert.Equal(GameStart.Logic.Defs.clanWar.maxAttacksCount, buttons.Length);
			Assert.Equal(dialog.ViewModel.CurrentAttackIndex, Array.FindIndex(buttons, b => b.Selected));
		}

		/// <summary>
		/// A clan of one is refused the war (the defs ask two members) at the challenge of the war invitation's post in the
		/// clan's chat; on the clan base, whose war panel shows only once the post opens it, the panel's no declines the
		/// invitation on both sides for its day, and its start is refused the clan of one by the panel itself; with a
		/// second member, a soldier, who is shown no challenge, once the declined one's day is over, the leader takes the
		/// next invitation up at the war indicator and it goes to war against a clan the stand-in keeps, its invitation
		/// gone (the indicator no longer highlighted as the challenge): the war's indicator opens the clan war map with its war screen (its top button
		/// the war's top of the members at war, its chat button the chat panel), a district's label its preview, whose attack starts the rules' battle; at
		/// each stage's end the client's tick moves the war on, and at the last it is won on the points: its end window
		/// shows, the member has his reward and the clan's waits on the clan base, whose truck unloads it once and whose
		/// chat button opens the chat panel, where the clan's next invitation's post opens the clan base's war panel (the
		/// spent one's nothing), whose yes starts the next war, its clans and tops buttons the clan's info and the tops, its market button the
		/// clan market, its heroes button the hero select for the carrier, its home button home; the soldier's clan base
		/// offers him no market.
		/// </summary>
		[Fact]
		public void AClanWarIsRefusedForTooFewMembersThenRunsItsStagesToItsResultAndRewards()
		{
			var leader = Start();
			GameStart.Container.Use<IDataCenter>().ClanManager.CreateClan("Echo", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the clan made");
			var clanId = GameStart.Logic.Clan.id;
			var leaderId = GameStart.Logic.Data.self.userId;

			// One member: the challenge, from the war invitation's post in the clan's chat (the chat button, its clan tab),
			// is refused at its yes; its error dialog tells why.
			var gui = GameStart.Container.Use<IGuiManager>();
			var sent = _host.Server.CommandNames.Count(n => n == "startClanMatchmaking");
			GameStart.Logic.Commands.SetPlayerName("Mike");
			GameStart.RunUntil(() => GameStart.Container.Use<IDataCenter>().Chat.IsAuthorized, "the chat authorizes once the player has a name");
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "ChatButton");
			HeadlessPlayer.RunFrames(2);
			Press(GameStart.Field<Button>(UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Chat.ChatTabView>().Single(t => t.ViewModel is Rambo.Gui.Controllers.Chat.ClanChatTabViewModel), "_button"));
			Func<Rambo.Gui.Controllers.Chat.ChatMessageView> post = () => UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Chat.ChatMessageView>()
				.SingleOrDefault(v => GameStart.Field<long>(v, "_invitationExpireTime") == (long)GameStart.Logic.Clan.warInvitation.expireTime);
			GameStart.RunUntil(() => GameStart.Logic.Clan.warInvitation != null && post() != null, "the war invitation's post");
			Assert.Equal("Your clan can go to war. Take up the challenge?", GameStart.Field<Text>(post(), "_text").text);
			GameStart.Tap(post(), "Message");
			HeadlessPlayer.RunFrames(2);
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single(), "CommonBlock/YesButton");
			GameStart.RunUntil(() => _host.Server.CommandNames.Count(n => n == "startClanMatchmaking") > sent && gui.TryGet<SimpleDialog>() != null, "the refusal's dialog");
			Assert.Equal("A clan needs at least 2 members to go to war.", GameStart.Field<Text>(GameStart.Field<SimpleDialogControlsBlock>(gui.TryGet<SimpleDialog>(), "_commonBlock"), "_label").text);
			Assert.Null(GameStart.Logic.Clan.war);
			Assert.Null(_host.Server.ClanOf(clanId)["war"]);

			// The refusal closed by its OK, the clan base (the dock's clan button) shows no war panel until the invitation's
			// post, in its chat, opens it with its yes and no. Its no declines the invitation: gone from the clan on both
			// sides (with the search and a sent invitation), for the declined one's day; the panel then offers the start,
			// which it refuses a clan of one itself: the refusal's dialog, nothing sent.
			GameStart.Tap(gui.TryGet<SimpleDialog>(), "CommonBlock/OkButton");
			GameStart.TapMenuButton(GameStart.Container.Use<IDataCenter>().MapView.GetDock(), Rambo.Views.Behaviours.CanvasButtonType.Clan);
			GameStart.RunUntil(() => gui.TryGet<ScreenCarrier>() != null && !Rambo.Common.UiLockController.Locked, "the clan of one on the clan base", 60);
			var warPanel = GameStart.Field<ScreenCarrierMainMatchmakingPanel>(gui.TryGet<ScreenCarrierMain>(), "_warPanel");
			Assert.False(warPanel.gameObject.activeInHierarchy);
			GameStart.Tap(gui.TryGet<ScreenCarrier>(), "ChatButton");
			GameStart.RunUntil(() => post() != null, "the invitation's post on the clan base");
			var declined = GameStart.Logic.Clan.warInvitation.expireTime;
			GameStart.Tap(post(), "Message");
			Assert.True(warPanel.gameObject.activeInHierarchy);
			Assert.Equal(new[] { "Yes", "No" }, new[] { "_yesButtonLabel", "_noButtonLabel" }.Select(f => GameStart.Field<Text>(warPanel, f).text));
			var stops = _host.Server.CommandNames.Count(n => n == "stopClanMatchmaking");
			GameStart.Tap(warPanel, "NoButton");
			GameStart.RunUntil(() => _host.Server.CommandNames.Count(n => n == "stopClanMatchmaking") > stops && !Rambo.Common.UiLockController.Locked, "the no answered");
			HeadlessPlayer.RunFrames(2);
			Assert.Null(GameStart.Logic.Clan.warInvitation);
			Assert.Null(GameStart.Logic.Clan.findingEnemy);
			Assert.Null(GameStart.Logic.Clan.sentWarInvitation);
			Assert.All(new[] { "warInvitation", "findingEnemy", "sentWarInvitation" }, f => Assert.Null(_host.Server.ClanOf(clanId)[f]));
			Assert.Equal("Clan war", GameStart.Field<Text>(warPanel, "_label").text);
			Assert.Equal("Start", GameStart.Field<Text>(warPanel, "_yesButtonLabel").text);
			Assert.False(warPanel.transform.Find("NoButton").gameObject.activeSelf);
			GameStart.Tap(warPanel, "YesButton");
			Assert.NotNull(gui.TryGet<SimpleDialog>());
			Assert.Equal("A clan needs at least 2 members to go to war.", GameStart.Field<Text>(GameStart.Field<SimpleDialogControlsBlock>(gui.TryGet<SimpleDialog>(), "_commonBlock"), "_label").text);
			Assert.Equal(sent + 1, _host.Server.CommandNames.Count(n => n == "startClanMatchmaking"));

			// The declined invitation's day over (the stand-in's clock), a second player joins, a soldier: the clan's next
			// invitation shows him no challenge. The leader, back, goes to war, which takes the invitation.
			ClockAt(declined + 1000);
			var soldier = Start();
			GameStart.Container.Use<IDataCenter>().ClanManager.JoinClan(clanId, "", null);
			GameStart.RunUntil(() => GameStart.Logic.Clan?.warInvitation != null, "joined, the clan's invitation");
			HeadlessPlayer.RunFrames(2);
			Assert.False(WarIndicator().gameObject.activeInHierarchy);
			StartAgain(leader);
			gui = GameStart.Container.Use<IGuiManager>();
			AcceptTheWarChallenge();
			GameStart.RunUntil(() => GameStart.Logic.Clan.war != null && GameStart.Logic.Data.self.clanWarFirstPeriod != null, "the war and its first period");
			Assert.Null(GameStart.Logic.Clan.warInvitation);
			Assert.Null(_host.Server.ClanOf(clanId)["warInvitation"]);
			Assert.False(WarIndicator().ViewModel.Highlight);
			var war = GameStart.Logic.Clan.war;
			Assert.Equal("firstPeriod", war.stage.id);
			Assert.NotEqual(clanId, war.enemyClanId);
			Assert.Equal(2, war.members.Count);
			Assert.Equal(clanId, (string)_host.Server.ClanOf(war.enemyClanId)["war"]["enemyClanId"]);

			// The war's indicator opens the clan war map and its war screen: the enemy clan, the scout day, the labels of
			// the two districts the rules laid out, the easy one's base yet to take.
			var screen = OpenTheWar();
			Assert.Equal(war.enemyClanId, GameStart.Field<lanvetor.rambo.clanData.ClanDataBase>(screen, "_enemyClan").id);
			Assert.Equal("Scout day: take the district bases", GameStart.Field<Text>(screen, "_remainAttacksText").text);
			// Its damage top: the members at war, each row's name shown (in his clan's colour).
			var damageTop = GameStart.Field<RectTransform>(screen, "_topDamageContainer");
			GameStart.RunUntil(() => damageTop.GetComponentsInChildren<Rambo.Gui.Controllers.Elements.TopDamageElement>().Length == 3, "the war's damage top");
			Assert.All(damageTop.GetComponentsInChildren<Rambo.Gui.Controllers.Elements.TopDamageElement>(), e => Assert.True(GameStart.Field<Text>(e, "_name").color.a > 0));
			var labels = UnityEngine.Object.FindObjectsOfType<WarFirstDayBaseElement>();
			Assert.Equal(new[] { 0, 1 }, labels.Select(l => GameStart.Field<int>(l, "_districtId")).OrderBy(i => i));
			var label = labels.Single(l => GameStart.Field<int>(l, "_districtId") == 0);
			Assert.Equal("0/1", GameStart.Field<Text>(label, "_rounds").text);

			// The screen's help button: the war's help, the title and hint of each of the defs' descriptions; its close.
			GameStart.Tap(screen, "HelpButton");
			var help = (Component)gui.TryGet(typeof(ScreenWar).Assembly.GetType("Rambo.Gui.Controllers.Clans.WarHelpDialog"));
			Assert.Equal(new[] { "Scout day", "Battle day" }, GameStart.Field<Transform>(help, "_container").GetComponentsInChildren<Text>().Select(t => t.text).Where(t => t.EndsWith(" day")));
			GameStart.Tap(help, "Close");

			// Its top button: the war's top, both clans' members at war, each with his attacks' successes and failures;
			// its close.
			GameStart.Tap(screen, "TopButton");
			var warTop = gui.TryGet<WarTopDialog>();
			GameStart.RunUntil(() => warTop.GetComponentsInChildren<WarMemberElement>().Count(m => m.Data != null) == 3, "the war's top");
			Assert.All(warTop.GetComponentsInChildren<WarMemberElement>().Where(m => m.Data != null), m => Assert.Equal("0/0", GameStart.Field<Text>(m, "_successFailedAttacks").text));
			GameStart.Tap(warTop, "Close");

			// The easy district's label tapped, its preview's attack: the rules' battle, won; back on the map the district
			// is done and the war counts the member's points.
			Tap(label.GetComponent<Rambo.Input.ExtendedEventTrigger>());
			Press(GameStart.Field<Button>(label, "_previewButton"));
			GameStart.RunUntil(() => gui.TryGet<ScreenClanWarFirstPeriodPreview>() != null, "the district's preview", 60);
			HeadlessPlayer.RunFrames(2);
			Press(GameStart.Field<Button>(gui.TryGet<ScreenClanWarFirstPeriodPreview>(), "_attackButton"));
			GameStart.WinTheBattle();
			GameStart.Tap(gui.TryGet<BattleEndDialog>(), "CloseButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.ClanGlobalMap && gui.TryGet<ScreenWar>() != null, "back on the clan war map", 60);
			GameStart.Logic.SendBatchForce();
			GameStart.RunUntil(() => GameStart.Logic.Clan.war.members[leaderId].points == 10, "the won base's points");
			label = UnityEngine.Object.FindObjectsOfType<WarFirstDayBaseElement>().Single(l => GameStart.Field<int>(l, "_districtId") == 0);
			Assert.True(GameStart.Field<GameObject>(label, "_done").activeSelf);
			BackHome(gui.TryGet<ScreenWar>());

			// The first period's end: the second, whose war screen counts the member's attacks and whose map shows the
			// clans' fleets, a ship for each member at war.
			GameStart.Logic.TimeProvider.Sync((long)war.stage.endTime + 1000);
			GameStart.RunUntil(() => GameStart.Logic.Clan.war.stage.id == "secondPeriod", "the second period");
			screen = OpenTheWar();
			Assert.Equal("Attacks available", GameStart.Field<Text>(screen, "_remainAttacksText").text);
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ClanLightShip>().Length == 3, "the members' ships");
			Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<ClanHeavyShip>().Length);
			// Its chat button: the chat panel.
			GameStart.Tap(screen, "ChatButton");
			GameStart.RunUntil(() => gui.TryGet(typeof(ScreenCarrier).Assembly.GetType("Rambo.Gui.Controllers.Chat.ChatChannelSelectorView")) != null, "the war screen's chat panel");
			BackHome(screen);

			// The war's end: won, 10 points to none; its end window, the member's reward.
			int bucks = GameStart.Logic.Data.self.player.resources["bucks"];
			GameStart.Logic.TimeProvider.Sync((long)GameStart.Logic.Clan.war.stage.endTime + 1000);
			GameStart.RunUntil(() => GameStart.Logic.Clan.war == null && GameStart.Logic.Data.self.lastClanWarId == GameStart.Logic.Clan.lastWarResultInfo?.warId, "the war's result applied");
			GameStart.RunUntil(() => gui.TryGet<ClanWarEndWindow>() != null, "the war's end window", 60);
			var end = gui.TryGet<ClanWarEndWindow>();
			Assert.Equal("Echo", GameStart.Field<Text>(end, "_clanName1").text);
			Assert.Equal("10", GameStart.Field<Text>(end, "_clanScore1").text);
			Assert.Equal("0", GameStart.Field<Text>(end, "_clanScore2").text);
			Assert.True(GameStart.Field<Image>(end, "_clanIsDead2").enabled);
			// The clan's reward and the member's, each beside the bucks' icon.
			Assert.Equal(new[] { "bucks", "bucks" }, new[] { "_clanRewardsContainer", "_selfRewardsContainer" }.SelectMany(c => GameStart.Field<GameObject>(end, c).GetComponentsInChildren<BattleEndDialogIconCountItem>()).Select(i => GameStart.Field<Image>(i, "_icon").sprite?.name));
			Assert.Equal(1, GameStart.Logic.Clan.warsWon);
			Assert.Equal(bucks + 100, GameStart.Logic.Data.self.player.resources["bucks"]);
			Assert.Equal(500, GameStart.Logic.Clan.unusedReward["bucks"]);
			end.Close();

			// The clan base, by the dock's clan button: its truck holds the clan's reward; a tap unloads it into the clan's
			// bucks; emptied, it counts as collected and takes no second tap (nothing sent), the clan's bucks stay.
			GameStart.TapMenuButton(GameStart.Container.Use<IDataCenter>().MapView.GetDock(), Rambo.Views.Behaviours.CanvasButtonType.Clan);
			GameStart.RunUntil(() => gui.TryGet<ScreenCarrier>() != null && !Rambo.Common.UiLockController.Locked, "on the clan base", 60);
			var truck = UnityEngine.Object.FindObjectsOfType<Rambo.Views.Transport.PickupView>().Single();
			truck.OnClicked();
			GameStart.RunUntil(() => GameStart.Logic.Clan.resources.ContainsKey("bucks") && GameStart.Logic.Clan.resources["bucks"] == 500, "the truck unloaded");
			Assert.Empty(GameStart.Logic.Clan.unusedReward);
			Assert.Equal(500, (int)_host.Server.ClanOf(clanId)["resources"]["bucks"]);
			sent = _host.Server.CommandNames.Count(n => n == "useClanWarReward");
			GameStart.RunUntil(() => !Rambo.Common.UiLockController.Locked, "the collect answered");
			Assert.True(truck.Collected);
			truck.OnClicked();
			HeadlessPlayer.RunFrames(10);
			Assert.Equal(sent, _host.Server.CommandNames.Count(n => n == "useClanWarReward"));
			Assert.Null(gui.TryGet<SimpleDialog>());
			Assert.Equal(500, GameStart.Logic.Clan.resources["bucks"]);
			Assert.Equal(500, (int)_host.Server.ClanOf(clanId)["resources"]["bucks"]);

			// The clan base screen's chat button opens the chat panel.
			GameStart.Tap(gui.TryGet<ScreenCarrier>(), "ChatButton");
			GameStart.RunUntil(() => gui.TryGet(typeof(ScreenCarrier).Assembly.GetType("Rambo.Gui.Controllers.Chat.ChatChannelSelectorView")) != null, "the chat panel");

			// The clan, at no war, has its next invitation, posted in its chat: the post's tap opens the clan base's war
			// panel with the invitation's answers, whose yes starts the next war. The spent invitation's post (its day gone)
			// opens nothing.
			Func<bool, Rambo.Gui.Controllers.Chat.ChatMessageView[]> posted = next => UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Chat.ChatMessageView>()
				.Where(v => GameStart.Field<long>(v, "_invitationExpireTime") != -1 && next == (GameStart.Field<long>(v, "_invitationExpireTime") == (long)GameStart.Logic.Clan.warInvitation.expireTime)).ToArray();
			GameStart.RunUntil(() => GameStart.Logic.Clan.warInvitation != null && posted(true).Length == 1 && posted(false).Length > 0, "the next invitation's post");
			warPanel = GameStart.Field<ScreenCarrierMainMatchmakingPanel>(gui.TryGet<ScreenCarrierMain>(), "_warPanel");
			Assert.False(warPanel.gameObject.activeInHierarchy);
			foreach (var spent in posted(false))
				GameStart.Tap(spent, "Message");
			Assert.False(warPanel.gameObject.activeInHierarchy);
			Assert.Equal("", GameStart.Field<Text>(warPanel, "_label").text);
			GameStart.Tap(posted(true).Single(), "Message");
			Assert.True(warPanel.gameObject.activeInHierarchy);
			Assert.Equal("Clan war", GameStart.Field<Text>(warPanel, "_label").text);
			Assert.Equal(new[] { "Yes", "No" }, new[] { "_yesButtonLabel", "_noButtonLabel" }.Select(f => GameStart.Field<Text>(warPanel, f).text));
			GameStart.Tap(warPanel, "YesButton");
			GameStart.RunUntil(() => GameStart.Logic.Clan.war != null, "the next war, from the panel's yes");
			Assert.Equal(clanId, (string)_host.Server.ClanOf(GameStart.Logic.Clan.war.enemyClanId)["war"]["enemyClanId"]);

			// Its clans button: the clan's info, closed by its close; its tops button: the tops, closed by theirs.
			var carrier = gui.TryGet<ScreenCarrier>();
			GameStart.Tap(carrier, "ClansButton");
			GameStart.RunUntil(() => gui.TryGet<ClanInfoDialog>() != null, "the clan's info");
			Assert.Equal(clanId, GameStart.Field<lanvetor.rambo.clanData.ClanDataBase>(gui.TryGet<ClanInfoDialog>(), "_clan").id);
			GameStart.Tap(gui.TryGet<ClanInfoDialog>(), "Close");
			GameStart.Tap(carrier, "TopsButton");
			GameStart.RunUntil(() => gui.TryGet<Rambo.Gui.Controllers.TopDialog>() != null, "the tops");
			// Their clans tab: the player's clan's row in its own colour, apart from another clan's.
			GameStart.TapTab(gui.TryGet<Rambo.Gui.Controllers.TopDialog>(), "Clans");
			var clansTop = GameStart.Field<ClansRatingList>(gui.TryGet<Rambo.Gui.Controllers.TopDialog>(), "_clansRatingBlock");
			Func<TopClanElement[]> clanRows = () => clansTop.GetComponentsInChildren<TopClanElement>().Where(r => r.Data != null).ToArray();
			GameStart.RunUntil(() => clanRows().Any(r => r.Data.ClanData.id == clanId) && clanRows().Any(r => r.Data.ClanData.id != clanId), "the clans' top");
			Assert.NotEqual(GameStart.Field<Image>(clanRows().First(r => r.Data.ClanData.id != clanId), "_back").color, GameStart.Field<Image>(clanRows().Single(r => r.Data.ClanData.id == clanId), "_back").color);
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.TopDialog>(), "Close");
			GameStart.RunUntil(() => gui.TryGet<Rambo.Gui.Controllers.TopDialog>() == null, "the tops closed by their close");

			// The leader's market button: the clan market.
			GameStart.Tap(carrier, "MarketButton");
			var clanMarket = typeof(ScreenCarrier).Assembly.GetType("Rambo.Gui.Controllers.ScreenClanMarket");
			GameStart.RunUntil(() => gui.TryGet(clanMarket) != null, "the clan market");
			var market = (Component)gui.TryGet(clanMarket);
			Assert.Equal(MarketType.ClanEconomy, GameStart.Field<MarketType>(market, "_curTabType"));
			GameStart.Tap(market, "Close");
			GameStart.RunUntil(() => gui.TryGet(clanMarket) == null && gui.TryGet<ScreenCarrier>() != null, "the clan market closed, the clan base screen again");
			carrier = gui.TryGet<ScreenCarrier>();

			// The heroes button: the hero select for the carrier, closed by its close; the home button: home.
			GameStart.Tap(carrier, "HeroesButton");
			var heroSelect = typeof(ScreenCarrier).Assembly.GetType("Rambo.Gui.Controllers.Heroes.Select.ScreenHeroSelect");
			GameStart.RunUntil(() => gui.TryGet(heroSelect) != null, "the hero select");
			var heroes = (Component)gui.TryGet(heroSelect);
			Assert.Equal(Rambo.Models.HeroActionType.Carrier, GameStart.Field<Rambo.Models.HeroActionData>(heroes, "_data").Type);
			Assert.Equal(GameStart.Logic.Clan.map.id, GameStart.Field<Rambo.Models.HeroActionData>(heroes, "_data").MapId);
			GameStart.Tap(heroes, "Close");
			GameStart.RunUntil(() => gui.TryGet(heroSelect) == null && gui.TryGet<ScreenCarrier>() != null, "the hero select closed, the clan base screen again");
			GameStart.Tap(gui.TryGet<ScreenCarrier>(), "HomeButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location && gui.TryGet<ScreenLocal>() != null, "home", 60);

			// The soldier's clan base offers him no market: his role can't edit the carrier's items.
			StartAgain(soldier);
			gui = GameStart.Container.Use<IGuiManager>();
			GameStart.TapMenuButton(GameStart.Container.Use<IDataCenter>().MapView.GetDock(), Rambo.Views.Behaviours.CanvasButtonType.Clan);
			GameStart.RunUntil(() => gui.TryGet<ScreenCarrier>() != null && !Rambo.Common.UiLockController.Locked, "the soldier on the clan base", 60);
			Assert.True(gui.TryGet<ScreenCarrier>().transform.Find("ChatButton").gameObject.activeInHierarchy);
			Assert.False(gui.TryGet<ScreenCarrier>().transform.Find("MarketButton").gameObject.activeInHierarchy);
			_host.Server.ClockAheadForTest = TimeSpan.Zero;
		}

		/// <summary>
		/// The clan's factory stands on the clan base from the clan's making: an hour on (the stand-in's clock, at a restart)
		/// its one collect gives the clan the hour's 50 ammo and moves its lastFactoryTime on by the hour. Its menu's speed-up
		/// opens the factory dialog, whose x1 item confirmed gives the hour's 50 ammo at once for the item's price in gems;
		/// the x4 item, beyond the gems left, is refused at its OK (not enough gems): nothing sent, nothing paid; that
		/// dialog's Shop button opens the premium market at the product sold for gems, whose Close shows the factory again.
		/// </summary>
		[Fact]
		public void TheClanFactoryMakesItsAmmoEachTickAndItsDialogSpeedsItUpForTheGems()
		{
			Start();
			GameStart.Container.Use<IDataCenter>().ClanManager.CreateClan("Kilo", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the clan made");
			var clanId = GameStart.Logic.Clan.id;
			var made = GameStart.Logic.Clan.lastFactoryTime.Value;
			var collects = _host.Server.CommandNames.Count(n => n == "collectFactoryResources");
			try
			{
				_host.Server.ClockAheadForTest = TimeSpan.FromHours(1);
				GameStart.Restart();
			}
			finally
			{
				_host.Server.ClockAheadForTest = TimeSpan.Zero;
			}
			GameStart.RunUntil(() => GameStart.Logic.Clan?.resources.ContainsKey("ammo") == true, "the factory's hour collected");
			Assert.Equal(50, GameStart.Logic.Clan.resources["ammo"]);
			Assert.Equal(made + 3600000, GameStart.Logic.Clan.lastFactoryTime);
			Assert.Equal(collects + 1, _host.Server.CommandNames.Count(n => n == "collectFactoryResources"));
			Assert.Equal(50, (int)_host.Server.ClanOf(clanId)["resources"]["ammo"]);

			// The factory's speed-up: its dialog's x1 item, its price confirmed.
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.TapMenuButton(GameStart.Container.Use<IDataCenter>().MapView.GetDock(), Rambo.Views.Behaviours.CanvasButtonType.Clan);
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Rambo.Views.ClanBase.ClanFactoryView>().Any() && !Rambo.Common.UiLockController.Locked, "the factory on the clan base", 60);
			var factory = UnityEngine.Object.FindObjectsOfType<Rambo.Views.ClanBase.ClanFactoryView>().Single();
			GameStart.TapMenuButton(factory, Rambo.Views.Behaviours.CanvasButtonType.AmmoFactorySpeedUp);
			var items = gui.TryGet<AmmoFactoryDialog>().GetComponentsInChildren<AmmoFactoryDialogItem>();
			Assert.Equal(new[] { "x1", "x4", "x12" }, items.Select(i => GameStart.Field<Text>(i, "_speedUpsCount").text));
			Assert.Equal("+50", GameStart.Field<Text>(items[0], "_ammo").text);
			// Its price in gems, visible and with the gems' icon.
			var speedUpPrice = GameStart.Field<Rambo.Gui.Controllers.Elements.PriceElement>(items[0], "_price");
			Assert.Equal("real", DataJobsTests.PriceShown(speedUpPrice).Item1);
			int real = GameStart.Logic.Data.self.player.resources["real"];
			GameStart.Tap(items[0], "SpeedUpButton");
			var price = int.Parse(gui.TryGet<SimpleDialog>().transform.Find("ResourcesBlock/OkButton").GetComponentInChildren<Text>().text);
			GameStart.Tap(gui.TryGet<SimpleDialog>(), "ResourcesBlock/OkButton");
			GameStart.RunUntil(() => GameStart.Logic.Clan.resources["ammo"] == 100, "the sped up hour's ammo");
			Assert.Equal(real - price, GameStart.Logic.Data.self.player.resources["real"]);
			Assert.Equal(100, (int)_host.Server.ClanOf(clanId)["resources"]["ammo"]);

			// The x4 item, beyond the gems left: its OK refused for want of gems.
			var sent = _host.Server.CommandNames.Count(n => n == "speedUpFactoryWithoutOverhead");
			GameStart.Tap(items[1], "SpeedUpButton");
			GameStart.Tap(gui.TryGet<SimpleDialog>(), "ResourcesBlock/OkButton");
			HeadlessPlayer.RunFrames(10);
			Assert.Contains("Get more gems in the shop?", UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Select(d => GameStart.Field<Text>(GameStart.Field<SimpleDialogControlsBlock>(d, "_commonBlock"), "_label").text));
			Assert.Equal(sent, _host.Server.CommandNames.Count(n => n == "speedUpFactoryWithoutOverhead"));
			Assert.Equal(100, GameStart.Logic.Clan.resources["ammo"]);
			Assert.Equal(real - price, GameStart.Logic.Data.self.player.resources["real"]);

			// The not-enough-gems dialog's Shop button: the premium market, set up at the product sold for gems.
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single(d => d.transform.Find("CommonBlock").gameObject.activeSelf), "CommonBlock/OkButton");
			var market = gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket"));
			Assert.Equal(DefTools.GetPurchasableInAppDefId(GameStart.Logic), ((System.Collections.IEnumerable)GameStart.Field(GameStart.Field(market, "_curContent"), "_entries"))
				.Cast<Rambo.Gui.Data.MarketElementData>().Single(e => e.Highlight).DefId);
			// Its Close: back to a fresh factory dialog.
			GameStart.Tap((Component)market, "Close");
			Assert.Single(UnityEngine.Object.FindObjectsOfType<AmmoFactoryDialog>(), d => d.gameObject.activeInHierarchy);
		}

		/// <summary>
		/// The clan's base, by its leader, from the wood and stone donated to the clan: the clan market's club, bought by its
		/// button and placed, stands on the clan's map, paid from the clan's resources; the headquarters' upgrade (its menu's
		/// upgrade, the dialog's button) takes the clan's builder and the rest of its resources, and its speed-up (the menu's,
		/// paid in gems) brings it to the next level (the clan given its upgrade exp); the club dragged stands at its new place;
		/// a hero hired in the raid chain's squad, placed from the heroes button's hero select (its question's change takes it
		/// from the chain), stands on the clan's map, and its place's remove button takes it off, after which it is placed
		/// again, free; a second club, with the clan's resources spent, is refused.
		/// </summary>
		[Fact]
		public void TheClanBaseBuysUpgradesMovesAndMansItsItemsFromTheClansResources()
		{
			Start();

			// The sniper hired with the raid chain's squad (the Fight button's global map, the chain's go, its hire
			// dialog's unit slot and hero card, its hire); the game started again, at home.
			var chainGui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(chainGui.TryGet<ScreenLocal>(), "FightButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.GlobalMap, "the global map");
			GameObject.Find("chain1").GetComponent<Rambo.GlobalMap.NpcChainView>().OnPointerClick(null);
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.NpcChain.NpcChainSelectScreenElement>().Single(e => e.Data != null), "Available/Preview/GoButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.NpcChainGlobalMap, "the chain's map");
			GameStart.Tap(chainGui.TryGet<ScreenNpcChain>(), "Buttons/HireAndStart/HireButton");
			var units = chainGui.TryGet<NpcChainUnitsDialog>();
			GameStart.Field<Button>(units.GetComponentInChildren<Rambo.Gui.Controllers.TroopsTemplates.SquadBufferView>(), "_selectUnitsButton").onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			GameStart.Tap(chainGui.TryGet<UnitSelectDialog>().GetComponentsInChildren<UnitSelectItem>().Single(i => GameStart.Field<string>(i, "_unitDefId") == "rifleman"), "MainButton");
			int sniper = GameStart.Logic.Data.self.heroes.Keys.Single();
			units = chainGui.TryGet<NpcChainUnitsDialog>();
			GameStart.Field<Button>(units.GetComponentInChildren<Rambo.Gui.Controllers.TroopsTemplates.SquadBufferView>(), "_selectHeroButton").onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			GameStart.Tap(((Component)chainGui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.Heroes.Select.ScreenHeroSelect"))).GetComponentsInChildren<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Single(i => i.HeroId == sniper), "MainButton");
			units = chainGui.TryGet<NpcChainUnitsDialog>();
			var chainSquad = units.ViewModel.SquadBufferViewModels.Single().SquadId;
			GameStart.Field<Button>(GameStart.Field(units, "_hireButton"), "_button").onClick.Invoke();
			GameStart.RunUntil(() => GameStart.Logic.Data.self.npcChains["raidChain"].squads[chainSquad].heroId == sniper, "the sniper hired");
			var hired = false;
			GameStart.Logic.SendBatchForce().Complete += _ => hired = true;
			GameStart.RunUntil(() => hired, "the hire answered");
			GameStart.Restart();

			var clans = GameStart.Container.Use<IDataCenter>().ClanManager;
			clans.CreateClan("Delta", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the clan made");
			var clanId = GameStart.Logic.Clan.id;
			clans.DonateResources(new System.Collections.Generic.Dictionary<string, int> { { "wood", 300 }, { "stone", 300 } }, true, () => { });
			GameStart.RunUntil(() => GameStart.Logic.Clan.resources.ContainsKey("stone") && GameStart.Logic.Clan.resources["stone"] == 300, "the donation");
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.TapMenuButton(GameStart.Container.Use<IDataCenter>().MapView.GetDock(), Rambo.Views.Behaviours.CanvasButtonType.Clan);
			GameStart.RunUntil(() => gui.TryGet<ScreenCarrier>() != null && !Rambo.Common.UiLockController.Locked, "on the clan base", 60);
			Func<string, lanvetor.rambo.gameData.MapItem[]> items = defId => GameStart.Logic.Clan.map.items.Values.Where(i => i.defId == defId).ToArray();

			// The market button, the club's button, the placing tool's accept: the club stands on the clan's map, paid.
			GameStart.Tap(gui.TryGet<ScreenCarrier>(), "MarketButton");
			DataJobsTests.AssertMarketItemShowsItsCost("clanClub");
			GameStart.TapMarketItem("clanClub");
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Tools.BuyTool>().Single(), Rambo.Views.Behaviours.CanvasButtonType.Accept);
			GameStart.RunUntil(() => items("clanClub").Length == 2, "the club bought");
			var club = items("clanClub").Single(i => i.itemId != 1);
			Assert.Equal("idle", club.state.stateId);
			Assert.Equal(200, GameStart.Logic.Clan.resources["wood"]);
			Assert.Equal(200, (int)_host.Server.ClanOf(clanId)["resources"]["stone"]);
			Assert.Equal(club.coords.x, (int)_host.Server.ClanOf(clanId)["map"]["items"][club.itemId.ToString()]["coords"]["x"]);

			// The headquarters' upgrade: its menu's upgrade, the dialog's upgrade button.
			var hq = UnityEngine.Object.FindObjectsOfType<Rambo.Views.ClanBase.ClanHeadquartersView>().Single();
			GameStart.TapMenuButton(hq, Rambo.Views.Behaviours.CanvasButtonType.Upgrade);
			// Its price: each resource's amount visible, beside the resource's icon.
			var upgradePrices = GameStart.Field<GridLayoutGroup>(gui.TryGet<ClanUpgradeDialog>(), "_priceContainer").GetComponentsInChildren<Rambo.Gui.Controllers.Elements.PriceElement>();
			Assert.Equal(new[] { "wood", "stone" }, upgradePrices.Select(p => DataJobsTests.PriceShown(p).Item1));
			// Its new items block: each item's label and images visible.
			var newItems = GameStart.Field<RectTransform>(GameStart.Field<Rambo.Gui.Controllers.Upgrade.UpgradeNewItemsElement>(gui.TryGet<ClanUpgradeDialog>(), "_newItemsBlock"), "_container").GetComponentsInChildren<Rambo.Gui.Controllers.Upgrade.UpgradeNewElement>();
			Assert.True(newItems.Length > 0 && newItems.All(e => GameStart.Field<Text>(e, "_numberField").color.a > 0 && new[] { "_back", "_front", "_icon" }.All(f => GameStart.Field<Image>(e, f).color.a > 0)), "the new items shown");
			GameStart.Tap(gui.TryGet<ClanUpgradeDialog>(), "UpgradeButton");
			GameStart.RunUntil(() => items("clanHeadquarters").Single().state.stateId == "upgrade", "the headquarters upgrading");
			Assert.Equal(0, GameStart.Logic.Clan.resources["wood"]);
			Assert.Equal(0, (int)_host.Server.ClanOf(clanId)["resources"]["stone"]);

			// Its menu's speed-up (the finish step), the dialog's OK: paid in gems, the headquarters at the next level.
			int gems = GameStart.Logic.Data.self.player.resources["real"];
			GameStart.TapMenuButton(hq, Rambo.Views.Behaviours.CanvasButtonType.SpeedUpByTime1);
			var asked = int.Parse(UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single().transform.Find("ResourcesBlock/OkButton").GetComponentInChildren<Text>().text);
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single(), "ResourcesBlock/OkButton");
			GameStart.RunUntil(() => items("clanHeadquarters").Single().level == 1 && items("clanHeadquarters").Single().state.stateId == "idle", "the headquarters sped up to its next level");
			Assert.True(GameStart.Logic.Data.self.player.resources["real"] < gems);
			Assert.Equal(gems - asked, GameStart.Logic.Data.self.player.resources["real"]);
			Assert.Equal(1, (int)_host.Server.ClanOf(clanId)["map"]["items"]["0"]["level"]);
			// The clan given the first level's upgrade exp (the dialog's "Experience 50").
			Assert.Equal(GameStart.Logic.Defs.mapItems["clanHeadquarters"].levels[0].upgrade.exp, GameStart.Logic.Clan.exp);

			// The club dragged (pressed, drawn to the far corner, let go) stands there, on the client and the stand-in.
			var clubView = UnityEngine.Object.FindObjectsOfType<Rambo.Views.ClanBase.ClanClubView>().Single(v => v.ItemId == club.itemId);
			clubView.SetSelected();
			HeadlessPlayer.RunFrames(2);
			var camera = Rambo.Common.CameraManager.Instance.ActiveCamera;
			Func<Vector3, UnityEngine.EventSystems.PointerEventData> pointer = at => new UnityEngine.EventSystems.PointerEventData(null) { position = camera.WorldToScreenPoint(at) };
			GameStart.RunUntil(() => !Rambo.Common.UiLockController.Locked, "the UI unlocked");
			clubView.OnPointerDown(pointer(clubView.transform.position));
			clubView.OnDrag(pointer(clubView.transform.position));
			clubView.OnDrag(pointer(new Vector3(30, 0, 30)));
			clubView.OnPointerUp(pointer(new Vector3(30, 0, 30)));
			GameStart.RunUntil(() => club.coords.x == 30 && club.coords.y == 30, "the club moved");
			Assert.Equal(30, (int)_host.Server.ClanOf(clanId)["map"]["items"][club.itemId.ToString()]["coords"]["y"]);

			// The club dragged onto the first club: the two swap places, on the client and the stand-in.
			var first = items("clanClub").Single(i => i.itemId == 1);
			int firstX = first.coords.x, firstY = first.coords.y;
			clubView.SetSelected();
			HeadlessPlayer.RunFrames(2);
			GameStart.RunUntil(() => !Rambo.Common.UiLockController.Locked, "the UI unlocked");
			clubView.OnPointerDown(pointer(clubView.transform.position));
			clubView.OnDrag(pointer(clubView.transform.position));
			clubView.OnDrag(pointer(new Vector3(firstX, 0, firstY)));
			clubView.OnPointerUp(pointer(new Vector3(firstX, 0, firstY)));
			GameStart.RunUntil(() => club.coords.x == firstX && club.coords.y == firstY && first.coords.x == 30 && first.coords.y == 30, "the clubs swapped");
			Assert.Equal(30, (int)_host.Server.ClanOf(clanId)["map"]["items"]["1"]["coords"]["x"]);
			Assert.Equal(firstY, (int)_host.Server.ClanOf(clanId)["map"]["items"][club.itemId.ToString()]["coords"]["y"]);

			// The heroes button, the hero's card (the sniper, in the chain's squad), the placing tool's accept, the question's
			// change (the hero taken from the chain): the hero stands on the clan's map; its place's remove button takes it off.
			GameStart.Tap(gui.TryGet<ScreenCarrier>(), "HeroesButton");
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Any(c => GameStart.Field<object>(c, "_hero") != null), "the hero select's cards");
			var card = UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Elements.HeroSelectItem>().First(c => GameStart.Field<object>(c, "_hero") != null);
			Assert.Equal(Rambo.Models.HeroActionType.NpcChain, GameStart.Container.Use<IDataCenter>().HeroesModel.GetHeroAction(sniper).Type);
			GameStart.Tap(card, "MainButton");
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Rambo.Tools.HeroTool>().Length == 1, "the hero's placing tool");
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Tools.HeroTool>().Single(), Rambo.Views.Behaviours.CanvasButtonType.Accept);
			var question = UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single();
			Assert.Equal("HERO IS BUSY", GameStart.Field<Text>(question, "_title").text);
			Assert.Equal("Sniper leads a raid's squad. Move the hero here?", GameStart.Field<Text>(GameStart.Field<SimpleDialogControlsBlock>(question, "_commonBlock"), "_label").text);
			Assert.Equal("Move", question.transform.Find("CommonBlock/NoButton").GetComponentInChildren<Text>().text);
			GameStart.Tap(question, "CommonBlock/NoButton");
			GameStart.RunUntil(() => items("heroPlace").Length == 1 && GameStart.Logic.Clan.heroes != null && GameStart.Logic.Clan.heroes.Count == 1, "the hero on the clan base");
			Assert.Null(GameStart.Logic.Data.self.npcChains["raidChain"].squads[chainSquad].heroId);
			var heroId = ((lanvetor.rambo.gameData.HeroPlace)items("heroPlace").Single()).heroId;
			Assert.Equal(items("heroPlace").Single().itemId, GameStart.Logic.Data.self.heroes[heroId].mapItemId);
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Rambo.Views.HeroPlaceView>().Length == 1, "the hero's place");
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Views.HeroPlaceView>().Single(), Rambo.Views.Behaviours.CanvasButtonType.Cancel);
			GameStart.RunUntil(() => items("heroPlace").Length == 0 && GameStart.Logic.Data.self.heroes[heroId].mapItemId == null, "the hero off the clan base");
			Assert.Empty(GameStart.Logic.Clan.heroes);
			Assert.Null(_host.Server.ClanOf(clanId)["heroes"][GameStart.Logic.Data.self.userId]);

			// The hero, free now, placed again: its card, the placing tool's accept, no question.
			GameStart.Tap(gui.TryGet<ScreenCarrier>(), "HeroesButton");
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Any(c => c.HeroId == sniper), "the hero select's cards");
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Elements.HeroSelectItem>().First(c => c.HeroId == sniper), "MainButton");
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Rambo.Tools.HeroTool>().Length == 1, "the free hero's placing tool");
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Tools.HeroTool>().Single(), Rambo.Views.Behaviours.CanvasButtonType.Accept);
			GameStart.RunUntil(() => items("heroPlace").Length == 1 && GameStart.Logic.Clan.heroes.Count == 1, "the free hero on the clan base");

			// A second club, the clan's wood and stone spent: refused by its dialog, nothing sent.
			var sent = _host.Server.CommandNames.Count(n => n == "buyCarrierMapItem");
			GameStart.Tap(gui.TryGet<ScreenCarrier>(), "MarketButton");
			GameStart.TapMarketItem("clanClub");
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Tools.BuyTool>().Single(), Rambo.Views.Behaviours.CanvasButtonType.Accept);
			GameStart.RunUntil(() => gui.TryGet<SimpleDialog>() != null, "the refusal's dialog");
			Assert.Equal(sent, _host.Server.CommandNames.Count(n => n == "buyCarrierMapItem"));
			Assert.Equal(2, items("clanClub").Length);
		}

		/// <summary>
		/// The clan club researching a perk (an hour): its menu's speed-up opens the research's steps, the 5, 30 and 60
		/// minutes (the last the finish); half an hour on (the client's clock) the steps are two, and still the research's.
		/// </summary>
		[Fact]
		public void TheResearchingClubsSpeedUpStepsFollowTheTimeLeft()
		{
			Start();
			var clans = GameStart.Container.Use<IDataCenter>().ClanManager;
			clans.CreateClan("Lima", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the clan made");
			clans.ResearchPerkPackNextGrade("defense", "hqHealth", null);
			GameStart.RunUntil(() => GameStart.Logic.Clan.perkGradeResearch != null, "the perk researching");
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.TapMenuButton(GameStart.Container.Use<IDataCenter>().MapView.GetDock(), Rambo.Views.Behaviours.CanvasButtonType.Clan);
			GameStart.RunUntil(() => gui.TryGet<ScreenCarrier>() != null && !Rambo.Common.UiLockController.Locked, "on the clan base", 60);
			var club = UnityEngine.Object.FindObjectsOfType<Rambo.Views.ClanBase.ClanClubView>().Single();
			GameStart.TapMenuButton(club, Rambo.Views.Behaviours.CanvasButtonType.SpeedUp);
			Func<System.Collections.IDictionary> menu = () => (System.Collections.IDictionary)GameStart.Field(GameStart.Field(club, "_menuManager"), "_buttons");
			Func<string> steps = () => string.Join(",", menu().Keys.Cast<object>().OrderBy(k => k.ToString()));
			Assert.Equal("SpeedUpByTime1,SpeedUpByTime2,SpeedUpByTime3", steps());
			GameStart.Logic.TimeProvider.Sync(GameStart.Logic.TimeProvider.GetTime() + 31 * 60000);
			GameStart.RunUntil(() => steps() != "SpeedUpByTime1,SpeedUpByTime2,SpeedUpByTime3", "the menu built again", 10);
			Assert.Equal("SpeedUpByTime1,SpeedUpByTime2", steps());
		}

		/// <summary>
		/// A clan made before the hunt's next run: at its start (the stand-in's clock run ahead) the clan gets its hunt, the
		/// stand-in's clans its rivals; the hunt's indicator opens its board, whose base's attack (its preview's) wins its
		/// points for the member and the clan, which the competition tab places first; the first chest's (10 points)
		/// tooltip collects its 300 bucks, then offers no collect, nor for the chest not reached; a player who joins the
		/// clan while the hunt runs is told on its board he takes no part in it; after its end the first place's reward: the clan's bucks, and the member's statue from the final reward's row.
		/// </summary>
		[Fact]
		public void AClansHuntCountsAWonBattlesPointsAndItsFirstChestIsCollectedOnce()
		{
			var hunter = Start();
			GameStart.Container.Use<IDataCenter>().ClanManager.CreateClan("Foxtrot", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the clan made");
			var clanId = GameStart.Logic.Clan.id;
			try
			{
				// The hunt's next run started a minute ago: the clan's hunt, its rivals the clans the stand-in keeps.
				ClockAt(NextRun("headhunting", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) + 60000);
				GameStart.Restart();
				GameStart.RunUntil(() => GameStart.Logic.Clan.headhunting?.rivalGroupId != null, "the clan's hunt", 60);
				var hunt = GameStart.Logic.Clan.headhunting;
				Assert.Contains("c1", hunt.rivalClansData.Keys);
				Assert.Contains("c2", hunt.rivalClansData.Keys);
				Assert.Equal(10, hunt.bases["0"].score);
				var gui = GameStart.Container.Use<IGuiManager>();

				// The hunt's indicator opens the clan window, whose headhunting tab shows the hunt's board: its base, 10
				// points, and the member's three attacks.
				var board = OpenTheHunt();
				GameStart.RunUntil(() => board.GetComponentsInChildren<ClanHhNpcItemView>().Any(i => i.ViewModel != null), "the hunt's bases");
				var item = board.GetComponentsInChildren<ClanHhNpcItemView>().Single(i => i.ViewModel != null);
				Assert.Equal("10", GameStart.Field<Text>(item, "_points").text);
				Assert.Equal("Attacks: 3/3", GameStart.Field<Text>(board, "_attempts").text);

				// The base's attack: its preview, whose attack starts the battle; won, its 10 points the member's and the clan's.
				Press(GameStart.Field<Rambo.Tutorial.SpecialButton>(item, "_attackBtn"));
				GameStart.RunUntil(() => gui.TryGet<ScreenClanHeadhantingPreview>() != null, "the base's preview", 60);
				HeadlessPlayer.RunFrames(2);
				Press(GameStart.Field<Button>(gui.TryGet<ScreenClanHeadhantingPreview>(), "_attackButton"));
				GameStart.WinTheBattle();
				GameStart.Tap(gui.TryGet<BattleEndDialog>(), "CloseButton");
				GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location, "home", 60);
				GameStart.Logic.SendBatchForce();
				GameStart.RunUntil(() => GameStart.Logic.Clan.headhunting.points == 10, "the hunt's points");

				// The hunt again: an attack fewer; its competition tab places the clan first, its rivals below.
				board = OpenTheHunt();
				Assert.Equal("Attacks: 2/3", GameStart.Field<Text>(board, "_attempts").text);
				Press(GameStart.Field<TopButton>(gui.TryGet<ClanHeadhuntingInfoView>(), "_competitionBtn").GetComponent<Rambo.Tutorial.SpecialButton>());
				HeadlessPlayer.RunFrames(5);
				var own = UnityEngine.Object.FindObjectsOfType<HeadhuntingCompetitionUserElementView>().Single();
				GameStart.RunUntil(() => GameStart.Field<Text>(own, "_placeText").text == "1", "the clan's place");
				Assert.Equal("place1", GameStart.Field<Image>(own, "_placeImage").sprite.name);
				var rivals = UnityEngine.Object.FindObjectsOfType<HeadhuntingCompetitionEnemyElementView>().Where(r => r.ViewModel != null).ToArray();
				Assert.Equal(Enumerable.Range(2, hunt.rivalClansData.Count).Select(p => p.ToString()), rivals.Select(r => GameStart.Field<Text>(r, "_placeText").text).OrderBy(t => t));
				// Each row shows its clan's logo.
				Assert.All(rivals.Cast<UnityEngine.MonoBehaviour>().Prepend(own), row => Assert.Equal("front_1", GameStart.Field<Image>(GameStart.Field(row, "_clanLogo"), "_front").sprite?.name));

				// The first chest's milestone (10 points, reached): its tooltip, whose collect gives its 300 bucks; then the
				// chest is struck out and no collect is offered, nor for the next chest (50 points), not reached.
				var milestones = GameStart.Field<System.Collections.Generic.List<MilestoneView>>(own, "_milestonesCache");
				var first = (UserMilestoneView)milestones.Single(m => m.ViewModel.Points == 10);
				Assert.True(GameStart.Field<Image>(first, "_glow").enabled);
				// Its 10 points readable (the reached milestone's colour).
				Assert.Equal(1, GameStart.Field<Text>(first, "_pointsText").color.a);
				Press(GameStart.Field<Button[]>(first, "_chestButtons").Single());
				HeadlessPlayer.RunFrames(1);
				var tooltip = GameStart.Field<MilestoneRewardTooltip>(gui.TryGet<MilestoneInfoView>(), "_tooltip");
				// The chest's 300 bucks beside the bucks' icon.
				Assert.Equal("bucks", GameStart.Field<Image>(tooltip.GetComponentsInChildren<BattleEndDialogIconCountItem>().Single(), "_icon").sprite?.name);
				int bucks = GameStart.Logic.Data.self.player.resources["bucks"];
				Press(GameStart.Field<Button>(tooltip, "_collectBtn"));
				GameStart.RunUntil(() => GameStart.Logic.Data.self.player.resources["bucks"] == bucks + 300, "the chest's bucks");
				GameStart.RunUntil(() => !GameStart.Field<Button>(tooltip, "_collectBtn").gameObject.activeSelf, "the chest collected");
				Assert.True(GameStart.Field<Image>(tooltip, "_redLineImage").enabled);
				Assert.True(GameStart.Field<Image>(first, "_redLine").enabled);
				Press(GameStart.Field<Button>(tooltip, "_rightArrow"));
				Assert.Equal("50", GameStart.Field<Text>(tooltip, "_pointsText").text);
				Assert.False(GameStart.Field<Button>(tooltip, "_collectBtn").gameObject.activeSelf);
				gui.CloseAllDialogs();
				HeadlessPlayer.RunFrames(2);

				// A player who joins the clan while its hunt runs takes no part in it: his board tells him so.
				Start();
				GameStart.Container.Use<IDataCenter>().ClanManager.JoinClan(clanId, "", null);
				GameStart.RunUntil(() => GameStart.Logic.Clan?.headhunting?.rivalGroupId != null, "joined, the clan's hunt");
				board = OpenTheHunt();
				var notTaking = GameStart.Field<Text>(board, "_noResultText");
				Assert.True(notTaking.gameObject.activeSelf);
				Assert.Equal("You joined the clan after this headhunt began: you take part in the next one.", notTaking.text);
				StartAgain(hunter);
				gui = GameStart.Container.Use<IGuiManager>();

				// Past the hunt's end: its result, the first place, whose reward gives the clan its 1000 bucks; the hunt's
				// indicator opens the final reward, a row for each of the three places, whose first row's take button gives
				// the member the cup statue, placed by the statue tool on his base.
				GameStart.Logic.TimeProvider.Sync((long)(hunt.endTime + GameStart.Logic.Defs.headhunting.maxCalculateResultDelay) + 1000);
				GameStart.RunUntil(() => GameStart.Logic.Clan.headhunting.result != null, "the hunt's result");
				Assert.Equal(0, GameStart.Logic.Clan.headhunting.result.place);
				Assert.Equal(1000, GameStart.Logic.Clan.resources["bucks"]);
				var indicator = gui.TryGet<ScreenMain>().GetComponentsInChildren<ClanHeadhuntingIndicatorView>(true).Single();
				GameStart.RunUntil(() => indicator.gameObject.activeInHierarchy && indicator.ViewModel.State == ClanHeadhuntingIndicatorViewModel.HeadhuntingIndicationState.StatueAvailable, "the statue's indicator");
				Press(GameStart.Field<Rambo.Tutorial.SpecialButton>(indicator, "_button"));
				HeadlessPlayer.RunFrames(1);
				var final = gui.TryGet<ClanHeadhuntingFinalRewardView>();
				Assert.Equal("Your clan's place: 1", GameStart.Field<Text>(final, "_stateText").text);
				Assert.Equal(new[] { "Places 1", "Places 2", "Places 3" }, final.GetComponentsInChildren<ClanHeadhuntingFinalRewardItemView>().Select(r => GameStart.Field<Text>(r, "_conditionText").text));
				var row = final.GetComponentsInChildren<ClanHeadhuntingFinalRewardItemView>().Single(r => r.ViewModel.IsRewardReady);
				Assert.Equal("Places 1", GameStart.Field<Text>(row, "_conditionText").text);
				Assert.Equal("1 000", GameStart.Field<Text>(row, "_resourceAmountText").text);
				Assert.Equal("bucks", GameStart.Field<Image>(row, "_resourceImage").sprite?.name);
				Press(GameStart.Field<Rambo.Tutorial.SpecialButton>(row, "_takeRewardButton"));
				HeadlessPlayer.RunFrames(5);
				GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<BuyTool>().Single(), Rambo.Views.Behaviours.CanvasButtonType.Accept);
				GameStart.RunUntil(() => GameStart.Count("cupStatue") == 1 && GameStart.Container.Use<IDataCenter>().HeadhuntingModel.IsFinalRewardCollected(), "the statue placed");
			}
			finally
			{
				_host.Server.ClockAheadForTest = TimeSpan.Zero;
			}
		}

		/// <summary>
		/// The cup's next run, opened by each player from its indicator: two players score its 10 points for the rock (the
		/// first earlier) and are matched with the players the stand-in keeps in the run; while it runs its summary offers
		/// no reward; in its rewarding stage (the clock run ahead) the second is placed second, which no reward holds (his
		/// reward button sends nothing), and the first first, whose reward button gives 500 bucks and the cup statue,
		/// which the statue tool places on his base.
		/// </summary>
		[Fact]
		public void TheCupPlacesItsPlayersByTheirScoresAtItsStagesEndAndItsFirstCollectsTheStatue()
		{
			var run = NextRun("cup", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
			try
			{
				// The first player, an hour into the run: the cup's indicator opens the cup, whose summary lists him with the
				// rock's 10 points, the run's progress over it and no reward to collect.
				ClockAt(run + 3600000);
				var first = Start();
				var firstId = GameStart.Logic.Data.self.userId;
				var summary = OpenTheCup();
				var rows = Rows(summary, 1);
				Assert.Equal(firstId, rows[0].Data.PlayerData.UserId);
				Assert.Equal("10", GameStart.Field<Text>(rows[0], "_scoreText").text);
				Assert.NotEmpty(summary.GetComponentsInChildren<CompetitionSummaryProgressView>());
				Assert.Empty(UnityEngine.Object.FindObjectsOfType<CompetitionSummaryResultView>());
				// The cup's tabs read in their colours (the selected one white); its rewards tab lists the places' rewards, each
				// place's label in its header's colour and size.
				var tabs = UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Tabs.TextTab>();
				Assert.Equal(Color.white, GameStart.Field<Text>(tabs.Single(t => GameStart.Field<Text>(t, "_tabTitle").text == "Summary"), "_tabTitle").color);
				Assert.All(tabs, t => Assert.Equal(1, GameStart.Field<Text>(t, "_tabTitle").color.a));
				Press(GameStart.Field<Button>(tabs.Single(t => GameStart.Field<Text>(t, "_tabTitle").text == "Rewards"), "_button"));
				HeadlessPlayer.RunFrames(3);
				var places = UnityEngine.Object.FindObjectsOfType<CompetitionRewardsItemView>().Select(i => GameStart.Field<Text>(i, "_headerPlaceText")).ToArray();
				Assert.Equal("Place 1", places.Single().text);
				Assert.True(places.Single().color.a == 1 && places.Single().fontSize > 0, "the place's label shown");

				// The second player, later: his cup lists both, with their 10 points.
				Start();
				rows = Rows(OpenTheCup(), 2);
				Assert.Equal(new[] { firstId, GameStart.Logic.Data.self.userId }.OrderBy(i => i), rows.Select(r => r.Data.PlayerData.UserId).OrderBy(i => i));
				Assert.All(rows, r => Assert.Equal("10", GameStart.Field<Text>(r, "_scoreText").text));
				// His own row in its own colour, apart from the first's.
				Assert.NotEqual(GameStart.Field<Image>(rows.Single(r => r.Data.PlayerData.UserId == firstId), "_background").color, GameStart.Field<Image>(rows.Single(r => r.Data.PlayerData.UserId == GameStart.Logic.Data.self.userId), "_background").color);

				// The rewarding stage: the second's cup places him second, which no reward holds: its reward button gives
				// nothing and sends no collect.
				ClockAt(StageStart("cup", run, 2) + 3600000);
				GameStart.Restart();
				var result = Result(OpenTheCup());
				Assert.Equal("Place 2", GameStart.Field<Text>(result, "_placeText").text);
				var executed = _host.Server.CommandNames.Count(n => n == "collectCompetitionReward");
				int bucks = GameStart.Logic.Data.self.player.resources["bucks"];
				Press(GameStart.Field<Button>(result, "_rewardButton"));
				HeadlessPlayer.RunFrames(10);
				Assert.Equal(executed, _host.Server.CommandNames.Count(n => n == "collectCompetitionReward"));
				Assert.Equal(bucks, GameStart.Logic.Data.self.player.resources["bucks"]);
				Assert.False(GameStart.Logic.Data.self.competitions["cup"].commonRewardCollected);

				// The first's: first, his reward's button gives the 500 bucks and the cup statue, placed by the statue tool;
				// then the cup's indicator is gone.
				StartAgain(first);
				result = Result(OpenTheCup());
				Assert.Equal("Place 1", GameStart.Field<Text>(result, "_placeText").text);
				bucks = GameStart.Logic.Data.self.player.resources["bucks"];
				Press(GameStart.Field<Button>(result, "_rewardButton"));
				GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<BuyTool>().Any(), "the statue tool");
				GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<BuyTool>().Single(), Rambo.Views.Behaviours.CanvasButtonType.Accept);
				GameStart.RunUntil(() => GameStart.Count("cupStatue") == 1, "the statue placed");
				Assert.True(GameStart.Logic.Data.self.competitions["cup"].commonRewardCollected);
				Assert.Equal(bucks + 500, GameStart.Logic.Data.self.player.resources["bucks"]);
				HeadlessPlayer.RunFrames(5);
				var indicator = GameStart.Container.Use<IGuiManager>().TryGet<ScreenMain>().GetComponentsInChildren<CompetitionIndicatorView>(true).Single(i => i.ViewModel.CompetitionId == "cup");
				Assert.False(indicator.ViewModel.Visible);
				Assert.False(indicator.gameObject.activeSelf);

				// The live statue's remove asks first, its yes held back a while: its no keeps it.
				GameStart.TapMenuButton((Rambo.Views.Common.MapItemBase)Rambo.Tutorial.Helpers.MapHelper.FindItemView(GameStart.Container.Use<IDataCenter>(), "cupStatue"), Rambo.Views.Behaviours.CanvasButtonType.RemoveTemporaryItem);
				var ask = UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single();
				Assert.Equal("Remove Cup statue? It will be gone for good.", GameStart.Field<Text>(GameStart.Field(ask, "_commonBlock"), "_label").text);
				Assert.False(ask.transform.Find("CommonBlock/YesButton").GetComponent<Button>().interactable);
				GameStart.Tap(ask, "CommonBlock/NoButton");
				HeadlessPlayer.RunFrames(5);
				Assert.Equal(1, GameStart.Count("cupStatue"));

				// Its seven days past (the statue's expireDuration), the game started again expires it (expireMapItem); the
				// next start, whose state holds it expired, reaches the home base, the statue shown expired.
				ClockAt(GameStart.Logic.Data.map.items.Values.Single(i => i.defId == "cupStatue").state.endTime + 60000);
				GameStart.Restart();
				GameStart.RunUntil(() => GameStart.Logic.Data.map.items.Values.Single(i => i.defId == "cupStatue").state.stateId == "expired", "the statue expired");
				GameStart.Logic.SendBatchForce();
				GameStart.RunUntil(() => _host.Server.CommandNames.Contains("expireMapItem"), "the expiry sent");
				GameStart.Restart();
				var statue = (Rambo.Views.Common.MapItemBase)Rambo.Tutorial.Helpers.MapHelper.FindItemView(GameStart.Container.Use<IDataCenter>(), "cupStatue");
				statue.SetSelected();
				HeadlessPlayer.RunFrames(2);
				var labels = GameStart.Field<Rambo.Views.Behaviours.MapItemMenuLabels>(GameStart.Field(statue, "_menuManager"), "_labels");
				Assert.Equal("Expired", GameStart.Field<Text>(labels, "_name").text);

				// Its only button, the remove, takes it away at once and gives the debris' reward, 20 wood, on the client
				// and the stand-in alike.
				int wood = GameStart.Logic.Data.self.player.resources["wood"];
				GameStart.TapMenuButton(statue, Rambo.Views.Behaviours.CanvasButtonType.RemoveTemporaryItem);
				GameStart.RunUntil(() => GameStart.Count("cupStatue") == 0, "the statue removed");
				Assert.Equal(wood + 20, GameStart.Logic.Data.self.player.resources["wood"]);
				GameStart.Logic.SendBatchForce();
				GameStart.RunUntil(() => (int)_host.Server.StateOf(firstId)["self"]["player"]["resources"]["wood"] == wood + 20, "the stand-in gives the reward");
				Assert.DoesNotContain("cupStatue", _host.Server.StateOf(firstId)["map"].ToJsonString());
			}
			finally
			{
				_host.Server.ClockAheadForTest = TimeSpan.Zero;
			}
		}
	}
}
