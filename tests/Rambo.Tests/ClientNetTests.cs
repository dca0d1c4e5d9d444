using System;
using System.Linq;
using Elravan.Common;
using Rambo.Common;
using Rambo.SharedLogic;
using UnityEngine;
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

		/// <summary>
		/// GameStart.ToHomeBase, waiting for this start's home base: the game state of an earlier test's start stays
		/// Location until the new start's terms are accepted.
		/// </summary>
		private void ToHomeBase()
		{
			var loading = false;
			Action<GameState> changed = state => loading |= state == GameState.LocationLoading;
			GameStateManager.GameStateChanged += changed;
			GameStart.ToHomeBase(_host);
			GameStart.RunUntil(() => Example.Program.AcceptTerms() && loading && GameStateManager.GameState == GameState.Location, "start", 120);
			GameStateManager.GameStateChanged -= changed;
		}

		[Fact]
		public void CommandsQueuedAtTheHomeBaseGoOutInABatchOnTheTimerAtTheFirstStart()
		{
			ToHomeBase();
			var logic = Use<ISharedLogic>();
			string refused = null;
			logic.CommandFailed += message => refused = message;

			logic.Commands.SetPlayerName("Alpha");
			logic.Commands.SetTrackingId("campaign", "test");
			logic.Commands.SetPlayerName("Alpha");
			Assert.NotNull(refused);

			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("setTrackingId"), "no batch on the timer", 20);
			Assert.Equal(1, _host.Server.CommandNames.Count(n => n == "setPlayerName"));
		}
	}
}
