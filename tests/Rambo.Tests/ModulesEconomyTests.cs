using haxe.lang;
using haxe.root;
using Xunit;
using Session = Rambo.Tests.ModulesProgressionTests.Session;

namespace Rambo.Tests
{
	/// <summary>
	/// The map, hero and economy jobs of the rule modules, run through Context.execute as the client
	/// joins the rules, over the new player's state and the defs of 008_evtedor/data.
	/// </summary>
	public class ModulesEconomyTests
	{
		const double Day = 86400000.0;

		[Fact]
		public void ObstacleIsClearedForItsCostAndGivesItsReward()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			int bucks = session.Resource("bucks"), wood = session.Resource("wood");

			session.Run(Day + 1000, "clearObstacle", 1, false);
			Assert.Null(session.Get("map", "items", "1"));
			Assert.Equal(bucks - 50, session.Resource("bucks"));
			Assert.Equal(wood + 20, session.Resource("wood"));
			// The headquarters is no obstacle.
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 2000, "clearObstacle", 0, false));
		}
	}
}
