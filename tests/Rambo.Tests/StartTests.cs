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
			GameStart.ToHomeBase(_host);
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

		private static string Speech()
		{
			var bubble = UnityEngine.Object.FindObjectOfType<Elravan.Locale.SpeechBubble>();
			return bubble == null ? null : ((UnityEngine.UI.Text)typeof(Elravan.Locale.SpeechBubble).GetField("_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(bubble)).text;
		}
	}
}
