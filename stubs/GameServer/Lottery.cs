// The game server's stand-in: the lottery wheel (defs lotteries), made plainly from the defs and the player's state with the rules' random.
using System;
using System.Text.Json.Nodes;
using haxe.lang;
using Array = haxe.root.Array;
using Reflect = haxe.root.Reflect;

namespace GameServer
{
	internal static class Lottery
	{
		/// <summary>
		/// resetLotteryWheel(needToSpendTokens, forReal, lotteryId, time): the wheel's sectors, one reward entry of each
		/// reward category of the lottery's chest, drawn by its weight with the rules' random, kept in
		/// self.lotteryData.wheelLottery with the stars won so far. A paid reset takes the lottery's resetCost in tokens
		/// (those missing bought with real when forReal); an unpaid one gives the wheel the player has, or a first.
		/// Refused while the lottery does not run and for a price the player cannot pay.
		/// </summary>
		public static JsonNode Reset(evtedor.Context context, bool pay, bool forReal, string lotteryId, double time)
		{
			var lottery = Running(context, lotteryId, time);
			var wheel = context.storage._get(new Array(new object[] { "self", "lotteryData", "wheelLottery" }));
			if (!pay && wheel != null)
				return Commands.Node(Runtime.getField(wheel, "rewardCategorys", 799068742, true));
			if (pay)
				Spend(context, lottery, "resetCost", forReal, evtedor.ResourceChangeReason.LotteryReset);

			var categories = Runtime.getField(context.defs._get(new Array(new object[] { "chests", Runtime.toString(Runtime.getField(lottery, "chestId", 499046652, true)) })), "rewardCategories", 2097871659, true);
			var ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(categories);
			var sectors = new Array(new object[0]);
			for (var i = 0; i < ids.length; i++)
				sectors.push(evtedor.core.CopyObject.copyObjectDynamic(context.modules.random.weightedRandom(Reflect.field(categories, Runtime.toString(ids.__get(i))), Weight(context, time))));
			if (context.storage._get(new Array(new object[] { "self", "lotteryData" })) == null)
				context.storage._set(new Array(new object[] { "self", "lotteryData" }), new DynamicObject());
			var stars = wheel != null ? Runtime.getField(wheel, "starsCount", 2015406, true) : 0;
			context.storage._set(new Array(new object[] { "self", "lotteryData", "wheelLottery" }), haxe.Json.parse(new JsonObject
			{
				["starsCount"] = Runtime.toInt(stars),
				["rewardCategorys"] = Commands.Node(sectors),
			}.ToJsonString()));
			return Commands.Node(sectors);
		}

		/// <summary>
		/// getLotteryWin(forReal, lotteryId, time): the lottery's playCost in tokens taken (those missing bought with real
		/// when forReal), a sector of the wheel picked by its weight with the rules' random and its reward given as a
		/// chest's; a star (lotteryReward) counts to the wheel's stars and gives the jackpot of that many stars, in real.
		/// The win as the client reads it: {index, sectorId, reward}. Refused without a wheel, while the lottery does not
		/// run and for a price the player cannot pay.
		/// </summary>
		public static JsonNode Win(evtedor.Context context, bool forReal, string lotteryId, double time)
		{
			var lottery = Running(context, lotteryId, time);
			var sectors = (Array)context.storage._get(new Array(new object[] { "self", "lotteryData", "wheelLottery", "rewardCategorys" }));
			if (sectors == null)
				throw HaxeException.wrap("no wheel of " + lotteryId);
			Spend(context, lottery, "playCost", forReal, evtedor.ResourceChangeReason.LotteryRun);

			var sector = sectors.indexOf(context.modules.random.weightedRandom(sectors, Weight(context, time)), null);
			var reward = evtedor.core.CopyObject.copyObjectDynamic(context.modules.chests.chestRewardProvider.getRewardData(sectors.__get(sector), time));
			var result = context.modules.chests.useOpenChestResults(Runtime.toString(Runtime.getField(lottery, "chestId", 499046652, true)), new Array(new object[] { reward }), time).__get(0);
			var star = Runtime.getField(reward, "lotteryReward", 247813336, false);
			if (star != null)
			{
				var path = new Array(new object[] { "self", "lotteryData", "wheelLottery", "starsCount" });
				var stars = Runtime.toInt(context.storage._get(path)) + Runtime.toInt(Runtime.getField(star, "amount", 1426264536, true));
				context.storage._set(path, stars);
				var jackpot = ((Array)Runtime.getField(lottery, "jackpots", 1813417949, true)).__get(stars - 1);
				context.modules.player.addResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", jackpot), evtedor.ResourceChangeReason.LotteryJackpotReward);
			}
			return new JsonObject { ["index"] = sector, ["sectorId"] = sector, ["reward"] = Commands.Node(result) };
		}

		/// <summary>The lottery's def, refused while it does not run (the rules' LotteryModule).</summary>
		private static object Running(evtedor.Context context, string lotteryId, double time)
		{
			if (!context.modules.eventLottery.isLotteryAvailable(lotteryId, time))
				throw HaxeException.wrap("lottery " + lotteryId + " is not running");
			return context.defs._get(new Array(new object[] { "lotteries", lotteryId }));
		}

		/// <summary>The lottery's cost of that name in its tokens, spent by the rules (the missing ones bought at their realCost when forReal).</summary>
		private static void Spend(evtedor.Context context, object lottery, string cost, bool forReal, Func<string, evtedor.ResourceChangeReason> reason)
		{
			var token = Runtime.toString(Runtime.getField(lottery, "tokenConsumable", 965377276, true));
			context.modules.consumables.spendConsumables(haxe.root._DynamicObject.DynamicObject_Impl_.make(token, Reflect.field(lottery, cost)), reason(token), forReal);
		}

		/// <summary>The weight of a chest's reward entry, as the rules' chests draw it (its limited variant's while that runs).</summary>
		private static Function Weight(evtedor.Context context, double time)
		{
			return new evtedor.modules.chests.ChestRewardProvider_chooseReward_140__Fun(time, context.modules.chests.chestRewardProvider);
		}
	}
}
