using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Rambo.Gui.Controllers;
using Rambo.Clans.Data;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.ClanBankDialog;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Indicators;
using Rambo.Gui.Controllers.PreviewScreens;
using Rambo.Gui.Controllers.TopDialogElements;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Tutorial;
using Rambo.Views.Behaviours;
using Rambo.Views.ClanBase;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// The clan windows, the tops and the cup, opened from the start by their own buttons, their tabs switched by
	/// their own taps: what their prefab content (007_Rambo/Resources/Gui) gives them.
	/// </summary>
	[Collection("Engine")]
	public class ClanScreenTests : IClassFixture<GameServerHost>
	{
		private readonly GameServerHost _host;

		public ClanScreenTests(GameServerHost host)
		{
			_host = host;
		}

		/// <summary>The rows shown under the view (its row prefab, never given data, left out).</summary>
		private static T[] Shown<T>(Component view) where T : Component
		{
			return view.GetComponentsInChildren<T>().Where(r => r.GetType().GetProperty("Data").GetValue(r) != null).ToArray();
		}

		/// <summary>What a carousel of the view's field lists.</summary>
		private static IEnumerable Listed(object view, string carousel)
		{
			var c = GameStart.Field<object>(view, carousel);
			return c == null ? new object[0] : GameStart.Field<IEnumerable>(c, "_data");
		}

		/// <summary>
		/// The clan button of a player with no clan opens the clan window on its search tab, which lists the two
		/// clans the stand-in keeps; its top tab lists them too; a tap on the closed clan's row opens that clan's
		/// window on its members (its leader), whose request form's button the player's rating cannot tap, and whose chest
		/// tab, not the player's clan's, stays on them. Once the
		/// player has a clan, the button opens its window, whose top tab ranks the player first and whose members tab's
		/// clan block names the clan, its button going to the clan's base.
		/// </summary>
		[Fact]
		public void TheClanButtonOpensTheClanWindowsAndTheirTabsSwitchByTheirTaps()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "ClanButton");
			var window = gui.TryGet<ClanDialog>();
			var search = GameStart.Field<MonoBehaviour>(window, "_searchContent");
			var top = GameStart.Field<ClansRatingList>(window, "_ratingList");
			GameStart.RunUntil(() => Listed(search, "_carousel").Cast<object>().Any(), "the search lists clans");
			Assert.True(search.gameObject.activeSelf);
			Assert.False(top.gameObject.activeSelf);
			// The search opens with its "only open" and "only available" filters on: the closed clan, whose rating the
			// player's does not reach, is not listed.
			GameStart.RunUntil(() => Listed(search, "_carousel").Cast<lanvetor.rambo.clanData.ClanDataBase>().Select(c => c.name).Contains("Iron Wolves"), "the open clan listed");
			Assert.DoesNotContain("Night Owls", Listed(search, "_carousel").Cast<lanvetor.rambo.clanData.ClanDataBase>().Select(c => c.name));

			GameStart.TapTab(window, "Top");
			GameStart.RunUntil(() => Listed(top, "_carousel").Cast<object>().Any(), "the top lists clans");
			Assert.False(search.gameObject.activeSelf);
			Assert.True(top.gameObject.activeSelf);
			var rows = Shown<TopClanElement>(top);
			Assert.Superset(new HashSet<string> { "Iron Wolves", "Night Owls" }, rows.Select(r => r.Data.ClanData.name).ToHashSet());
			// The first row's place medal.
			Assert.Equal("place1", GameStart.Field<Image>(rows.Single(r => r.Data.Place == 1), "_placeImage").sprite?.name);

			GameStart.Tap(rows.Single(r => r.Data.ClanData.name == "Night Owls"), "");
			GameStart.RunUntil(() => gui.TryGet<ClanInfoDialog>() != null, "the clan's window opens");
			var info = gui.TryGet<ClanInfoDialog>();
			var members = GameStart.Field<ClanMembersContent>(info, "_membersContent");
			GameStart.RunUntil(() => Shown<ClanMemberElement>(members).Any(), "its members listed");
			Assert.Equal("Owl", GameStart.Field<Text>(Shown<ClanMemberElement>(members).Single(), "_nameText").text);
			// The player's rating is below the closed clan's: its request form's button cannot be tapped.
			Assert.False(GameStart.Field<Button>(GameStart.Field<ClanRequestFormElement>(members, "_requestForm"), "_button").interactable);
			// Its leader's role, in the leader's colour of the defs (clan.roleNameColors).
			var role = GameStart.Field<Text>(Shown<ClanMemberElement>(members).Single(), "_roleText");
			Assert.Equal("Leader", role.text);
			Assert.Equal(new Color(1f, 0xC0 / 255f, 0f, 1f), role.color);
			GameStart.TapTab(info, "Chest");
			Assert.True(members.gameObject.activeSelf);
			Assert.False(GameStart.Field<ClanChestContent>(info, "_chestContent").gameObject.activeSelf);
			GameStart.Tap(info, "Close");
			HeadlessPlayer.RunFrames(5);
			gui.TryGet<TopDialog>()?.Close();
			gui.TryGet<ClanDialog>()?.Close();
			HeadlessPlayer.RunFrames(5);

			GameStart.Container.Use<IDataCenter>().ClanManager.CreateClan("Alpha", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the clan made");
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "ClanButton");
			info = gui.TryGet<ClanInfoDialog>();
			Assert.True(GameStart.Field<ClanMembersContent>(info, "_membersContent").gameObject.activeSelf);
			GameStart.TapTab(info, "Top");
			var topContent = GameStart.Field<ClanTopContent>(info, "_topContent");
			GameStart.RunUntil(() => Shown<ClanTopMemberElement>(topContent).Any(), "the clan's top listed");
			Assert.False(GameStart.Field<ClanMembersContent>(info, "_membersContent").gameObject.activeSelf);
			var first = Shown<ClanTopMemberElement>(topContent).Single();
			Assert.Equal(GameStart.Logic.Data.self.userId, first.Data.PlayerData.UserId);
			Assert.Equal("1", GameStart.Field<Text>(first, "_place").text);
			Assert.Equal("place1", GameStart.Field<Image>(first, "_placeImage").sprite.name);
			// The speed-ups tab re-sorts the list by speed-ups: that tab selected, the donations' one no longer.
			GameStart.Tap(topContent, "_speedUpValue/Button");
			Assert.Equal("SpeedUpValue", GameStart.Field<object>(topContent, "_currentSort").ToString());
			Assert.True(GameStart.Field<TopButton>(topContent, "_speedUpValue").Selected);
			Assert.False(GameStart.Field<TopButton>(topContent, "_donateExp").Selected);
			GameStart.RunUntil(() => Shown<ClanTopMemberElement>(topContent).Any(), "the clan's top listed by speed-ups");
			Assert.Equal("1", GameStart.Field<Text>(Shown<ClanTopMemberElement>(topContent).Single(), "_place").text);

			// The members tab's clan block: the clan's name, and its button the clan's base.
			GameStart.TapTab(info, "Members");
			var clanInfo = GameStart.Field<ClanInfoElement>(GameStart.Field<ClanMembersContent>(info, "_membersContent"), "_clanInfo");
			Assert.Equal("Alpha", GameStart.Field<Text>(clanInfo, "_nameText").text);
			// Its logo, drawn from the defs' parts (clan.fronts, clan.backs).
			var logo = GameStart.Field<ClanLogoRenderer>(clanInfo, "_logoRenderer");
			Assert.Equal(new[] { "front_1", "back_1" }, new[] { "_front", "_back" }.Select(f => GameStart.Field<Image>(logo, f).sprite?.name));
			// The new clan's level: the first.
			Assert.Equal("1", GameStart.Field<Text>(clanInfo, "_levelText").text);
			GameStart.Tap(clanInfo, "Button");
			GameStart.RunUntil(() => gui.TryGet<ScreenCarrier>() != null && GameStateManager.GameState == GameState.OurCarrier, "the clan's base", 60);
		}

		/// <summary>
		/// The clan window's search: a blank name cannot be searched; a name typed, the search button lists the one
		/// clan of the two whose name holds it. A tap on its row opens its window, whose request form's button joins
		/// the open clan.
		/// </summary>
		[Fact]
		public void TheClanSearchFindsAClanByItsNameWhoseRequestFormsButtonJoinsIt()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "ClanButton");
			var search = GameStart.Field<MonoBehaviour>(gui.TryGet<ClanDialog>(), "_searchContent");
			Func<string[]> listed = () => Listed(search, "_carousel").Cast<lanvetor.rambo.clanData.ClanDataBase>().Select(c => c.name).ToArray();
			GameStart.RunUntil(() => listed().Length >= 2, "the search lists clans");
			// The "only open" and "only available" toggles, switched off, ask the list again with no such filter: the
			// closed clan is listed too.
			Assert.DoesNotContain("Night Owls", listed());
			Func<string> filters = () => _host.Server.Received.Last(r => r.Name == "getClans").Fields["filters"];
			GameStart.Field<Toggle>(search, "_onlyOpenToggle").isOn = false;
			GameStart.Field<Toggle>(search, "_onlyAvailableToggle").isOn = false;
			GameStart.RunUntil(() => filters().Contains("\"open\":false") && listed().Contains("Night Owls"), "the closed clan listed with the filters off");
			var name = GameStart.Field<InputField>(GameStart.Field<CustomInputField>(search, "_allianceField"), "_field");
			name.text = "   ";
			Assert.False(GameStart.Field<Button>(search, "_searchButton").interactable);
			name.text = "Wolves";
			GameStart.Tap(search, "SearchButton");
			GameStart.RunUntil(() => listed().SequenceEqual(new[] { "Iron Wolves" }), "the search finds the clan by its name");

			GameStart.RunUntil(() => Shown<ClanElement>(search).Any(), "its row shown");
			GameStart.Tap(Shown<ClanElement>(search).Single(), "");
			GameStart.RunUntil(() => gui.TryGet<ClanInfoDialog>() != null, "the clan's window opens");
			var members = GameStart.Field<ClanMembersContent>(gui.TryGet<ClanInfoDialog>(), "_membersContent");
			Assert.Equal("Join", GameStart.Field<Text>(GameStart.Field<ClanRequestFormElement>(members, "_requestForm"), "_buttonLabel").text);
			GameStart.Tap(GameStart.Field<ClanRequestFormElement>(members, "_requestForm"), "Button");
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the player joins the clan");
			Assert.Equal("Iron Wolves", GameStart.Logic.Clan.name);
			Assert.Equal("soldier", GameStart.Logic.Data.self.clanRole);
		}

		/// <summary>
		/// A clan's info asked again while its first answer is on its way (as a second tap on its row asks it) answers
		/// both; asked then with its members' profiles, the info kept without them is asked anew: its leader's profile is in.
		/// </summary>
		[Fact]
		public void AClansInfoAskedTwiceAnswersBothAndAskedWithProfilesHasThem()
		{
			GameStart.ToHomeBase(_host);
			var clans = GameStart.Container.Use<IDataCenter>().ClanManager;
			Rambo.Models.ClanInfoManager.ClanInfo first = null, second = null, full = null;
			clans.GetClanInfo("c1", false, i => first = i);
			clans.GetClanInfo("c1", false, i => second = i);
			GameStart.RunUntil(() => first != null && second != null, "both answered");
			clans.GetClanInfo("c1", true, i => full = i, false);
			GameStart.RunUntil(() => full != null, "the info with the profiles");
			Assert.Contains(full.memberInfos.Values, m => m.playerInfo != null);
		}

		/// <summary>
		/// The top button opens the top dialog on its tournament tab, which tells a player below the tournament's
		/// level of it and marks no league of the two it shows; the top tab ranks the players the stand-in keeps
		/// with the place icons, its regional and global buttons switch the list (the region asked for, or none), the
		/// player's own row offers no tooltip; the clans tab lists its clans, a row's tap opens that clan's window, whose
		/// close goes back to them; the friends tab shows the player not
		/// connected; the dialog then closes with nothing logged. Opened again, another player's row's tooltip offers
		/// the visit of his base, whose button starts it: the main screen shows his name, and home the player's own.
		/// </summary>
		[Fact]
		public void TheTopButtonOpensTheTopsWhoseTabsSwitchByTheirTaps()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "TopButton");
			GameStart.RunUntil(() => gui.TryGet<TopDialog>() != null, "the top dialog opens");
			var dialog = gui.TryGet<TopDialog>();
			var tournament = GameStart.Field<TopDialogTournament>(dialog, "_tournament");
			Assert.True(tournament.gameObject.activeSelf);
			Assert.Equal("Reach level 6 to join the tournament.", GameStart.Field<Text>(tournament, "_minLevelText").text);
			var leagues = GameStart.Field<TopDialogTournamentLeagueElement[]>(GameStart.Field<TopDialogTournamentLeagues>(tournament, "_leagues"), "_leagueElements");
			Assert.Equal(2, leagues.Length);
			Assert.All(leagues, l => Assert.False(GameStart.Field<GameObject>(l, "_currentLeagueMarker").activeSelf));

			GameStart.TapTab(dialog, "Top");
			var ratings = GameStart.Field<RatingList>(dialog, "_ratingBlock");
			Func<TopPlayerFrame[]> frames = () => Shown<TopPlayerFrame>(ratings);
			GameStart.RunUntil(() => frames().Any(), "the top lists players");
			Assert.False(tournament.gameObject.activeSelf);
			Assert.Equal("1", GameStart.Field<Text>(frames()[0], "_placeText").text);
			Assert.Equal("place1", GameStart.Field<Image>(frames()[0], "_placeImage").sprite.name);

			// The regional list by its button (the rating asked for the player's region), the global one by its.
			Func<IReadOnlyDictionary<string, string>> asked = () => _host.Server.Received.Last(r => r.Name == "rating").Fields;
			var before = asked();
			GameStart.Tap(dialog, "RegionalTop/Button");
			GameStart.RunUntil(() => asked() != before && frames().Any(), "the regional top listed");
			Assert.Equal(GameStart.Logic.Data.self.player.region, asked()["region"]);
			Assert.True(dialog._regionalTop.Selected);
			Assert.False(dialog._globalTop.Selected);
			// The tabs' titles show, the chosen one's in another colour than the other's.
			var titles = new[] { dialog._regionalTop, dialog._globalTop }.Select(b => GameStart.Field<Text>(b, "_text").color).ToArray();
			Assert.True(titles[0].a > 0 && titles[0] != titles[1], "the tabs' titles shown in their selected and deselected colours");
			before = asked();
			GameStart.Tap(dialog, "GlobalTop/Button");
			GameStart.RunUntil(() => asked() != before && frames().Any(), "the global top listed");
			Assert.False(asked().ContainsKey("region"));
			Assert.True(dialog._globalTop.Selected);
			Assert.False(dialog._regionalTop.Selected);

			// The player's own row (his base's) offers no visit: its tooltip button opens nothing.
			var own = frames().Single(f => f.Data.PlayerData.MapId == GameStart.Logic.Data.self.primaryMap);
			GameStart.Tap(own, "HelpTooltip");
			Assert.Null(GameStart.Field<ButtonHelpTooltip>(own, "_buttonHelpTooltip").Content);

			GameStart.TapTab(dialog, "Clans");
			var clans = GameStart.Field<ClansRatingList>(dialog, "_clansRatingBlock");
			GameStart.RunUntil(() => Shown<TopClanElement>(clans).Any(), "the clans' top listed");
			Assert.False(ratings.gameObject.activeSelf);
			Assert.Superset(new HashSet<string> { "Iron Wolves", "Night Owls" }, Shown<TopClanElement>(clans).Select(r => r.Data.ClanData.name).ToHashSet());
			// A row's tap opens that clan's window, whose close button goes back to the clans' top.
			GameStart.Tap(Shown<TopClanElement>(clans).Single(r => r.Data.ClanData.name == "Iron Wolves"), "");
			GameStart.RunUntil(() => gui.TryGet<ClanInfoDialog>() != null, "the clan's window opens");
			Assert.Equal("Iron Wolves", GameStart.Field<lanvetor.rambo.clanData.ClanDataBase>(gui.TryGet<ClanInfoDialog>(), "_clan").name);
			GameStart.Tap(gui.TryGet<ClanInfoDialog>(), "Close");
			GameStart.RunUntil(() => gui.TryGet<TopDialog>() != null && gui.TryGet<ClanInfoDialog>() == null, "back to the clans' top");
			dialog = gui.TryGet<TopDialog>();
			ratings = GameStart.Field<RatingList>(dialog, "_ratingBlock");

			GameStart.TapTab(dialog, "Friends");
			Assert.True(ratings.gameObject.activeSelf);
			Assert.True(ratings._disconnectedBlock.gameObject.activeSelf);
			Assert.False(ratings._connectedBlock.gameObject.activeSelf);

			// Closed after the other tabs cleared the top's rows: nothing of them left to clear.
			var errors = new List<string>();
			Application.LogCallback log = (condition, stack, type) =>
			{
				if (type == LogType.Error || type == LogType.Exception)
					errors.Add(condition);
			};
			Application.logMessageReceived += log;
			dialog.Close();
			HeadlessPlayer.RunFrames(3);
			Application.logMessageReceived -= log;
			Assert.Empty(errors);
			Assert.Null(gui.TryGet<TopDialog>());

			// Opened again: another player's row (a clan leader the stand-in keeps), by its tooltip's visit button,
			// starts the visit of his base.
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "TopButton");
			GameStart.RunUntil(() => gui.TryGet<TopDialog>() != null, "the top dialog opens again");
			dialog = gui.TryGet<TopDialog>();
			ratings = GameStart.Field<RatingList>(dialog, "_ratingBlock");
			GameStart.TapTab(dialog, "Top");
			GameStart.RunUntil(() => frames().Any(f => f.Data.PlayerData.Name == "Wolf"), "the top lists the other player");
			var wolf = frames().First(f => f.Data.PlayerData.Name == "Wolf");
			// His row names his clan.
			Assert.Equal("Iron Wolves", GameStart.Field<Text>(wolf, "_clanName").text);
			GameStart.Tap(wolf, "HelpTooltip");
			var tooltip = (HelpTooltipButton)GameStart.Field<ButtonHelpTooltip>(wolf, "_buttonHelpTooltip").Content;
			Assert.Equal("Wolf", GameStart.Field<Text>(tooltip, "_title").text);
			var visit = GameStart.Field<List<GameObject>>(tooltip, "_buttons").Single();
			Assert.Equal("Visit", visit.GetComponentInChildren<Text>().text);
			GameStart.Tap(visit.transform, "");
			GameStart.RunUntil(() => gui.TryGet<ScreenForeignPreview>() != null, "the visit of his base", 60);
			Assert.Equal(GameState.MapPreview, GameStateManager.GameState);
			// The main screen stays over his base, in preview mode: his name, its info panels' buttons hidden, its level
			// button refused. The preview's home button brings the player's own name and the buttons back.
			HeadlessPlayer.RunFrames(1);
			var main = gui.TryGet<ScreenMain>();
			Assert.Equal("Wolf", GameStart.Field<Text>(main, "_nameText").text);
			Assert.False(GameStart.Field<RectTransform>(main, "_battleReportsContainer").gameObject.activeSelf);
			Assert.False(GameStart.Field<Button>(main, "_levelButton").enabled);
			GameStart.Field<LocalScreenBackButton>(gui.TryGet<ScreenForeignPreview>(), "_homeButton").onClick.Invoke();
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location && gui.TryGet<ScreenLocal>() != null, "home", 60);
			main = gui.TryGet<ScreenMain>();
			Assert.Equal("Player", GameStart.Field<Text>(main, "_nameText").text);
			Assert.True(GameStart.Field<RectTransform>(main, "_battleReportsContainer").gameObject.activeSelf);
			Assert.True(GameStart.Field<Button>(main, "_levelButton").enabled);
		}

		/// <summary>The cup's indicator opens the cup, whose summary shows the player's row first, with its place icon.</summary>
		[Fact]
		public void TheCupIndicatorOpensTheCupWhoseSummaryRanksThePlayer()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			var cup = gui.TryGet<ScreenMain>().GetComponentsInChildren<CompetitionIndicatorView>(true).Single(i => i.ViewModel.CompetitionId == "cup");
			GameStart.Field<SpecialButton>(cup, "_button").onClick.Invoke();
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<TopPlayerFrame>().Any(), "the cup's summary lists the player");
			var frame = UnityEngine.Object.FindObjectsOfType<TopPlayerFrame>().Single();
			Assert.Equal(GameStart.Logic.Data.self.userId, frame.Data.PlayerData.UserId);
			Assert.Equal("1", GameStart.Field<Text>(frame, "_placeText").text);
			Assert.Equal("place1", GameStart.Field<Image>(frame, "_placeImage").sprite.name);
		}

		/// <summary>
		/// The clan base's headquarters, reached by the dock's clan button, cannot be upgraded for the 200 wood and
		/// stone its clan lacks: the refusal's go-to opens the clan bank on its donate tab, whose donate button cannot
		/// be tapped while nothing is drawn. The wood row's slider drawn to 100, the donate button and the donation
		/// confirmed give the clan the wood; the log tab's history lists it, its top
		/// ranks the player first; the clan top's donations column shows the wood's exp.
		/// </summary>
		[Fact]
		public void TheClanBankOpensFromTheUpgradeItsClanCannotPayAndTakesADonationByItsSlider()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Container.Use<IDataCenter>().ClanManager.CreateClan("Delta", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the clan made");
			var dock = GameStart.Container.Use<IDataCenter>().MapView.GetDock();
			dock.SetSelected();
			HeadlessPlayer.RunFrames(2);
			TapMenu(dock, CanvasButtonType.Clan);
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ClanHeadquartersView>().Any(), "on the clan base", 60);
			var headquarters = UnityEngine.Object.FindObjectsOfType<ClanHeadquartersView>().Single();
			headquarters.SetSelected();
			HeadlessPlayer.RunFrames(2);
			TapMenu(headquarters, CanvasButtonType.Upgrade);
			GameStart.Tap(gui.TryGet<ClanUpgradeDialog>(), "UpgradeButton");
			HeadlessPlayer.RunFrames(2);
			Assert.Equal("idle", GameStart.Logic.Clan.map.items.Values.Single(i => i.defId == "clanHeadquarters").state.stateId);
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single(), "CommonBlock/OkButton");
			HeadlessPlayer.RunFrames(2);

			var bank = gui.TryGet<ClanBankDialog>();
			var donate = GameStart.Field<ClanBankDonateContent>(bank, "_donateContent");
			Assert.True(donate.gameObject.activeSelf);
			Assert.Equal("DONATE", GameStart.Field<Text>(bank, "_title").text);
			var wood = GameStart.Field<System.Collections.Generic.Dictionary<string, ResourceDonateElement>>(donate, "_donateResources")["wood"];
			// Each donate row beside its own resource's icon: the wood row's and the stone row's differ.
			Assert.Equal(new[] { "bucks", "wood", "stone", "iron" }, GameStart.Field<System.Collections.Generic.Dictionary<string, ResourceDonateElement>>(donate, "_donateResources").Values.Select(r => GameStart.Field<Image>(r, "_image").sprite?.name));
			var slider = GameStart.Field<DonateSlider>(wood, "_slider");
			Assert.Equal(500, slider.maxValue);
			// Nothing drawn yet: the donate button cannot be tapped.
			Assert.False(GameStart.Field<Button>(donate, "_donateButton").interactable);
			// The slider drawn: its value changed event calls the row's handler.
			slider.value = 100;
			wood.OnSliderValueChanged();
			Assert.Equal(100, wood.GetValue());
			int woodHeld = GameStart.Logic.Data.self.player.resources["wood"];
			GameStart.Tap(donate, "DonateButton");
			HeadlessPlayer.RunFrames(2);
			// The question shows the 100 wood by the wood's icon.
			Assert.Equal("wood", GameStart.Field<Image>(UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single().GetComponentsInChildren<ProgressValue>().Single(v => v.Text.text == "100"), "_valueImage").sprite?.name);
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single(), "ResourcesBlock/YesButton");
			GameStart.RunUntil(() => GameStart.Logic.Clan.resources.ContainsKey("wood") && GameStart.Logic.Clan.resources["wood"] == 100, "the clan given the wood");
			Assert.Equal(woodHeld - 100, GameStart.Logic.Data.self.player.resources["wood"]);

			GameStart.TapTab(bank, "Log");
			var log = GameStart.Field<ClanBankDonateLogContent>(bank, "_donateLogContent");
			Assert.False(donate.gameObject.activeSelf);
			Assert.Equal("DONATIONS", GameStart.Field<Text>(bank, "_title").text);
			GameStart.RunUntil(() => Shown<ClanBankTopElement>(log).Any(), "the donations' top listed");
			var first = Shown<ClanBankTopElement>(log).Single();
			Assert.Equal("save", GameStart.Field<Image>(first, "_valueIcon").sprite?.name);
			Assert.Equal("1", GameStart.Field<Text>(first, "_placeText").text);
			Assert.Equal("place1", GameStart.Field<Image>(first, "_placeImage").sprite.name);
			GameStart.TapTab(log, "History");
			GameStart.RunUntil(() => Shown<DonateHistoryElement>(log).Any(), "the donation in the history");
			Assert.Equal(100, Shown<DonateHistoryElement>(log).Single().Data.Resources.GetResource("wood"));
			// The row's resources, each beside its icon.
			Assert.Equal(new[] { "bucks", "wood", "stone", "iron" }, GameStart.Field<ResourcesElement>(Shown<DonateHistoryElement>(log).Single(), "_resources").GetComponentsInChildren<ResourceElement>().Select(r => GameStart.Field<Image>(r, "_image").sprite?.name));

			// The clan's top, by the clan base's clans button: the player's donations column, the 100 wood's exp.
			bank.Close();
			HeadlessPlayer.RunFrames(2);
			GameStart.Tap(gui.TryGet<ScreenCarrier>(), "ClansButton");
			GameStart.TapTab(gui.TryGet<ClanInfoDialog>(), "Top");
			var top = GameStart.Field<ClanTopContent>(gui.TryGet<ClanInfoDialog>(), "_topContent");
			GameStart.RunUntil(() => Shown<ClanTopMemberElement>(top).Any(), "the clan's top listed");
			Assert.Equal(GameStart.Logic.Queries.ClanDonateResourcesToExp(new Dictionary<string, int> { { "wood", 100 } }).ToString(), GameStart.Field<Text>(Shown<ClanTopMemberElement>(top).Single(), "_donateExp").text);
		}

		/// <summary>A tap on the button of that type in the menu the item's view shows.</summary>
		private static void TapMenu(Component item, CanvasButtonType type)
		{
			var buttons = GameStart.Field<System.Collections.IDictionary>(GameStart.Field<object>(item, "_menuManager"), "_buttons");
			GameStart.Field<Button>((Component)buttons[type], "_button").onClick.Invoke();
			HeadlessPlayer.RunFrames(2);
		}
	}
}
