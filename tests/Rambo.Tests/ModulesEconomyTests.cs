/*
 * Each test builds its own Session, runs sessionStart at one day in, and then runs commands at
 * strictly later millisecond timestamps. It reads state back by key path and checks resource
 * deltas against balances taken after the start. Some tests first edit defs or storage directly,
 * so that a case is reached without playing up to it. A rejected command is only expected to throw
 * some exception. Tests share no state because every Session is new.
 */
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
		/// <summary>
		/// One day in milliseconds (24 × 60 × 60 × 1000). Times are written as Day plus an offset
		/// so that each command runs after the one before it.
		/// </summary>
		const double Day = 86400000.0;

		[Fact]
		public void ObstacleIsClearedForItsCostAndGivesItsReward()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			// Balances are read after sessionStart, so the asserts below measure only what the
			// command changes.
			int bucks = session.Resource("bucks"), wood = session.Resource("wood");

			// Item 1 is an obstacle. By the asserts, clearing it costs 50 bucks, pays 20 wood and
			// removes it from the map items.
			session.Run(Day + 1000, "clearObstacle", 1, false);
			Assert.Null(session.Get("map", "items", "1"));
			Assert.Equal(bucks - 50, session.Resource("bucks"));
			Assert.Equal(wood + 20, session.Resource("wood"));
			// The headquarters is no obstacle.
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 2000, "clearObstacle", 0, false));
		}

		[Fact]
		public void BlackMarketLotIsDrawnAndBoughtPieceByPiece()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			// The refresh draws a lot holding 2 medkits.
			session.Run(Day + 1000, "refreshBlackMarket", false);
			Assert.Equal(2, Runtime.toInt(session.Get("self", "blackMarketState", "items", "medkit")));
			int bucks = session.Resource("bucks");

			// Buying both medkits costs 40 bucks, 20 each. They move from the lot into
			// heroBoostConsumables, leaving the lot at 0, so a further purchase is rejected.
			session.Run(Day + 2000, "buyBlackMarketItem", "medkit", 2, false);
			Assert.Equal(bucks - 40, session.Resource("bucks"));
			Assert.Equal(2, Runtime.toInt(session.Get("self", "heroBoostConsumables", "medkit")));
			Assert.Equal(0, Runtime.toInt(session.Get("self", "blackMarketState", "items", "medkit")));
			// The lot is used up.
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 3000, "buyBlackMarketItem", "medkit", 1, false));
		}

		[Fact]
		public void ResearchRunsInTheAcademyAndFinishesOrIsAbortedForARefund()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			int bucks = session.Resource("bucks");

			// The level 0 to 1 research costs 50 bucks. It marks both the unit and map item 2, the
			// academy, as busy, so a second start is rejected while it runs.
			session.Run(Day + 1000, "startUnitUpgrade", "rifleman", false, false);
			Assert.Equal(bucks - 50, session.Resource("bucks"));
			Assert.Equal("upgrade", Runtime.toString(session.Get("self", "units", "rifleman", "stateId")));
			Assert.Equal("researching", Runtime.toString(session.Get("map", "items", "2", "state", "stateId")));
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 2000, "startUnitUpgrade", "rifleman", false, false));

			// The research is finished 60 seconds after its start at Day + 1000. It raises the
			// level to 1, grants 10 exp and frees the academy.
			session.Run(Day + 61000, "finishUnitUpgrade", "rifleman");
			Assert.Equal(1, Runtime.toInt(session.Get("self", "units", "rifleman", "level")));
			Assert.Equal("idle", Runtime.toString(session.Get("self", "units", "rifleman", "stateId")));
			Assert.Equal(10, Runtime.toInt(session.Get("self", "player", "exp")));
			Assert.Equal("idle", Runtime.toString(session.Get("map", "items", "2", "state", "stateId")));

			// The next level is started and aborted: half its cost comes back and the level stays.
			bucks = session.Resource("bucks");
			session.Run(Day + 62000, "startUnitUpgrade", "rifleman", false, false);
			session.Run(Day + 63000, "abortUnitUpgrade", "rifleman");
			// The next level costs 100, and aborting it refunds half, 50, so the balance ends 50
			// lower.
			Assert.Equal(bucks - 100 + 50, session.Resource("bucks"));
			Assert.Equal(1, Runtime.toInt(session.Get("self", "units", "rifleman", "level")));
			Assert.Equal("idle", Runtime.toString(session.Get("self", "units", "rifleman", "stateId")));
		}

		[Fact]
		public void DeepLinkCampaignGeneratesItsOfferOnceWithinItsLimit()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);

			// The command's return carries a result flag and a changesDescription that the client
			// reads.
			object result = session.Run(Day + 1000, "applyDeepLinkCampaign", "spring");
			Assert.True(Runtime.toBool(Reflect.field(result, "result")));
			object offer = session.Get("self", "offers", "current", "springPack", "deepLink");
			Assert.Equal("deepLink", Runtime.toString(Reflect.field(offer, "type")));
			Assert.Equal(10, Runtime.toInt(Reflect.field(Reflect.field(offer, "rewards"), "realBonus")));
			// The offer ends one day after it was applied: (Day + 1000) + Day.
			Assert.Equal(Day + 1000 + Day, Runtime.toDouble(Reflect.field(offer, "endTime")));
			// The client hears of the offer through the command's changes.
			Assert.Contains("OfferGenerated", Runtime.toString(Reflect.field(result, "changesDescription")));
			// The per-campaign count is recorded as 1, so the second application below is refused
			// with a false result rather than an exception.
			Assert.Equal(1, Runtime.toInt(session.Get("self", "clientActionCampaignCount", "spring")));

			// Its limit is one application.
			result = session.Run(Day + 2000, "applyDeepLinkCampaign", "spring");
			Assert.False(Runtime.toBool(Reflect.field(result, "result")));
			Assert.DoesNotContain("OfferGenerated", Runtime.toString(Reflect.field(result, "changesDescription")));
		}

		[Fact]
		public void GlobalOfferPackIsOfferedWhenItsRestrictionIsMet()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			// A restriction every player meets (player level 0 and up) lets the pack be offered.
			Reflect.setField(session.context.defs._get(ModulesProgressionTests.Path("offerPacks", "globalPack")), "restriction", haxe.Json.parse("{\"playerLevel\": {\"minLevel\": 0}}"));
			var offers = session.context.modules.offers;
			// The index is reset to 0, and createOffer is called directly with the payment status
			// taken at the same time it is given.
			offers.globalGenerator.globalOfferIndex = 0;
			offers.globalGenerator.createOffer(null, offers.getUserPaymentStatus(Day + 1000), Day + 1000);
			// A non-empty globalOffer entry means an offer was stored.
			Assert.NotEmpty(Reflect.fields(session.Get("self", "offers", "current", "globalOffer")).toNative());
		}

		[Fact]
		public void RareHeroBoostPaysOnlyForTheExpItAdds()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			// The sniper made rare with its thresholds doubled (level 1 at 200 exp), level 0 priced 40 bucks.
			Reflect.setField(session.context.defs._get(ModulesProgressionTests.Path("heroes", "sniper")), "rareReceipt", new Array());
			Reflect.setField(session.context.defs._get(ModulesProgressionTests.Path("rareHeroesSettings", "rareHeroCoefs")), "boostCoef", 2);
			Reflect.setField(((Array)session.context.defs._get(ModulesProgressionTests.Path("heroBoostLevels"))).__get(0), "boostCost", haxe.Json.parse("{\"bucks\": 40}"));
			// Two medals (100 exp) fill half of level 0, for half its price.
			object boost = session.context.modules.heroBoost.calculateHeroBoost(1, haxe.Json.parse("{\"medal\": 2}"), new Array());
			Assert.Equal(100, Runtime.toInt(Reflect.field(boost, "newExp")));
			Assert.Equal(20, Runtime.toInt(Reflect.field(boost, "cost")));
		}

		[Fact]
		public void ChestIsBoughtWhileItIsOnSale()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			int bucks = session.Resource("bucks");

			// A wooden chest costs 30 bucks, and its random seed is set to the purchase time, Day
			// + 1000.
			session.Run(Day + 1000, "buyChest", "wooden");
			Assert.Equal(bucks - 30, session.Resource("bucks"));
			Assert.Equal(1, Runtime.toInt(session.Get("self", "chests", "wooden")));
			Assert.Equal(Day + 1000, Runtime.toDouble(session.Get("self", "chestRandomSeeds", "wooden")));
			// The festive chest is sold only while its festival runs, which starts on day 100.
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 2000, "buyChest", "festive"));
			// The failed purchase leaves no festive entry behind.
			Assert.Null(session.Get("self", "chests", "festive"));
		}

		[Fact]
		public void BuffIsBoughtForItsDurationAndExtendedWhileItRuns()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			// Outside the tutorial (a new player's two stages done) a free activation is paid for.
			session.Run(Day + 500, "clearObstacle", 1, false);
			session.Run(Day + 600, "buyMapItemInSlot", "dock", "dock", false);
			int real = session.Resource("real");

			// A paid activation costs 10 real and sets the expiry to one hour (3600000 ms) after
			// the activation time.
			session.Run(Day + 1000, "activateBuff", "shield", true);
			Assert.Equal(real - 10, session.Resource("real"));
			Assert.Equal(Day + 1000 + 3600000, Runtime.toDouble(session.Get("self", "buffs", "shield")));
			// The second activation extends from the running expiry, not from Day + 2000: Day +
			// 1000 + 2 hours.
			session.Run(Day + 2000, "activateBuff", "shield", false);
			Assert.Equal(Day + 1000 + 2 * 3600000, Runtime.toDouble(session.Get("self", "buffs", "shield")));
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 3000, "activateBuff", "cloak", false));
		}

		[Fact]
		public void BaseLayoutIsSavedToASlotAndLoadedBack()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			// Slot 0 records the academy, item 2, at x = 10.
			session.Run(Day + 1000, "saveLayout", 0);
			Assert.Equal(10, Runtime.toInt(session.Get("self", "mapLayouts", "layouts", "0", "items", "2", "x")));

			session.Run(Day + 2000, "moveMapItem", 2, 26, 6);
			Assert.Equal(26, Runtime.toInt(session.Get("map", "items", "2", "coords", "x")));
			// Loading slot 0 moves the academy from (26, 6) back to its saved (10, 18).
			session.Run(Day + 3000, "loadLayout", 0);
			Assert.Equal(10, Runtime.toInt(session.Get("map", "items", "2", "coords", "x")));
			Assert.Equal(18, Runtime.toInt(session.Get("map", "items", "2", "coords", "y")));
			// A headquarters of level 0 opens one slot.
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 4000, "saveLayout", 1));
		}

		[Fact]
		public void TutorialAbilityCardOfASlotTypeIsGivenAndSold()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);

			// The command returns the id of the card it gave, stored with count 1 under key "0".
			object result = session.Run(Day + 1000, "addAbilitiesCardsForTutorial", "defend");
			Assert.Equal("tutorialDefendCard", Runtime.toString(Reflect.field(result, "result")));
			Assert.Equal(1, Runtime.toInt(session.Get("self", "heroAbilityCards", "tutorialDefendCard", "0")));
			int bucks = session.Resource("bucks");
			// Selling one card pays 15 bucks and removes its entry, so the same sale fails the
			// second time.
			session.Run(Day + 2000, "sellHeroAbilityCard", "tutorialDefendCard", 0, 1);
			Assert.Equal(bucks + 15, session.Resource("bucks"));
			Assert.Null(session.Get("self", "heroAbilityCards", "tutorialDefendCard", "0"));
			Assert.ThrowsAny<System.Exception>(() => session.Run(Day + 3000, "sellHeroAbilityCard", "tutorialDefendCard", 0, 1));
		}

		/// <summary>
		/// A squad that lost its riflemen while 7 more train is refilled with 3: all 10 train and join it.
		/// </summary>
		[Fact]
		public void SquadRefilledWhileItTrainsKeepsTheUnitsInTraining()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			session.Run(Day + 1000, "recruitUnits", 3, "rifleman", false, false);
			// Zeroing the trained count directly stands for the squad losing its riflemen while
			// its recruits still train.
			session.context.storage._set(ModulesProgressionTests.Path("self", "squads", "3", "units", "count"), 0);
			session.Run(Day + 2000, "recruitUnits", 3, "rifleman", false, false);
			Assert.Equal(10, Runtime.toInt(session.Get("self", "squads", "3", "units", "trainingCount")));
			// By Day * 2 the training is over, and all 10 have joined the squad's count.
			session.Run(Day * 2, "updateAllSquads");
			Assert.Equal(10, Runtime.toInt(session.Get("self", "squads", "3", "units", "count")));
		}

		/// <summary>
		/// A zone's 600 bucks of tribute (its limit, at 60 an hour) collected with room for 100: the 500 left over
		/// are collected later, once, the storage emptied.
		/// </summary>
		[Fact]
		public void ZoneTributeThatDoesNotFitIsCollectedLaterOnce()
		{
			Session session = new Session();
			session.Run(Day, "sessionStart", 0);
			// One captured zone whose last tribute was at Day. After 36000000 ms (10 hours) at 60
			// an hour, it has accrued 600, its limit.
			session.context.storage._set(ModulesProgressionTests.Path("self", "globalMap", "capturedZoneCount"), 1);
			session.context.storage._set(ModulesProgressionTests.Path("self", "globalMap", "lastZoneTributeTime"), Day);
			// Current bucks plus the remaining capacity is the storage cap. Setting the balance
			// 100 below the cap leaves room for exactly 100.
			int bucks = session.Resource("bucks") + session.context.modules.player.getRemainStorageCapacity("bucks") - 100;
			session.context.storage._set(ModulesProgressionTests.Path("self", "player", "resources", "bucks"), bucks);
			session.Run(Day + 36000000, "collectTribute", "bucks");
			Assert.Equal(bucks + 100, session.Resource("bucks"));
			// With the storage emptied, the same-time collect adds no new tribute and pays only
			// the 500 left over, ending at 500 from 0.
			session.context.storage._set(ModulesProgressionTests.Path("self", "player", "resources", "bucks"), 0);
			session.Run(Day + 36000000, "collectTribute", "bucks");
			Assert.Equal(500, session.Resource("bucks"));
		}
	}
}
