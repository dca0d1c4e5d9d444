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
			GameStart.ToHomeBase(_host);
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("sessionStart"), "sessionStart in a batch");

			var names = _host.Server.Received.Select(r => r.Name).ToList();
			Assert.Contains("register", names);
			Assert.Contains("createLink", names);
			Assert.Contains("init", names);

			GameStateManager.ReloadApp("second start");
			Assert.True(HeadlessPlayer.RunUntil(() => GameStateManager.GameState != GameState.Location, TimeSpan.FromMinutes(1)));
			Assert.True(HeadlessPlayer.RunUntil(() => GameStateManager.GameState == GameState.Location, TimeSpan.FromMinutes(2)), "second start: " + GameStateManager.GameState);

			names = _host.Server.Received.Select(r => r.Name).ToList();
			Assert.Equal(1, names.Count(n => n == "register"));
			Assert.Equal(2, names.Count(n => n == "init"));
		}
	}
}
