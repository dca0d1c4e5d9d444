using evtedor;
using evtedor.core;
using evtedor.modules;
using haxe.lang;
using haxe.root;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// The rule modules of time, randomness and exchange, and the progression jobs run through
	/// Context.execute as the client joins the rules, over a new player's state and the defs shipped in
	/// 008_evtedor/data.
	/// </summary>
	public class ModulesProgressionTests
	{
		const double Day = 86400000.0;

		/// <summary>
		/// One session over 008's data, run as the client runs it: Context.init(state, defs, services),
		/// then Context.execute(commandId, time, name, args) with the ids counting up.
		/// </summary>
		internal class Session : Logger
		{
			public readonly Context context;
			int commandId;

			public Session(params object[] services)
			{
				this.context = new Context(this);
				// The services come as the client parses them: a plain Array.
				this.context.init(haxe.Json.parse(Data("state.json")), haxe.Json.parse(Data("defs.json")), new Array(services));
			}

			public void trace(string message)
			{
			}

			public object Run(double time, string name, params object[] args)
			{
				return this.context.execute(++this.commandId, time, name, new Array<object>(args));
			}

			public object Get(params object[] path)
			{
				return this.context.storage._get(new Array<object>(path));
			}

			public int Resource(string name)
			{
				return Runtime.toInt(this.Get("self", "player", "resources", name));
			}
		}

		internal static string Data(string name)
		{
			string dir = System.AppContext.BaseDirectory;
			while (!System.IO.Directory.Exists(System.IO.Path.Combine(dir, "008_evtedor")))
			{
				dir = System.IO.Path.GetDirectoryName(dir);
			}
			return System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "008_evtedor", "data", name));
		}

		internal static Array Path(params object[] keys)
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

		[Fact]
		public void SessionStartOnANewPlayerRunsItsModulesAndReturnsItsChanges()
		{
			Session session = new Session();
			double time = 10 * Day + 2 * 3600000;
			object result = session.Run(time, "sessionStart", 3 * 3600000);

			Array changes = (Array) Reflect.field(result, "changes");
			string description = Runtime.toString(Reflect.field(result, "changesDescription"));
			Assert.Equal(changes.length, description.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Length);
			Assert.Equal(evtedor.Utils.hash(description), Runtime.toDouble(Reflect.field(result, "hash")));
			// The command's id, the session counter, the time zone, the daily session and the free
			// chest, daily reward and mission modules all wrote their part.
			Assert.Equal(1, Runtime.toInt(session.Get("self", "options", "lastCommandId")));
			Assert.Equal(1, Runtime.toInt(session.Get("self", "sessionNumber")));
			Assert.Equal(3 * 3600000, Runtime.toInt(session.Get("self", "tzOffset")));
			Assert.Equal(1, Runtime.toInt(session.Get("self", "dailySession")));
			Assert.Equal(time, Runtime.toDouble(session.Get("self", "sessionStartTime")));
			Assert.NotNull(session.Get("self", "freeChest", "regular"));
			Assert.Equal(1, Runtime.toInt(session.Get("self", "dailyRewardsChainData", "streakCount")));
			Assert.Equal(-1, Runtime.toInt(session.Get("self", "missions", "currentMissions", "clearing", "currentStageIndex")));
		}

		/// <summary>
		/// A stored defence result leaves its partial damage on the building at session start; an
		/// untouched building gets none.
		/// </summary>
		[Fact]
		public void SessionStartKeepsAStoredDefencesPartialDamage()
		{
			Session session = new Session();
			session.context.storage._set(Path("self", "lastBattleResult"), haxe.Json.parse("{\"damage\": {\"2\": 2500, \"3\": 10000}, \"time\": 0}"));
			session.Run(Day, "sessionStart", 0);
			Assert.Equal(2500, Runtime.toInt(session.Get("map", "items", "2", "damageState", "startPercent")));
			Assert.Null(session.Get("map", "items", "3", "damageState"));
		}

		[Fact]
		public void MissionQuestCountsItsConditionAndGivesItsReward()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			session.Run(Day + 1000, "startMissionStageQuest", "clearing", "force");
			Assert.Equal("force", Runtime.toString(session.Get("self", "missions", "currentMissions", "clearing", "currentStageReputationType")));
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 2000, "collectMissionQuestReward", "clearing", false));

			// Clearing the rock spends the quest's 50 bucks: the pass after the command completes it.
			session.Run(Day + 3000, "clearObstacle", 1, false);
			Assert.Equal(50, Runtime.toInt(session.Get("self", "missions", "currentMissions", "clearing", "questStates", 0, "force", "count")));
			int wood = session.Resource("wood");
			session.Run(Day + 4000, "collectMissionQuestReward", "clearing", false);
			Assert.Equal(wood + 100, session.Resource("wood"));
			Assert.True(Runtime.toBool(session.Get("self", "missions", "currentMissions", "clearing", "finished")));
		}

		/// <summary>
		/// The advice panel's build advice names, one after another as each is built, only items the market sells
		/// (canBuy): past the black market it does not name the cup statues (canBuy false, no market tab), but
		/// the headquarters' next level.
		/// </summary>
		[Fact]
		public void TheBuildAdviceNamesOnlyWhatTheMarketSellsThenTheHeadquarters()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			var advised = new System.Collections.Generic.List<string>();
			object advice = session.context.modules.advices.chooseAdvice();
			for (int itemId = 100; Runtime.toInt(Reflect.field(advice, "id")) == 0; itemId++)
			{
				string defId = Runtime.toString(Reflect.field(advice, "data"));
				Assert.True(Runtime.toBool(session.context.defs._get(Path("mapItems", defId, "canBuy"))), defId + " is sold");
				advised.Add(defId);
				session.context.storage._set(Path("map", "items", itemId.ToString()), haxe.Json.parse("{\"itemId\": " + itemId + ", \"defId\": \"" + defId + "\", \"level\": 0, \"coords\": {\"x\": 0, \"y\": 0}, \"state\": {\"stateId\": \"idle\", \"startTime\": 0, \"endTime\": 0}}"));
				advice = session.context.modules.advices.chooseAdvice();
			}
			Assert.Contains("blackMarket", advised);
			Assert.Equal(1, Runtime.toInt(Reflect.field(advice, "id")));
			Assert.Equal("1", Runtime.toString(Reflect.field(advice, "data")));
		}

		/// <summary>
		/// The headquarters' upgrade finishes at its time (the level-up looks up the unit and action
		/// tutorials by name); before it the finish is refused.
		/// </summary>
		[Fact]
		public void TheHeadquartersUpgradeFinishesAtItsTime()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			session.Run(Day + 100, "clearObstacle", 1, false);
			session.Run(Day + 200, "buyMapItemInSlot", "dock", "dock", false);
			// The dock is the last item made: its id follows a new player's map items.
			session.Run(Day + 10000, "finishMapItemBuilding", Runtime.toInt(session.Get("map", "lastItemId")));
			session.Run(Day + 20000, "startMapItemUpgrade", 0, false, false);
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 30000, "finishMapItemUpgrade", 0));
			session.Run(Day + 80000, "finishMapItemUpgrade", 0);
			Assert.Equal(1, Runtime.toInt(session.Get("map", "items", "0", "level")));
		}

		/// <summary>
		/// A map stored without lastItemId gives a new item the id after its highest item.
		/// </summary>
		[Fact]
		public void AnItemBoughtOnAMapWithoutLastItemIdTakesTheNextFreeId()
		{
			Session session = new Session();
			session.context.storage._delete(Path("map", "lastItemId"));
			session.Run(Day, "sessionStart", 0);
			session.Run(Day + 200, "buyMapItemInSlot", "dock", "dock", false);
			Assert.Equal(7, Runtime.toInt(session.Get("map", "lastItemId")));
			Assert.Equal("rock", Runtime.toString(session.Get("map", "items", "1", "defId")));
		}

		[Fact]
		public void TutorialStagesCompleteWhenTheirCommandsRun()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			// A new player begins in the first stage.
			Assert.Equal("clearRock", Runtime.toString(session.Get("self", "tutorialStage")));

			session.Run(Day + 2000, "clearObstacle", 1, false);
			Assert.True(Runtime.toBool(session.Get("self", "tutorialStagesDone", "clearRock")));
			Assert.Equal("dockWoods", Runtime.toString(session.Get("self", "tutorialStage")));

			// The step's grant pays the dock's price; the dock built in its slot ends the main tutorial.
			int wood = session.Resource("wood");
			session.Run(Day + 3000, "AddTutorialDockWoods");
			Assert.Equal(wood + 100, session.Resource("wood"));
			Assert.Equal("dockWoods", Runtime.toString(session.Get("self", "tutorialStage")));
			session.Run(Day + 3500, "buyMapItemInSlot", "dock", "dock", false);
			Assert.Equal(wood, session.Resource("wood"));
			Assert.Null(session.Get("self", "tutorialStage"));
			Assert.Equal(1, Runtime.toInt(session.Get("self", "tutorDoneSessionNumber")));
			// A stage done does not start again.
			session.Run(Day + 4000, "startTutorialStage", "clearRock", false);
			Assert.Null(session.Get("self", "tutorialStage"));
		}

		[Fact]
		public void InboxMessageFromTheServerGivesItsRewardOnce()
		{
			object service = haxe.Json.parse("{\"id\":\"s1\",\"type\":\"inbox\",\"data\":{\"id\":\"m1\",\"time\":0,\"reward\":{\"reward\":{\"resources\":{\"bucks\":100}}}}}");
			Session session = new Session(service);
			session.Run(Day, "useInitialServices");
			session.Run(Day + 1000, "sessionStart", 0);
			int bucks = session.Resource("bucks");

			session.Run(Day + 2000, "claimInboxMessageRewards", "m1");
			Assert.Equal(bucks + 100, session.Resource("bucks"));
			Assert.Null(session.Get("self", "inboxMessages", "m1"));
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 3000, "claimInboxMessageRewards", "m1"));
		}

		[Fact]
		public void AchievementLevelIsCollectedOnceItsCountIsReached()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 1000, "collectAchievementReward", "clearer"));

			session.Run(Day + 2000, "clearObstacle", 1, false);
			Assert.Equal(1, Runtime.toInt(session.Get("self", "achievements", "clearer", "count")));
			int real = session.Resource("real");
			session.Run(Day + 3000, "collectAchievementReward", "clearer");
			Assert.Equal(real + 5, session.Resource("real"));
			// Its one level is taken.
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 4000, "collectAchievementReward", "clearer"));
		}

		[Fact]
		public void ContractRunsItsTimeAndGivesItsReward()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			Assert.Equal("Ready", Runtime.toString(session.Get("self", "airport", "slots", "0", "state", "stateId")));
			int bucks = session.Resource("bucks");

			session.Run(Day + 1000, "startContract", 0, false);
			Assert.Equal(bucks - 10, session.Resource("bucks"));
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 2000, "finishContract", 0, false));
			session.Run(Day + 61000, "finishContract", 0, false);
			Assert.Equal("Finished", Runtime.toString(session.Get("self", "airport", "slots", "0", "state", "stateId")));

			int iron = session.Resource("iron");
			session.Run(Day + 62000, "collectContractReward", 0);
			Assert.Equal(iron + 30, session.Resource("iron"));
			Assert.Equal(1, Runtime.toInt(session.Get("self", "airport", "completedCount")));
			Assert.Equal("Ready", Runtime.toString(session.Get("self", "airport", "slots", "0", "state", "stateId")));
		}

		[Fact]
		public void BaseSkinBecomesAvailableByItsConditionAndIsShown()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 1000, "setActiveBaseSkin", "stone"));

			session.Run(Day + 2000, "clearObstacle", 1, false);
			Assert.True(Runtime.toBool(session.Get("self", "baseSkin", "skins", "stone")));
			Assert.Equal("stone", Runtime.toString(((Array)session.Get("self", "baseSkin", "newAvailableSkins")).__get(0)));
			session.Run(Day + 3000, "setActiveBaseSkin", "stone");
			Assert.Equal("stone", Runtime.toString(session.Get("self", "baseSkin", "activeSkin")));
			session.Run(Day + 4000, "cleanNewAvailableSkins");
			Assert.Null(session.Get("self", "baseSkin", "newAvailableSkins"));
			Assert.True(Runtime.toBool(session.Get("self", "baseSkin", "skins", "stone")));
		}

		[Fact]
		public void CompetitionStartsWithItsEventAndScoresItsConditionUntilItsLastStage()
		{
			Session session = new Session();
			// The cup's event runs from day 2: before it the competition has no state.
			session.Run(Day, "sessionStart", 0);
			session.Run(Day + 1000, "updateCompetition", "cup");
			Assert.Null(session.Get("self", "competitions", "cup"));

			session.Run(2 * Day, "updateActivity", "cup");
			session.Run(2 * Day + 1000, "updateCompetition", "cup");
			Assert.Equal("cupEvent", Runtime.toString(session.Get("self", "competitions", "cup", "eventId")));
			Assert.Equal(2 * Day, Runtime.toDouble(session.Get("self", "competitions", "cup", "eventStartTime")));
			Assert.False(Runtime.toBool(session.Get("self", "competitions", "cup", "commonRewardCollected")));

			// Each obstacle cleared scores the cup's factor for the event.
			session.Run(3 * Day, "clearObstacle", 1, false);
			Assert.Equal(10, Runtime.toInt(session.Get("self", "events", "cupEvent", "score")));
			Assert.Equal(3 * Day, Runtime.toDouble(session.Get("self", "events", "cupEvent", "scoreChangeTime")));
		}
	}
}
