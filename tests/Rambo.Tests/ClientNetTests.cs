using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Elravan.Common;
using Facebook.Unity;
using Rambo.Chat;
using Rambo.Common;
using Rambo.GlobalMap;
using Rambo.Gui.Controllers;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// The client's links to its servers, from the start: the batch that goes out on the timer, the chat, the global map.
	/// </summary>
	[Collection("Engine")]
	public class ClientNetTests : IClassFixture<GameServerHost>
	{
		private readonly GameServerHost _host;

		public ClientNetTests(GameServerHost host)
		{
			_host = host;
		}

		/// <summary>The game's services, as a view that shares the container reaches them.</summary>
		private sealed class Services : IContainerDependent
		{
			public IServiceContainer Container;

			public void SetContainer(IServiceContainer container)
			{
				Container = container;
			}

			public void ShareContainer(IContainerDependent to)
			{
				to.SetContainer(Container);
			}

			public void OnContainerSet()
			{
			}
		}

		private static T Use<T>() where T : class
		{
			var services = new Services();
			GameStateManager.ShareContainer(services);
			return services.Container.Use<T>();
		}

		[Fact]
		public void CommandsQueuedAtTheHomeBaseGoOutInABatchOnTheTimerAtTheFirstStart()
		{
			GameStart.ToHomeBase(_host);
			var logic = Use<ISharedLogic>();
			// The class's other players' commands reach the same stand-in.
			int named = _host.Server.CommandNames.Count(n => n == "setPlayerName");
			string refused = null;
			logic.CommandFailed += message => refused = message;

			logic.Commands.SetPlayerName("Alpha");
			logic.Commands.SetTrackingId("campaign", "test");
			logic.Commands.SetPlayerName("Alpha");
			Assert.NotNull(refused);

			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("setTrackingId"), "no batch on the timer", 20);
			Assert.Equal(named + 1, _host.Server.CommandNames.Count(n => n == "setPlayerName"));
		}

		[Fact]
		public void TheChatAuthorizesOnceThePlayerHasANameAndTwoUsersSeeEachOthersPost()
		{
			GameStart.ToHomeBase(_host);
			var logic = Use<ISharedLogic>();
			var chat = Use<IDataCenter>().Chat;
			Assert.False(chat.Send("too early", ChatChannel.Country));

			logic.Commands.SetPlayerName("Alpha");
			GameStart.RunUntil(() => chat.IsAuthorized, "the chat did not authorize");

			// The other user: a second client of the chat, who joins the same country channel and posts.
			var region = logic.Data.self.player.region;
			var other = new ChatConnection();
			var received = new List<ChatMessage>();
			var post = new ServerMessage(ServerMessageType.post);
			post.Init(ChatChannel.Country, region);
			post.Message = new ChatMessage { Name = "Bravo", UserId = "other", Text = "hello from Bravo" };
			var subscribed = false;
			other.MessageReceived += message =>
			{
				if (message.Type == ServerMessageType.connected)
				{
					var auth = new ServerMessage(ServerMessageType.auth);
					auth.SessionId = "other";
					other.Send(auth);
				}
				if (message.Type == ServerMessageType.authComplete)
				{
					var subscribe = new ServerMessage(ServerMessageType.subscribe);
					subscribe.Init(ChatChannel.Country, region);
					other.Send(subscribe);
					subscribed = true;
				}
				if (message.Type == ServerMessageType.message)
					received.Add(message.Message);
			};
			other.ConnectToChat("127.0.0.1", _host.Server.Port + 1);
			try
			{
				// A post reaches those subscribed when it comes: Bravo posts again until the player's own
				// subscription, sent at its authorization, has reached the chat.
				var polls = 0;
				GameStart.RunUntil(() =>
				{
					other.RecieveMessages();
					if (subscribed && polls++ % 50 == 0)
						other.Send(post);
					return chat.GetFilteredMessages(ChatChannel.Country).Any(m => m.Text == "hello from Bravo");
				}, "the player did not see the other user's post");

				Assert.True(chat.Send("hello from Alpha", ChatChannel.Country));
				GameStart.RunUntil(() =>
				{
					other.RecieveMessages();
					return received.Any(m => m.Text == "hello from Alpha" && m.Name == "Alpha");
				}, "the other user did not see the player's post");

				// The home screen's chat button shows both posts: the player's name in his own colour, the other's in another.
				GameStart.Tap(Use<IGuiManager>().TryGet<ScreenLocal>(), "ChatButton");
				HeadlessPlayer.RunFrames(3);
				var views = GameStart.Field<List<Rambo.Gui.Controllers.Chat.ChatMessageView>>(UnityEngine.Object.FindObjectOfType<Rambo.Gui.Controllers.Chat.ChatView>(), "_messageViews");
				Func<string, Text> name = text => GameStart.Field<Text>(views.First(v => GameStart.Field<ChatMessage>(v, "_message").Text == text), "_name");
				Assert.Equal("Alpha", name("hello from Alpha").text);
				Assert.Equal("Bravo", name("hello from Bravo").text);
				Assert.NotEqual(name("hello from Bravo").color, name("hello from Alpha").color);
				// The other's post, tapped, offers its block and complaint; the block hides his posts (the tooltip closed
				// before the posts' views go, logging nothing).
				var bravo = views.First(v => GameStart.Field<ChatMessage>(v, "_message").Text == "hello from Bravo");
				GameStart.Tap(bravo, "Tooltip");
				var tooltip = GameStart.Field<ButtonHelpTooltip>(bravo, "_tooltip");
				var buttons = GameStart.Field<List<GameObject>>(tooltip.Content, "_buttons");
				Assert.Equal(new[] { "Block", "Complain" }, buttons.Select(b => b.GetComponentInChildren<Text>().text));
				var errors = new List<string>();
				Application.LogCallback log = (condition, stack, type) =>
				{
					if (type == LogType.Error || type == LogType.Exception)
						errors.Add(condition);
				};
				Application.logMessageReceived += log;
				GameStart.Tap(buttons[0].transform, "");
				HeadlessPlayer.RunFrames(2);
				Application.logMessageReceived -= log;
				Assert.Empty(errors);
				Assert.DoesNotContain(chat.GetFilteredMessages(ChatChannel.Country), m => m.Name == "Bravo");
				Assert.Contains(chat.GetFilteredMessages(ChatChannel.Country), m => m.Text == "hello from Alpha");
			}
			finally
			{
				other.Disconnect();
			}
		}

		[Fact]
		public void AnotherUsersPostWithAPlainWordAmongItsArgumentsShowsTheWordInItsText()
		{
			var received = CountryPostOfAnotherUser(new ChatMessage { Name = "Bravo", UserId = "other", Text = "Bravo found {0}", args = new object[] { "a plain word" } });
			Assert.Equal("Bravo found a plain word", received.GetTextWithArgs());
		}

		[Fact]
		public void AnotherUsersPostWithATimeArgumentBeyondAnIntShowsTheTimeInItsText()
		{
			var time = new Dictionary<string, object> { { "type", "time" }, { "value", 3000000000L } };
			var received = CountryPostOfAnotherUser(new ChatMessage { Name = "Bravo", UserId = "other", Text = "Bravo is away for {0}", args = new object[] { time } });
			Assert.Equal("Bravo is away for " + Rambo.Utils.Converter.MsToFormatedString(3000000000L), received.GetTextWithArgs());
		}

		/// <summary>
		/// The player, named, with his chat authorized; another user's post to the player's country channel (posted again
		/// until the player's subscription has reached the chat), as the player's chat has it.
		/// </summary>
		private ChatMessage CountryPostOfAnotherUser(ChatMessage post)
		{
			GameStart.ToHomeBase(_host);
			var logic = Use<ISharedLogic>();
			var chat = Use<IDataCenter>().Chat;
			logic.Commands.SetPlayerName("Alpha");
			GameStart.RunUntil(() => chat.IsAuthorized, "the chat did not authorize");

			var other = new ChatConnection();
			var message = new ServerMessage(ServerMessageType.post);
			message.Init(ChatChannel.Country, logic.Data.self.player.region);
			message.Message = post;
			var authorized = false;
			other.MessageReceived += m =>
			{
				if (m.Type == ServerMessageType.connected)
				{
					var auth = new ServerMessage(ServerMessageType.auth);
					auth.SessionId = "other";
					other.Send(auth);
				}
				if (m.Type == ServerMessageType.authComplete)
					authorized = true;
			};
			other.ConnectToChat("127.0.0.1", _host.Server.Port + 1);
			try
			{
				var polls = 0;
				ChatMessage received = null;
				GameStart.RunUntil(() =>
				{
					other.RecieveMessages();
					if (authorized && polls++ % 50 == 0)
						other.Send(message);
					received = chat.GetFilteredMessages(ChatChannel.Country).FirstOrDefault(m => m.Text == post.Text);
					return received != null;
				}, "the player did not see the other user's post");
				return received;
			}
			finally
			{
				other.Disconnect();
			}
		}

		/// <summary>
		/// The options dialog's Facebook button logs in (the stand-in as the test's user): the account is linked to it
		/// on the server and shows linked, and the first login's reward is given; logged out and in again, nothing more.
		/// </summary>
		[Fact]
		public void TheOptionsDialogsFacebookLoginLinksTheAccountAndGivesTheRewardOnce()
		{
			// The earlier tests' games still listen to the social manager: dropped, as the game's reload drops them.
			Elravan.Social.SocialManager.Instance.Uninit();
			GameStart.ToHomeBase(_host);
			var gui = Use<IGuiManager>();
			var self = Use<ISharedLogic>().Data.self;
			int real = self.player.resources["real"];
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "OptionsButton");
			var options = gui.TryGet<OptionsDialog>();
			Func<string, object> field = name => typeof(OptionsDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(options);
			var status = (Text)field("_facebookStatusText");
			Assert.Equal("Not linked", status.text);
			FB.LoginUserIdForTest = "fb" + self.userId;
			try
			{
				GameStart.Tap(options, "MainBlock/FacebookButton");
				GameStart.RunUntil(() => self.facebookRewardReceived == true && status.text == "Linked", "the login links the account and gives the reward");
				Assert.Equal(real + 10, self.player.resources["real"]);
				Assert.Equal("fb" + self.userId, _host.Server.Received.Last(r => r.Name == "createLink").Fields["linkId"]);

				// Logged out (the button asks first) and in again: the account stays linked, no second reward.
				GameStart.Tap(options, "MainBlock/FacebookButton");
				GameStart.Tap(gui.TryGet<SimpleDialog>(), "CommonBlock/YesButton");
				GameStart.Tap(options, "MainBlock/FacebookButton");
				HeadlessPlayer.RunFrames(10);
				Assert.True(FB.IsLoggedIn);
				Assert.Equal("Linked", status.text);
				Assert.Equal(real + 10, self.player.resources["real"]);
			}
			finally
			{
				FB.LoginUserIdForTest = null;
				FB.LogOut();
			}
		}

		/// <summary>
		/// A Facebook login from the options dialog whose id the server holds for another player (linked on his
		/// device) asks which progress to go on with: the choice shows the other's first (the player has no more
		/// experience), its switch button the player's own. Keeping his own asks first: a No leaves the choice open, a
		/// Yes moves the link to him. A second such login: the other's select switches to that account, and the game
		/// reloads as it.
		/// </summary>
		[Fact]
		public void TheOptionsDialogsFacebookLoginOfAnotherPlayersIdChoosesTheProgressByItsButtons()
		{
			Elravan.Social.SocialManager.Instance.Uninit();
			GameStart.ToHomeBase(_host);
			var gui = Use<IGuiManager>();
			var self = Use<ISharedLogic>().Data.self.userId;
			string other;
			using (var http = new System.Net.Http.HttpClient())
			{
				other = (string)RulesJobsTests.Post(http, _host, "register")["userId"];
				RulesJobsTests.Post(http, _host, "init", "userId", other);
				RulesJobsTests.Post(http, _host, "createLink", "userId", other, "linkCode", "FB", "linkId", "fb1" + other);
			}
			try
			{
				GameStart.Tap(gui.TryGet<ScreenLocal>(), "OptionsButton");
				FB.LoginUserIdForTest = "fb1" + other;
				GameStart.Tap(gui.TryGet<OptionsDialog>(), "MainBlock/FacebookButton");
				GameStart.RunUntil(() => gui.TryGet<ChooseProgressDialog>() != null, "the choice of progress shown");
				var choice = gui.TryGet<ChooseProgressDialog>();
				Assert.Equal("Facebook", ChoiceField<Text>("_socialText").text);
				Assert.True(ChoiceField<Text>("_socialText").color.a > 0);
				Assert.Equal("Continue with Facebook", ChoiceField<Text>("_selectButtonText").text);
				GameStart.Tap(choice, "SwitchButton");
				Assert.Equal("Device", ChoiceField<Text>("_socialText").text);
				Assert.True(ChoiceField<Text>("_socialText").color.a > 0);
				Assert.Equal("Continue with this device", ChoiceField<Text>("_selectButtonText").text);

				// Kept: asked first; No leaves the choice, Yes links the id to the player.
				GameStart.Tap(choice, "SelectButton");
				Assert.Equal("The progress linked to Facebook will be lost. Continue?", Said(gui.TryGet<SimpleDialog>()));
				GameStart.Tap(gui.TryGet<SimpleDialog>(), "CommonBlock/NoButton");
				Assert.NotNull(gui.TryGet<ChooseProgressDialog>());
				GameStart.Tap(choice, "SelectButton");
				GameStart.Tap(gui.TryGet<SimpleDialog>(), "CommonBlock/YesButton");
				GameStart.RunUntil(() => gui.TryGet<ChooseProgressDialog>() == null, "the choice closed");
				GameStart.RunUntil(() => _host.Server.Received.Count(r => r.Name == "createLink" && r.Fields["linkId"] == "fb1" + other) == 2, "the id linked");
				Assert.Equal(self, _host.Server.Received.Last(r => r.Name == "createLink" && r.Fields["linkId"] == "fb1" + other).Fields["userId"]);
				Assert.Equal(self, Use<ISharedLogic>().Data.self.userId);

				// The other links a second id on his device; the player logs out, then in with it: the other's progress
				// chosen, the game reloads as him.
				using (var http = new System.Net.Http.HttpClient())
					RulesJobsTests.Post(http, _host, "createLink", "userId", other, "linkCode", "FB", "linkId", "fb2" + other);
				GameStart.Tap(gui.TryGet<OptionsDialog>(), "MainBlock/FacebookButton");
				GameStart.Tap(gui.TryGet<SimpleDialog>(), "CommonBlock/YesButton");
				FB.LoginUserIdForTest = "fb2" + other;
				GameStart.Tap(gui.TryGet<OptionsDialog>(), "MainBlock/FacebookButton");
				GameStart.RunUntil(() => gui.TryGet<ChooseProgressDialog>() != null, "the choice shown again");
				Assert.Equal("Facebook", ChoiceField<Text>("_socialText").text);
				GameStart.Tap(gui.TryGet<ChooseProgressDialog>(), "SelectButton");
				GameStart.RunUntil(() => GameStateManager.GameState != GameState.Location, "the reload started", 60);
				GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location, "back at the home base", 120);
				Assert.Equal(other, Use<ISharedLogic>().Data.self.userId);
			}
			finally
			{
				FB.LoginUserIdForTest = null;
				FB.LogOut();
			}
		}

		/// <summary>A field of the choice of progress shown.</summary>
		private static T ChoiceField<T>(string name)
		{
			return (T)typeof(ChooseProgressDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Use<IGuiManager>().TryGet<ChooseProgressDialog>());
		}

		/// <summary>The text a simple dialog asks or tells.</summary>
		private static string Said(SimpleDialog dialog)
		{
			var block = typeof(SimpleDialog).GetField("_commonBlock", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
			return ((Text)typeof(SimpleDialogControlsBlock).GetField("_label", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(block)).text;
		}

		/// <summary>
		/// A battle report's share (the report's posting as its popup makes it; no report view calls its TryPost): the
		/// NPC's report of zone1 retaken while the player was away opens the share dialog; its Facebook button, while the stand-in answers that no login is available, logs in to nothing
		/// and shares nothing: the dialog stays; once a login is available, it logs in, shares and closes.
		/// </summary>
		[Fact]
		public void ABattleReportsShareOpensTheShareDialogWhoseButtonNeedsAFacebookLogin()
		{
			GameStart.ToHomeBase(_host);
			GameStart.WinTheOutpostBattle();
			GameStart.HomeFromTheBattle();
			try
			{
				_host.Server.ClockAheadForTest = TimeSpan.FromHours(2);
				GameStart.Restart();
			}
			finally
			{
				_host.Server.ClockAheadForTest = TimeSpan.Zero;
			}
			// The spawn is the global map's tick after the restart (GlobalMapModel), which may come a few frames after the home base.
			GameStart.RunUntil(() => Use<ISharedLogic>().Data.self.battleReports.Count > 0, "the NPC's report of zone1 retaken");
			var report = Use<ISharedLogic>().Data.self.battleReports.Values.Single();
			Assert.Equal("npc", report.type);
			var gui = Use<IGuiManager>();
			new Rambo.Gui.Controllers.BattleReports.BattleReportPosting(Use<ISharedLogic>(), report, true, true, false, false).TryPost(gui);
			HeadlessPlayer.RunFrames(1);
			var dialog = gui.TryGet<ShareDialog>();
			var button = (Button)typeof(ShareDialog).GetField("_shareButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
			button.onClick.Invoke();
			HeadlessPlayer.RunFrames(5);
			Assert.False(FB.IsLoggedIn);
			Assert.NotNull(gui.TryGet<ShareDialog>());

			// With the stand-in's login: the button logs in and shares, and the dialog closes.
			FB.LoginUserIdForTest = "fb" + Use<ISharedLogic>().Data.self.userId;
			try
			{
				button.onClick.Invoke();
				GameStart.RunUntil(() => gui.TryGet<ShareDialog>() == null, "the shared dialog closed");
				Assert.True(FB.IsLoggedIn);
			}
			finally
			{
				FB.LoginUserIdForTest = null;
				FB.LogOut();
			}
		}

		/// <summary>
		/// A clan's member top asked for while the leader's kick of a member is on its way (the other player joined
		/// through the stand-in; the leader kicks him from his row's tooltip in the clan window, which asks first):
		/// when the players' infos come after the kick, the top holds the members still in the clan.
		/// </summary>
		[Fact]
		public void AClansMemberTopAskedForDuringAKickHoldsTheMembersStillInIt()
		{
			GameStart.ToHomeBase(_host);
			var logic = Use<ISharedLogic>();
			var clans = Use<IDataCenter>().ClanManager;
			clans.CreateClan("Foxtrot", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => logic.Clan != null && logic.Data.self.clanRole == "leader", "the clan made");
			var clanId = logic.Clan.id;

			// The other player joins through the stand-in; the leader's next batch brings the clan's change.
			string other;
			using (var http = new System.Net.Http.HttpClient())
			{
				other = (string)RulesJobsTests.Post(http, _host, "register")["userId"];
				var init = RulesJobsTests.Post(http, _host, "init", "userId", other);
				var name = new System.Text.Json.Nodes.JsonObject { ["id"] = 1, ["time"] = (double)init["time"], ["name"] = "setPlayerName", ["params"] = new System.Text.Json.Nodes.JsonArray("Kilo") };
				RulesJobsTests.Post(http, _host, "batch", "sessionId", (string)init["sessionId"], "batch", new System.Text.Json.Nodes.JsonArray(name).ToJsonString());
				var command = new System.Text.Json.Nodes.JsonObject { ["id"] = 2, ["time"] = (double)init["time"], ["name"] = "joinClan", ["params"] = new System.Text.Json.Nodes.JsonArray(clanId, "") };
				RulesJobsTests.Post(http, _host, "execute", "sessionId", (string)init["sessionId"], "command", command.ToJsonString());
			}
			logic.SendBatchForce();
			GameStart.RunUntil(() => logic.Clan.members.ContainsKey(other), "the other player in the clan");

			// The kick, from the clan button's window: the other's row, its tooltip's kick button, which asks first (a
			// No keeps him).
			var gui = Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "ClanButton");
			var members = (Component)typeof(Rambo.Gui.Controllers.Clans.ClanInfoDialog).GetField("_membersContent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gui.TryGet<Rambo.Gui.Controllers.Clans.ClanInfoDialog>());
			Func<Rambo.Clans.Data.ClanMemberElement> row = () => members.GetComponentsInChildren<Rambo.Clans.Data.ClanMemberElement>().FirstOrDefault(r => r.Data?.PlayerData.UserId == other);
			GameStart.RunUntil(() => row() != null, "the other's row listed");
			Action kick = () =>
			{
				GameStart.Tap(row(), "Tooltip");
				var tooltip = (Component)typeof(Rambo.Clans.Data.ClanMemberElement).GetField("_tooltip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(row());
				var buttons = (List<GameObject>)typeof(HelpTooltipButton).GetField("_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(((ButtonHelpTooltip)tooltip).Content);
				GameStart.Tap(buttons.Single(b => b.GetComponentInChildren<Text>().text == "Remove from the clan").transform, "");
			};
			kick();
			Assert.Equal("Remove Kilo from the clan?", Said(gui.TryGet<SimpleDialog>()));
			GameStart.Tap(gui.TryGet<SimpleDialog>(), "CommonBlock/NoButton");
			HeadlessPlayer.RunFrames(5);
			Assert.True(logic.Clan.members.ContainsKey(other));
			kick();

			// The top is asked for as the kick's answer comes, before the client applies it (the members tab asks for it
			// while a kick is on its way).
			List<string> top = null;
			Application.LogCallback asked = null;
			asked = (condition, stack, type) =>
			{
				if (!condition.Contains("/execute) received") || !condition.Contains("[\"members\",\"" + other + "\"]"))
					return;
				Application.logMessageReceived -= asked;
				Use<Rambo.Social.IPlayerInfoManager>().GetClanMemberTop(clanId, logic.Clan.members, true, (data, member) => data.UserId, list => top = list);
			};
			Application.logMessageReceived += asked;
			GameStart.Tap(gui.TryGet<SimpleDialog>(), "CommonBlock/YesButton");
			GameStart.RunUntil(() => top != null, "the clan's top");
			Assert.Equal(new[] { logic.Data.self.userId }, top);
			Assert.False(logic.Clan.members.ContainsKey(other));
		}

		[Fact]
		public void TheStartBuildsAViewForEachCellOfTheGlobalMap()
		{
			GameStart.ToHomeBase(_host);
			var cells = Use<ISharedLogic>().Defs.globalMap.cells.Keys.ToList();
			Assert.NotEmpty(cells);

			// The fight button's global map: an open cell gets the view of its kind over its model; a closed one (to buy) the plain view of its def.
			var dataCenter = Use<IDataCenter>();
			GameStart.Tap(Use<IGuiManager>().TryGet<ScreenLocal>(), "FightButton");
			var open = cells.ToLookup(cellId => dataCenter.GlobalMapModel.GetOpenCell(cellId) != null);
			Assert.NotEmpty(open[true]);
			Assert.NotEmpty(open[false]);
			Assert.All(open[true], cellId => Assert.NotEqual(typeof(GlobalMapItemView), GameObject.Find(cellId).GetComponent<GlobalMapItemView>().GetType()));
			Assert.All(open[false], cellId => Assert.Equal(typeof(GlobalMapItemView), GameObject.Find(cellId).GetComponent<GlobalMapItemView>().GetType()));
		}

		/// <summary>A launch link's query, as the start reads its campaign: a parameter with no value leaves those after it read.</summary>
		[Fact]
		public void ALaunchLinksQueryWithAValuelessParameterFirstKeepsTheParametersAfterIt()
		{
			var query = Rambo.Utils.Utils.ParseURI("remerge://open?ref&campaign=spring");
			Assert.Equal("spring", query["campaign"]);
		}
	}
}
