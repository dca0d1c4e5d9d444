using System;
using System.Linq;
using System.Reflection;
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Tools;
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

		private static IServiceContainer Container
		{
			get { return (IServiceContainer)typeof(GameStateManager).GetField("_container", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
		}

		private static ISharedLogic Logic
		{
			get { return Container.Use<ISharedLogic>(); }
		}

		private static int Count(string defId)
		{
			return Logic.Data.map.items.Values.Count(i => i.defId == defId);
		}

		/// <summary>GameStart.ToHomeBase, then until this stand-in has the new player's first batch (an earlier test's
		/// game state reads Location until the new start's terms are accepted).</summary>
		private void Start()
		{
			GameStart.ToHomeBase(_host);
			GameStart.RunUntil(() => Example.Program.AcceptTerms() && _host.Server.CommandNames.Contains("sessionStart")
				&& GameStateManager.GameState == GameState.Location, "the new player at the home base", 120);
		}

		/// <summary>The game's own reload, as after a restart: back to the home base with the state init answers.</summary>
		private static void Restart()
		{
			GameStateManager.ReloadApp("restart");
			GameStart.RunUntil(() => GameStateManager.GameState != GameState.Location, "reload started", 60);
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location, "back at the home base", 120);
		}

		[Fact]
		public void ABuildingStartedStaysAfterARestartAndASecondWaitsForTheBuilder()
		{
			Start();
			var userId = Logic.Data.self.userId;

			// The market's buy tool places a sawmill and its accept starts the build.
			Container.Use<IBuyToolService>().BuyMapItem("resGenerator", null);
			HeadlessPlayer.RunFrames(5);
			UnityEngine.Object.FindObjectsOfType<BuyTool>().First().OnAccepted();
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(1, Count("resGenerator"));

			// A second while the one builder works: the build is refused.
			Container.Use<IBuyToolService>().BuyMapItem("resGenerator", null);
			HeadlessPlayer.RunFrames(5);
			UnityEngine.Object.FindObjectsOfType<BuyTool>().First().OnAccepted();
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(1, Count("resGenerator"));

			// The stand-in ran the build on its copy of the state once the batch came.
			Logic.SendBatchForce();
			GameStart.RunUntil(() => _host.Server.StateOf(userId)["map"]["items"].AsObject().Any(i => (string)i.Value["defId"] == "resGenerator"),
				"the stand-in keeps the sawmill");

			Restart();
			Assert.Equal(1, Count("resGenerator"));
			Assert.Equal("building", Logic.Data.map.items.Values.Single(i => i.defId == "resGenerator").state.stateId);
		}
	}
}
