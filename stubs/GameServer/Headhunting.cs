// The game server's stand-in: a clan's hunt while the defs' headhunting activity runs, its rivals the clans it keeps, its points, chests and final reward.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Array = haxe.root.Array;

namespace GameServer
{
	internal static partial class Commands
	{
		/// <summary>
		/// updateClanHeadhunting(), which members send at the hunt's start, at its days' ends and after its end: once the
		/// defs' headhunting activity runs, a clan made before its start gets its hunt for that run, with the other clans the
		/// stand-in keeps that were made before it as its rivals (one group a run; they get their hunt then too); once
		/// the hunt has ended, each clan of its group gets its result, its place by the group's points (the one whose
		/// points came first ahead on equal points) and the reward of the place (defs headhunting rewardsConcordance,
		/// rewards), whose clanResource goes to the clan. Nothing otherwise.
		/// </summary>
		private static JsonNode UpdateClanHeadhunting(Store store, Store.User user, evtedor.Context context, JsonObject answer, double time)
		{
			var clan = Member(store, user);
			var hhDef = Def(context, "headhunting");
			var hh = clan["headhunting"] as JsonObject;
			if (hh != null && hh["result"] == null && time >= (double)hh["endTime"])
			{
				var group = store.Clans.Values.Where(c => (string)Store.Node(c, "headhunting", "rivalGroupId") == (string)hh["rivalGroupId"] && Store.Node(c, "headhunting", "result") == null)
					.OrderByDescending(c => (int)c["headhunting"]["points"]).ThenBy(c => (double)c["headhunting"]["lastPointsChangeTime"]).ToList();
				var places = hhDef["rewardsConcordance"].AsArray();
				for (var place = 0; place < group.Count; place++)
				{
					var rival = group[place];
					var result = new JsonObject { ["place"] = place };
					var changes = new List<(string[], JsonNode)> { (new[] { "headhunting", "result" }, result) };
					if (place < places.Count)
					{
						var reward = hhDef["rewards"][(string)places[place]];
						result["reward"] = reward.DeepClone();
						var clanResource = (string)reward["clanResource"]["type"];
						changes.Add((new[] { "resources", clanResource }, ((int?)Store.Node(rival, "resources", clanResource) ?? 0) + (int)reward["clanResource"]["amount"]));
					}
					ChangeClan(store, user, answer, rival, changes.ToArray());
				}
				return null;
			}

			var config = context.modules.activities.getActivity((string)hhDef["activityId"]).getConfig();
			var start = evtedor.ActivityTools.getStartTime(config);
			if (!evtedor.ActivityTools.isActive(config, time) || (double)clan["creationTime"] >= start || (hh != null && (double)hh["startTime"] == start))
				return null;
			var end = evtedor.ActivityTools.getFinishTime(config);
			var rivals = store.Clans.Values.Where(c => (double)c["creationTime"] < start).OrderBy(c => (string)c["id"]).ToList();
			foreach (var rival in rivals)
			{
				var rivalClansData = new JsonObject();
				foreach (var other in rivals.Where(c => c != rival))
					rivalClansData[(string)other["id"]] = new JsonObject { ["id"] = other["id"].DeepClone(), ["name"] = other["name"]?.DeepClone(), ["logo"] = other["logo"]?.DeepClone() };
				if ((double?)Store.Node(rival, "headhunting", "startTime") == start)
				{
					if (rival["headhunting"]["rivalClansData"].AsObject().Count != rivalClansData.Count)
						ChangeClan(store, user, answer, rival, (new[] { "headhunting", "rivalClansData" }, rivalClansData));
					continue;
				}
				var members = new JsonObject();
				foreach (var member in rival["members"].AsObject().Where(m => (bool?)m.Value["skipHeadhunting"] != true))
				{
					members[member.Key] = new JsonObject
					{
						["userId"] = member.Key, ["points"] = 0, ["attacksCount"] = hhDef["attacksCount"].DeepClone(), ["receivedRewardIdxs"] = new JsonArray(), ["finalRewardCollected"] = false,
					};
				}
				ChangeClan(store, user, answer, rival, (new[] { "headhunting" }, new JsonObject
				{
					["startTime"] = start,
					["endTime"] = end,
					["rewardExpireTime"] = end + (double)hhDef["expirationPrizesDelay"],
					["points"] = 0,
					["lastPointsChangeTime"] = start,
					["resetsCounter"] = 0,
					["chests"] = hhDef["chests"].DeepClone(),
					["members"] = members,
					["bases"] = HeadhuntingBases(context, hhDef, out var activeBases),
					["activeBases"] = activeBases,
					["baseCounter"] = activeBases.Count,
					["selectableBases"] = new JsonObject(),
					["standbyBases"] = new JsonObject(),
					["rivalGroupId"] = "hh" + (long)start,
					["rivalClansData"] = rivalClansData,
				}));
			}
			return null;
		}

