using System;
using System.Linq;
using Rambo.Common;
using UnityEngine;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// The start: the scene as the example loads it, Core's Awake under the engine stand-in, against the server stand-in.
	/// </summary>
	[Collection("Engine")]
	public class StartTests : IClassFixture<GameServerHost>
	{
		private readonly GameServerHost _host;

		public StartTests(GameServerHost host)
		{
			_host = host;
		}

		[Fact]
		public void CoreReachesTheHomeBaseAndTheNextStartReusesTheStoredAuthData()
		{
			int before = _host.Server.Received.Count;
			var logged = new System.Collections.Generic.List<string>();
			Application.LogCallback log = (condition, stack, type) => logged.Add(type + ": " + condition);
			Application.logMessageReceived += log;
			try
			{
				GameStart.ToHomeBase(_host);
			}
			finally
			{
				Application.logMessageReceived -= log;
			}
			// No error on the way: the ad providers are made as the services they are, and the home screen's offerwall
			// placement is one of the defs' (the stand-in has no fill).
			Assert.Empty(logged.Where(l => l.StartsWith("Error") || l.StartsWith("Exception")));
			Assert.DoesNotContain(logged, l => l.Contains("not registred:MainScreenOfferwall"));
			// The home screen shows the new player at level 1: the rules' level 0, no threshold of the levels table passed.
			Assert.Equal("1", GameStart.Field<UnityEngine.UI.Text>(GameStart.Container.Use<Rambo.Services.ViewServices.IGuiManager>().TryGet<Rambo.Gui.Controllers.ScreenMain>(), "_levelLabel").text);
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("sessionStart"), "sessionStart in a batch");

			var names = _host.Server.Received.Skip(before).Select(r => r.Name).ToList();
			Assert.Contains("register", names);
			Assert.Contains("createLink", names);
			Assert.Contains("init", names);

			GameStateManager.ReloadApp("second start");
			Assert.True(HeadlessPlayer.RunUntil(() => GameStateManager.GameState != GameState.Location, TimeSpan.FromMinutes(1)));
			Assert.True(HeadlessPlayer.RunUntil(() => GameStateManager.GameState == GameState.Location, TimeSpan.FromMinutes(2)), "second start: " + GameStateManager.GameState);

			names = _host.Server.Received.Skip(before).Select(r => r.Name).ToList();
			Assert.Equal(1, names.Count(n => n == "register"));
			Assert.Equal(2, names.Count(n => n == "init"));
		}

		/// <summary>
		/// A new player begins in the tutorial: its first step asks to clear the rock, and the dock collected
		/// first moves nothing on; the rock cleared starts the dock stage, where the dock built with the wood
		/// its step grants ends the tutorial.
		/// </summary>
		[Fact]
		public void ANewPlayerClearsTheRockThenBuildsTheDockInTheTutorial()
		{
			GameStart.ToTutorial(_host);
			var self = GameStart.Logic.Data.self;
			GameStart.RunUntil(() => Speech() == "A rock blocks the way. Tap it to clear it.", "the first step shows: " + Speech());
			int wood = self.player.resources["wood"];

			// The dock collected first is no part of the step: the stage stays.
			GameStart.CollectTheDock();
			Assert.Equal("clearRock", self.tutorialStage);
			Assert.Equal(wood, self.player.resources["wood"]);

			// The rock's tap ends the step (its speech closes); its clearing ends the stage.
			GameStart.TapTheRock();
			Assert.Empty(Speech());
			GameStart.ClearTheRock();
			GameStart.RunUntil(() => Speech() == "Boats bring wood to a dock. Tap the dock to build one: the wood is on us.", "the dock stage shows: " + Speech());
			Assert.Equal("dockWoods", self.tutorialStage);
			Assert.Equal(0, GameStart.Count("rock"));
			wood = self.player.resources["wood"];

			bool ended = false;
			GameStart.Tutorial.TutorEnd += () => ended = true;
			GameStart.BuildTheDock();
			GameStart.RunUntil(() => ended, "the tutorial ended");
			Assert.Null(self.tutorialStage);
			Assert.Equal("building", GameStart.Logic.Data.map.items.Values.Single(i => i.defId == "dock").state.stateId);
			// The step's grant paid the dock's price.
			Assert.Equal(wood, self.player.resources["wood"]);
		}

		/// <summary>
		/// A second hero from the hero chest, with the bucks for a skill slot, queues the skills stage: its speech
		/// asks for a sacrifice; a boost is no part of it (the stage stays), the sacrifice for the slot ends it.
		/// </summary>
		[Fact]
		public void ASecondHeroStartsTheSkillsStageWhichTheSacrificeEnds()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Logic;
			var sniper = logic.Data.self.heroes.Values.Single();
			logic.Commands.BuyChest("heroChest", () => logic.ServerCommands.OpenChest("heroChest", null));
			GameStart.RunUntil(() => logic.Data.self.heroes.Count == 2, "a second hero from the chest");
			Assert.Equal("skills0", logic.Data.self.tutorialStage);
			// The stage waits for the windows open: the subscription promotion the start shows, closed.
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectOfType<Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionPromotionWindow>() != null, "the promotion shown");
			UnityEngine.Object.FindObjectOfType<Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionPromotionWindow>().Close();
			GameStart.RunUntil(() => Speech() == "A spare hero opens a skill slot. Sacrifice it to your strongest hero to draw a skill.", "the skills stage shows: " + Speech());

			logic.Commands.BoostHero(sniper.heroId, new System.Collections.Generic.Dictionary<string, int> { { "medal", 2 } }, new int[0], false, null);
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(1, sniper.level);
			Assert.Equal("skills0", logic.Data.self.tutorialStage);

			int second = logic.Data.self.heroes.Keys.Single(id => id != sniper.heroId);
			logic.Commands.SacrificeHeroesForSkillSlot(sniper.heroId, new[] { second }, false, null);
			GameStart.RunUntil(() => !GameStart.Tutorial.IsTutorActive, "the skills stage ended");
			Assert.Null(logic.Data.self.tutorialStage);
			Assert.True(logic.Data.self.tutorialStagesDone["skills0"]);
			Assert.NotNull(sniper.notAppliedSlotSkill);
			HeadlessPlayer.RunFrames(1);
			Assert.Empty(Speech());
		}

		/// <summary>
		/// The skills stage queued behind the promotion the start shows, the idle timeout's reload dialog shows (the
		/// tutorial, turned off before it, leaves no queued launch behind).
		/// </summary>
		[Fact]
		public void TheSkillsStageQueuedBehindAWindowLetsTheTimeoutDialogShow()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Logic;
			logic.Commands.BuyChest("heroChest", () => logic.ServerCommands.OpenChest("heroChest", null));
			GameStart.RunUntil(() => logic.Data.self.heroes.Count == 2, "a second hero from the chest");
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectOfType<Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionPromotionWindow>() != null, "the promotion shown");

			var dialog = GameStart.Container.Use<Rambo.Services.IReloader>().ReloadAppDialog(new Rambo.Utils.ComplexErrorCode(Rambo.Utils.GameErrorCode.GameTimeout), "timeout_title", false);
			Assert.NotNull(dialog);
			Assert.False(GameStart.Tutorial.IsTutorActive);
		}

		/// <summary>
		/// At level 4 the rules set the name stage, whose step opens the name dialog: a blank name is refused (its done
		/// button stays off), a name typed and done sets it (setPlayerName), which ends the stage. Level 4 (shown 5) asks 1500
		/// exp, more than the defs' builds give a new player: the player has 1495, and the mercenary center's build gives 5.
		/// All after a won battle, whose switch home brings the player's data anew: the stage set then runs all the
		/// same, and the name then set reaches the chat, which authorizes.
		/// </summary>
		[Fact]
		public void AtLevelFourTheNameStageOpensTheNameDialogAndANameEndsIt()
		{
			GameStart.ToHomeBase(_host);
			GameStart.WinTheOutpostBattle();
			GameStart.HomeFromTheBattle();
			var logic = GameStart.Logic;
			var self = logic.Data.self;
			((evtedor.Context)GameStart.Field(logic, "_context")).storage._set(new haxe.root.Array<object>(new object[] { "self", "player", "exp" }), 1495);
			GameStart.BuildTheMercenaryCenter();
			Assert.Equal("enterName0", self.tutorialStage);
			var gui = GameStart.Container.Use<Rambo.Services.ViewServices.IGuiManager>();
			// The stage waits for the windows open (the subscription promotion the start shows, closed).
			GameStart.RunUntil(() =>
			{
				UnityEngine.Object.FindObjectOfType<Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionPromotionWindow>()?.Close();
				return gui.TryGet<Rambo.Gui.Controllers.NameDialog>() != null;
			}, "the name stage opens the name dialog");
			Assert.Equal("Commander, the world should know your name. Enter it.", Speech());
			var dialog = gui.TryGet<Rambo.Gui.Controllers.NameDialog>();
			var name = (UnityEngine.UI.InputField)GameStart.Field(dialog, "_nameField");

			name.text = "   ";
			HeadlessPlayer.RunFrames(1);
			Assert.False(((UnityEngine.UI.Button)GameStart.Field(dialog, "_doneButton")).interactable);
			Assert.Equal("enterName0", self.tutorialStage);

			name.text = "Ray";
			GameStart.Tap(dialog, "DoneButton");
			GameStart.RunUntil(() => self.tutorialStagesDone.ContainsKey("enterName0") && gui.TryGet<Rambo.Gui.Controllers.NameDialog>() == null, "the name stage ended");
			Assert.Equal("Ray", self.player.name);
			Assert.True(self.tutorialStagesDone["enterName0"]);
			// The next stage the queue holds (the mercenary center's hero boost) follows.
			Assert.Equal("boost0", self.tutorialStage);
			GameStart.RunUntil(() => GameStart.Container.Use<Rambo.Services.ModelServices.IDataCenter>().Chat.IsAuthorized, "the chat authorizes with the name");
		}

		private static string Speech()
		{
			var bubble = UnityEngine.Object.FindObjectOfType<Elravan.Locale.SpeechBubble>();
			return bubble == null ? null : ((UnityEngine.UI.Text)typeof(Elravan.Locale.SpeechBubble).GetField("_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(bubble)).text;
		}
	}
}
