using evtedor.core;
using evtedor.modules;
using haxe.lang;
using haxe.root;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// The rule modules of time, randomness and exchange over a new player's state and the defs shipped
	/// in 008_evtedor/data.
	/// </summary>
	public class ModulesProgressionTests
	{
		const double Day = 86400000.0;

		static string Data(string name)
		{
			string dir = System.AppContext.BaseDirectory;
			while (!System.IO.Directory.Exists(System.IO.Path.Combine(dir, "008_evtedor")))
			{
				dir = System.IO.Path.GetDirectoryName(dir);
			}
			return System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "008_evtedor", "data", name));
		}

		static Array Path(params object[] keys)
		{
			return new Array<object>(keys);
		}

		static DataStorage NewPlayer()
		{
			DataStorage storage = new DataStorage(new TransactionManager());
			storage.setData(haxe.Json.parse(Data("state.json")));
			return storage;
		}

		static DefStorage Defs()
		{
			DefStorage defs = new DefStorage();
			defs.setData(haxe.Json.parse(Data("defs.json")));
			return defs;
		}

		[Fact]
		public void DailySessionCountsLocalDaysWithASession()
		{
			DataStorage storage = NewPlayer();
			TimeZoneModule timeZone = new TimeZoneModule(storage, Defs());
			storage._set(Path("self", "tzOffset"), 3 * 3600000);
			double morning = 10 * Day + 2 * 3600000;

			timeZone.updateDailySession(morning);
			timeZone.updateDailySession(morning + 5 * 3600000);
			Assert.Equal(1, Runtime.toInt(storage._get(Path("self", "dailySession"))));

			// 22:00 UTC is 01:00 of the next local day at UTC+3.
			timeZone.updateDailySession(10 * Day + 22 * 3600000);
			Assert.Equal(2, Runtime.toInt(storage._get(Path("self", "dailySession"))));
			Assert.Equal(morning + 5 * 3600000, Runtime.toDouble(storage._get(Path("self", "previousSessionStartTime"))));
		}

		[Fact]
		public void PeriodsAndWeeksAreCountedInLocalTime()
		{
			TimeZoneModule timeZone = new TimeZoneModule(NewPlayer(), Defs());
			double period = 8 * 3600000;
			int number = timeZone.getPeriodNumber(100 * Day + 5 * 3600000, 3600000, 3600000, period);
			Assert.Equal(300, number);
			Assert.Equal(100 * Day, timeZone.getPeriodStartTime(number, 3600000, 3600000, period));
			// 1970-01-15 was a Thursday: its week ends on Monday the 19th, local midnight (UTC+2).
			Assert.Equal(18 * Day - 2 * 3600000, timeZone.getWeekEnd(14 * Day, 2 * 3600000, 0));
		}

		[Fact]
		public void RandomDrawsTheSeededSequenceAndKeepsTheSeedInTheState()
		{
			DataStorage storage = NewPlayer();
			RandomModule random = new RandomModule(storage);
			Assert.Equal(16807.0 / 2147483647.0, random.random(), 12);
			Assert.Equal(16807, Runtime.toInt(storage._get(Path("self", "randomSeed"))));

			RandomModule again = new RandomModule(NewPlayer());
			again.random();
			Assert.Equal(random.random(), again.random());
		}

		[Fact]
		public void ExchangePricesResourcesAndTimeInRealRoundedUp()
		{
			ResourceExchangeModule exchange = new ResourceExchangeModule(Defs());
			object cost = exchange.getResourcesCost(haxe.Json.parse("{\"wood\":250,\"bucks\":1}"), "default");
			Assert.Equal(4, Runtime.toInt(Reflect.field(cost, "total")));
			Assert.Equal(3, Runtime.toInt(Reflect.field(Reflect.field(cost, "perResource"), "wood")));
			Assert.Equal(1, Runtime.toInt(Reflect.field(Reflect.field(cost, "perResource"), "bucks")));
			// A kind the defs lack uses the default rates: 10 minutes at 0.01 real a second.
			Assert.Equal(6, exchange.exchangeTime(600000, 900000, "recruiting"));
			Assert.Equal(0, exchange.exchangeTime(0, 900000, "recruiting"));
			Assert.ThrowsAny<System.Exception>(() => exchange.getResourcesCost(haxe.Json.parse("{\"gems\":5}"), "default"));
		}
	}
}
