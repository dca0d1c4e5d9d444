using haxe.lang;
using Xunit;
using Session = Rambo.Tests.ModulesProgressionTests.Session;

namespace Rambo.Tests
{
	/// <summary>
	/// The world's data (008_evtedor/data): competitions, the duel club and clan levels, run through
	/// Context.execute as the client joins the rules, today.
	/// </summary>
	public class WorldDataTests
	{
		/// <summary>2026-12-14 00:00 UTC.</summary>
		const double Today = 1797206400000.0;

		[Fact]
		public void CompetitionsAndTheDuelClubRunTodayAndClanDonateExpGivesLevels()
		{
			Session session = new Session();
			session.Run(Today, "sessionStart", 0);
			Assert.Equal("cupEvent", Runtime.toString(session.Get("self", "competitions", "cup", "eventId")));
			session.Run(Today + 1000, "clearObstacle", 1, false);
			Assert.Equal(10, Runtime.toInt(session.Get("self", "events", "cupEvent", "score")));

			// The duel club is the duel competition's mini game: it starts with its energy.
			string gameId = Runtime.toString(session.Get("self", "competitions", "duel", "gameId"));
			session.Run(Today + 2000, "updateDuelClub", gameId);
			Assert.Equal(5, Runtime.toInt(session.Get("self", "miniGames", gameId, "duelClub", "energy", "amount")));
			session.Run(Today + 3000, "buyDuelEnergy", gameId, 1);
			Assert.Equal(6, Runtime.toInt(session.Get("self", "miniGames", gameId, "duelClub", "energy", "amount")));

			// Donate levels at 0 and 100 exp, then one a 100 more; below the first there is none.
			evtedor.modules.PlayerModule player = session.context.modules.player;
			Assert.Equal(0, player.clanDonateExpToLevel(50));
			Assert.Equal(1, player.clanDonateExpToLevel(100));
			Assert.Equal(2, player.clanDonateExpToLevel(200));
			Assert.ThrowsAny<System.Exception>(() => player.clanDonateExpToLevel(-1));
		}
	}
}
