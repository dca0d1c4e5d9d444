using System.Linq;
using System.Reflection;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.SubscriptionWindow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// The client's jobs driven from the start: a fresh player reaches the home base against the server stand-in,
	/// then opens a screen as the client opens it and taps it through its handlers.
	/// </summary>
	[Collection("Engine")]
	public class ClientJobsTests : IClassFixture<GameServerHost>, System.IDisposable
	{
		private readonly GameServerHost _host;

		public ClientJobsTests(GameServerHost host)
		{
			_host = host;
		}

		/// <summary>The game stops with the test: the next test of the collection runs frames of its own only.</summary>
		public void Dispose()
		{
			HeadlessPlayer.Reset();
		}

		/// <summary>
		/// GameStart.ToHomeBase, then the home base's screen of this start: GameStateManager.GameState is static and
		/// still reads Location after an earlier test's start, until the terms are accepted again.
		/// </summary>
		private void ToHomeBase()
		{
			GameStart.ToHomeBase(_host);
			GameStart.RunUntil(() => Example.Program.AcceptTerms() && Find<ScreenLocal>() != null
				&& GameStateManager.GameState == GameState.Location, "home base", 120);
		}

		private static T Find<T>() where T : Object
		{
			return Object.FindObjectsOfType<T>().FirstOrDefault();
		}

		private static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		[Fact]
		public void ThePromotionsButtonOpensTheSubscriptionWindowWithItsTierTab()
		{
			ToHomeBase();

			// The subscription promotion the start shows, then its subscription button.
			GameStart.RunUntil(() => Find<SubscriptionPromotionWindow>() != null, "the subscription promotion shown");
			Field<Button>(Find<SubscriptionPromotionWindow>(), "subscriptionButton").onClick.Invoke();
			HeadlessPlayer.RunFrames(1);

			var windowType = typeof(SubscriptionTierTabView).Assembly.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionWindowView");
			var window = (Component)Object.FindObjectOfType(windowType);
			var tab = window.GetComponentInChildren<SubscriptionTierTabView>(true);
			Assert.Equal("narcosClub", tab.ViewModel.IconName);
		}
	}
}
