// The game server's stand-in: the clan factory's commands (collectFactoryResources, speedUpFactory, speedUpFactoryWithoutOverhead), on the clans it keeps.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Array = haxe.root.Array;

namespace GameServer
{
	internal static partial class Commands
	{
		/// <summary>collectFactoryResources(), which members send clan.factoryTickTimeout after the clan's lastFactoryTime:
		/// the clan gets what its factory made in the whole ticks since then, and its lastFactoryTime moves on by those
		/// ticks; nothing before a tick has passed (another member's collect came first). A clan whose factory has not
		/// run yet starts its ticks then.</summary>
		private static JsonNode CollectFactoryResources(Store store, Store.User user, evtedor.Context context, JsonObject answer, double time)
		{
			var clan = Member(store, user);
			var tick = FactoryTick(context);
			var last = (double?)clan["lastFactoryTime"];
			if (last == null)
			{
				ChangeClan(store, user, answer, clan, (new[] { "lastFactoryTime" }, (JsonNode)time));
				return null;
			}
			var ticks = Math.Floor((time - last.Value) / tick);
			if (ticks < 1)
				return null;
			var changes = FactoryMade(context, clan, ticks, false).ToList();
			changes.Add((new[] { "lastFactoryTime" }, (JsonNode)(last + ticks * tick)));
			ChangeClan(store, user, answer, clan, changes.ToArray());
			return null;
		}

		/// <summary>speedUpFactory(itemId, count) and speedUpFactoryWithoutOverhead(itemId, count): the clan gets at once what
		/// its factory makes in count ticks, for the gems the client prices it at (ResourceExchangeModule.exchangeTime of
		/// the ticks' time, "clansSpeedups", times the factory level's speedUpCostMultiplier), which the rules take from the
		/// player; without overhead, no more than the clan's storage holds. Refused for an item that is not the clan's
		/// factory, for no ticks, and when the player lacks the gems.</summary>
		private static JsonNode SpeedUpFactory(Store store, Store.User user, evtedor.Context context, JsonObject answer, int itemId, int count, bool withoutOverhead)
		{
			var clan = Member(store, user);
			var factory = Factory(clan);
			if ((int)factory["itemId"] != itemId)
				throw new Refused("dataError", "NoFactory");
			if (count < 1)
				throw new Refused("dataError", "NoSpeedUps");
			var time = count * FactoryTick(context);
			var cost = (int)(context.modules.resourceExchange.exchangeTime(time, time, "clansSpeedups") * haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(FactoryLevel(context, clan), "speedUpCostMultiplier")));
			context.modules.player.spendResources(haxe.Json.parse(new JsonObject { ["real"] = cost }.ToJsonString()), evtedor.ResourceChangeReason.ClanFactorySpeedup, false, null);
			ChangeClan(store, user, answer, clan, FactoryMade(context, clan, count, !withoutOverhead));
			return null;
		}

		private static double FactoryTick(evtedor.Context context)
		{
			return haxe.lang.Runtime.toDouble(context.defs._get(new Array(new object[] { "clan", "factoryTickTimeout" })));
		}

		/// <summary>The clan's factory, the first clanFactory on its map, as the client takes it.</summary>
		private static JsonObject Factory(JsonObject clan)
		{
			var factory = clan["map"]["items"].AsObject().Select(i => i.Value).FirstOrDefault(i => (string)i["defId"] == "clanFactory");
			if (factory == null)
				throw new Refused("dataError", "NoFactory");
			return factory.AsObject();
		}

		private static object FactoryLevel(evtedor.Context context, JsonObject clan)
		{
			return context.defs._get(new Array(new object[] { "mapItems", "clanFactory", "levels", (int)Factory(clan)["level"] }));
		}

		/// <summary>The clan's resources after its factory made ticks' worth: its level's rate an hour (truncated, as the
		/// client's AmmoFactoryDialog counts it), with overhead past the clan's storage, else no more than it holds.</summary>
		private static (string[] path, JsonNode value)[] FactoryMade(evtedor.Context context, JsonObject clan, double ticks, bool overhead)
		{
			var rate = Node(haxe.root.Reflect.field(FactoryLevel(context, clan), "rate")).AsObject();
			var hours = ticks * FactoryTick(context) / (60 * 60 * 1000);
			return rate.Select(pair =>
			{
				var held = (int?)clan["resources"][pair.Key] ?? 0;
				var made = held + (int)((int)pair.Value * hours);
				var capacity = ClanCapacity(context, clan, pair.Key);
				return (new[] { "resources", pair.Key }, (JsonNode)(overhead || made <= capacity ? made : Math.Max(held, capacity)));
			}).ToArray();
		}

		/// <summary>What the clan's storage holds of a resource, as the client's ClanResourceLimitsCalculator counts it: the
		/// capacity of the levels of its storages (the map items, not being built, whose level gives one and makes nothing:
		/// the headquarters).</summary>
		private static int ClanCapacity(evtedor.Context context, JsonObject clan, string resource)
		{
			var capacity = 0;
			foreach (var item in clan["map"]["items"].AsObject().Select(i => i.Value))
			{
				var level = Node(context.defs._get(new Array(new object[] { "mapItems", (string)item["defId"], "levels", (int?)item["level"] ?? 0 })));
				if ((string)item["state"]?["stateId"] != "building" && level?["rate"] == null)
					capacity += (int?)level?["capacity"]?[resource] ?? 0;
			}
			return capacity;
		}
	}
}