		/// <summary>The hunt's bases: the defs' hhBases of the selectable levels (minSelectebleBaseLeval to
		/// maxSelectebleBaseLeval), basesToShow of them, each worth its points, all active.</summary>
		private static JsonObject HeadhuntingBases(evtedor.Context context, JsonNode hhDef, out JsonObject activeBases)
		{
			var bases = new JsonObject();
			activeBases = new JsonObject();
			foreach (var level in Def(context, "hhBases").AsObject().Where(l => int.Parse(l.Key) >= (int)hhDef["minSelectebleBaseLeval"] && int.Parse(l.Key) <= (int)hhDef["maxSelectebleBaseLeval"]))
			{
				foreach (var map in level.Value.AsObject().Take((int)hhDef["basesToShow"] - bases.Count))
				{
					var id = bases.Count.ToString();
					bases[id] = new JsonObject { ["id"] = map.Key, ["level"] = int.Parse(level.Key), ["score"] = map.Value["points"].DeepClone(), ["status"] = "active" };
					activeBases[id] = activeBases.Count;
				}
			}
			return bases;
		}

		/// <summary>startHeadhuntingBattle(baseId, userId): a battle of the hunt on the base's map, which the client switched
		/// to, made as the rules make a first period's (BattleModule.startClanWarFirstPeriodBattle) on the base's location,
		/// its kind clanHeadhuntingBD with the base's points, which the rules hand back at its end; one of the member's
		/// attacks taken. Refused while the hunt does not run, and for a base not active or a member with no attacks left.</summary>
		private static JsonNode StartHeadhuntingBattle(Store store, Store.User user, evtedor.Context context, JsonObject answer, string baseId, double time)
		{
			var clan = Member(store, user);
			var hh = clan["headhunting"] as JsonObject;
			if (hh == null || time < (double)hh["startTime"] || time >= (double)hh["endTime"])
				throw new Refused("dataError", "HeadhuntingNotActive");
			var member = hh["members"][user.Id];
			var hhBase = hh["bases"][baseId];
			if (member == null || hhBase == null || (string)hhBase["status"] != "active" || (int)member["attacksCount"] <= 0)
				throw new Refused("dataError", "BaseAttackFail");

			var location = (string)Def(context, "hhBases", ((int)hhBase["level"]).ToString(), (string)hhBase["id"], "location");
			var data = context.storage.data;
			var self = haxe.lang.Runtime.getField(data, "self", 1280347020, true);
			var mapItems = haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(data, "map", 5442204, true), "items", 1108126720, true);
			var squads = haxe.lang.Runtime.getField(self, "squads", 1492251769, true);
			var defs = evtedor.BattleConverter.doConvertDefs(context, time, mapItems, haxe.lang.Runtime.getField(self, "actions", 1731068925, true), context.defs._get(new Array(new object[] { "units" })),
				new evtedor.modules.BattleModule_startClanWarFirstPeriodBattle_193__Fun_0(mapItems, context), location, squads, new Array(new object[0]));
			var perks = context.modules.perks.queries;
			var state = evtedor.BattleConverter.doConvertState(context, time, mapItems, evtedor.BattleConverter.filterSelfActions(new Array(new object[0]), context),
				new evtedor.modules.BattleModule_startClanWarFirstPeriodBattle_193__Fun(mapItems, context), location, squads, false, false, haxe.Json.parse("{}"),
				new evtedor.modules.perks.SelfPerkProvider(perks.storage, perks.defs, perks.idsProvider), new evtedor.modules.perks.OwnerPerkProvider(perks.storage, perks.defs, perks.idsProvider),
				"defense", evtedor.BattleConverter.defaultNightmareBattleModifier, new Array(new object[0]));
			var battle = new JsonObject
			{
				["state"] = evtedor.core.OrderedSerializer.run(state),
				["defs"] = evtedor.core.OrderedSerializer.run(defs),
				["kind"] = new JsonObject { ["clanHeadhuntingBD"] = new JsonObject { ["clanId"] = clan["id"].DeepClone(), ["baseId"] = baseId, ["userId"] = user.Id, ["points"] = hhBase["score"].DeepClone() } },
				["actions"] = new JsonArray(),
				["startTime"] = time,
				["version"] = evtedor.battle.State.VERSION,
			};
			context.storage._set(new Array(new object[] { "self", "currentBattle" }), haxe.Json.parse(battle.ToJsonString()));
			ChangeClan(store, user, answer, clan, (new[] { "headhunting", "members", user.Id, "attacksCount" }, (int)member["attacksCount"] - 1));
			return null;
		}

		/// <summary>A hunt's battle ended (the rules' endHeadhuntingBattle): a won one's points are the member's and the clan's.</summary>
		private static void HeadhuntingBattleEnded(Store store, Store.User user, JsonObject answer, string clanId, bool victory, string userId, int points, double time)
		{
			JsonObject clan;
			if (!victory || !store.Clans.TryGetValue(clanId, out clan) || Store.Node(clan, "headhunting", "members", userId) == null)
				return;
			ChangeClan(store, user, answer, clan,
				(new[] { "headhunting", "members", userId, "points" }, (int)clan["headhunting"]["members"][userId]["points"] + points),
				(new[] { "headhunting", "points" }, (int)clan["headhunting"]["points"] + points),
				(new[] { "headhunting", "lastPointsChangeTime" }, time));
		}

		/// <summary>collectHeadhuntingChest(index): the chest's rewards (the hunt's chests, from the defs), given by the rules,
		/// once the clan's points reach the chest's; the heroes it gave are the result. Refused for a player not in the hunt,
		/// for a chest the points have not reached, and for one the player collected already.</summary>
		private static JsonNode CollectHeadhuntingChest(Store store, Store.User user, evtedor.Context context, JsonObject answer, int index, double time)
		{
			var clan = Member(store, user);
			var member = Store.Node(clan, "headhunting", "members", user.Id);
			if (member == null)
				throw new Refused("dataError", "NotAMember");
			var chest = clan["headhunting"]["chests"][index.ToString()];
			if (chest == null || (int)clan["headhunting"]["points"] < (int)chest["points"])
				throw new Refused("dataError", "ChestNotReached");
			var received = member["receivedRewardIdxs"].AsArray();
			if (received.Any(i => (int)i == index))
				throw new Refused("dataError", "ChestCollected");
			var groupId = (string)clan["headhunting"]["rivalGroupId"];
			var got = context.modules.player.recieveRewards(haxe.Json.parse(chest["rewards"].ToJsonString()),
				haxe.Json.parse(new JsonObject { ["clanHeadhuntingMilestone"] = new JsonObject { ["groupId"] = groupId, ["milestoneId"] = index } }.ToJsonString()),
				evtedor.ResourceChangeReason.HeadHunterMilestone(index, groupId), false, time);
			var collected = (JsonArray)received.DeepClone();
			collected.Add(index);
			ChangeClan(store, user, answer, clan, (new[] { "headhunting", "members", user.Id, "receivedRewardIdxs" }, collected));
			return new JsonArray(Node(got).AsArray().Where(r => r["hero"] != null).Select(r => r["hero"].DeepClone()).ToArray());
		}

		/// <summary>collectPersonalHeadhuntingFinalReward(x, y): the statue of the clan's result, which the rules place at
		/// (x, y). Refused with no reward in the result, for a member who scored nothing, after the reward expired and
		/// when he collected it already.</summary>
		private static JsonNode CollectPersonalHeadhuntingFinalReward(Store store, Store.User user, evtedor.Context context, JsonObject answer, int x, int y, double time)
		{
			var clan = Member(store, user);
			var member = Store.Node(clan, "headhunting", "members", user.Id);
			var statue = (string)Store.Node(clan, "headhunting", "result", "reward", "statue");
			if (member == null || statue == null || (int)member["points"] == 0 || time >= (double)clan["headhunting"]["rewardExpireTime"])
				throw new Refused("dataError", "NoFinalReward");
			if ((bool?)member["finalRewardCollected"] == true)
				throw new Refused("dataError", "FinalRewardCollected");
			context.modules.statuesModule.addStatue(statue, time, x, y);
			ChangeClan(store, user, answer, clan, (new[] { "headhunting", "members", user.Id, "finalRewardCollected" }, true));
			return null;
		}
	}
}
