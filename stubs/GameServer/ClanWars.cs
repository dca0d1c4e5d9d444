// The game server's stand-in: the clan war, a player's clan against a clan it keeps, stage by stage to its result and rewards.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Array = haxe.root.Array;

namespace GameServer
{
	internal static partial class Commands
	{
		/// <summary>The members who take part in the clan's wars, longest in the clan first: those who neither skip them nor
		/// asked to (skipWarsState none, Participate or SkipNext, as the client counts them).</summary>
		private static string[] WarMembers(JsonObject clan)
		{
			return clan["members"].AsObject()
				.Where(m => (string)m.Value["skipWarsState"] == null || (string)m.Value["skipWarsState"] == "Participate" || (string)m.Value["skipWarsState"] == "SkipNext")
				.OrderBy(m => (double?)m.Value["creationTime"] ?? 0).Select(m => m.Key).ToArray();
		}

		/// <summary>How long a war invitation stands (the stand-in's war schedule: a day).</summary>
		private const double WarInvitationDuration = 86400000;

		/// <summary>
		/// The war schedule, run at each answer to a clan member: a clan at no war whose invitation is gone or expired
		/// gets its invitation to a war (warInvitation {clanId, expireTime}), a clan change sent to its members, and the
		/// invitation's post in the clan's chat ({type: "warinvitation", value: expireTime}, which the clan's leader and
		/// officers see and tap). StartClanMatchmaking clears it; StopClanMatchmaking declines it for its day.
		/// </summary>
		public static void WarSchedule(Store store, Store.User user, JsonObject answer, double time, ChatStandIn chat)
		{
			var clan = user == null || user.State == null ? null : ClanOf(store, user);
			if (clan == null || clan["war"] != null || (double?)Store.Node(clan, "warInvitation", "expireTime") > time || (double?)clan["warInvitationDeclined"] > time)
				return;
			var expireTime = time + WarInvitationDuration;
			ChangeClan(store, user, answer, clan, (new[] { "warInvitation" }, new JsonObject { ["clanId"] = (string)clan["id"], ["expireTime"] = expireTime }));
			store.Save();
			chat.Post("clan", (string)clan["id"], new JsonObject
			{
				["system"] = false,
				["name"] = "clan_war_challenge",
				["text"] = "clan_message_clan_war_invite",
				["clanId"] = (string)clan["id"],
				["time"] = time,
				["args"] = new JsonArray(new JsonObject { ["type"] = "warinvitation", ["value"] = expireTime }),
			});
		}

		/// <summary>startClanMatchmaking(), a leader's or officer's yes to the war challenge: the clan goes to war at once
		/// against a clan the stand-in keeps that is at no war, picked with the rules' random, for the stages of defs clanWar
		/// (stageDurations, in their order), both clans with their members who take part; each of those gets the
		/// clanWarStarted service, with which the rules lay out his first period's districts; the clans' war invitations
		/// go. Refused for a clan at war,
		/// with fewer members taking part than the defs' minMembersCount, or with no clan to fight.</summary>
		private static JsonNode StartClanMatchmaking(Store store, Store.User user, evtedor.Context context, JsonObject answer, double time)
		{
			var clan = Officer(store, user);
			if (clan["war"] != null)
				throw new Refused("dataError", "WarInProgress");
			var warDef = Def(context, "clanWar");
			if (WarMembers(clan).Length < (int)warDef["minMembersCount"])
				throw new Refused("dataError", "MinMembers");
			var enemies = store.Clans.Values.Where(c => c != clan && c["war"] == null && WarMembers(c).Length > 0).OrderBy(c => (string)c["id"]).ToList();
			if (enemies.Count == 0)
				throw new Refused("dataError", "NoEnemy");
			var enemy = enemies[(int)(context.modules.random.random() * enemies.Count)];

			var stages = warDef["stageDurations"].AsObject();
			var stage = new JsonObject { ["id"] = stages.First().Key, ["endTime"] = time + (double)stages.First().Value };
			foreach (var (side, other) in new[] { (clan, enemy), (enemy, clan) })
			{
				var members = new JsonObject();
				foreach (var id in WarMembers(side))
				{
					members[id] = new JsonObject
					{
						["userId"] = id, ["orderId"] = members.Count, ["attacksUsed"] = 0, ["points"] = 0, ["warDamage"] = 0, ["winsCount"] = 0, ["successfullDefenceCount"] = 0,
					};
				}
				// The invitation goes before the war is set: a client seeing both shows the challenge again (the war
				// indicator's highlight, which its war branch never clears).
				ChangeClan(store, user, answer, side, (new[] { "warInvitation" }, null), (new[] { "war" }, new JsonObject
				{
					["uniqueId"] = (string)clan["id"] + "_" + (string)enemy["id"] + "_" + (long)time,
					["enemyClanId"] = (string)other["id"],
					["startTime"] = time,
					["stage"] = stage.DeepClone(),
					["stageDurations"] = new JsonArray(stages.Select(s => (JsonNode)(double)s.Value).ToArray()),
					["members"] = members,
				}));
				foreach (var id in WarMembers(side))
				{
					var service = Clans.Service("clanWarStarted", new JsonObject { ["stageEndTime"] = (double)stage["endTime"] });
					if (id == user.Id)
						Deliver(store, user, context, answer, service);
					else
						Deliver(store, store.Find(id), null, null, service);
				}
			}
			return null;
		}

		/// <summary>tickClanWar(), which members send at a stage's endTime: the war moves to its next stage (defs clanWar
		/// stageDurations), both clans', or past the last one ends; nothing before the endTime, or when another member's
		/// tick has moved it already.</summary>
		private static JsonNode TickClanWar(Store store, Store.User user, evtedor.Context context, JsonObject answer, double time)
		{
			var clan = Member(store, user);
			var war = clan["war"] as JsonObject;
			if (war == null || time < (double)war["stage"]["endTime"])
				return null;
			JsonObject enemy;
			store.Clans.TryGetValue((string)war["enemyClanId"], out enemy);
			var stages = Def(context, "clanWar", "stageDurations").AsObject().ToList();
			var next = stages.FindIndex(s => s.Key == (string)war["stage"]["id"]) + 1;
			if (next == stages.Count)
			{
				EndWar(store, user, context, answer, clan, enemy);
				return null;
			}
			var stage = new JsonObject { ["id"] = stages[next].Key, ["endTime"] = (double)war["stage"]["endTime"] + (double)stages[next].Value };
			foreach (var side in new[] { clan, enemy }.Where(c => c != null && c["war"] != null))
				ChangeClan(store, user, answer, side, (new[] { "war", "stage" }, stage));
			return null;
		}

		/// <summary>
		/// The war's end: each clan's points are its members' war points, the clan with more won (equal points: neither),
		/// and each clan's lastWarResultInfo tells its members the war's id, the two clans as the end report shows them
		/// and its members who took part (who then apply it); the war is gone, warsTotal and warsWon counted, and the
		/// winner's unusedReward holds the clan's part of the defs' clanWar.winReward, which its members use on the clan base.
		/// </summary>
		private static void EndWar(Store store, Store.User user, evtedor.Context context, JsonObject answer, JsonObject clan, JsonObject enemy)
		{
			var warId = store.Clans.Values.Select(c => (int?)Store.Node(c, "lastWarResultInfo", "warId") ?? 0).DefaultIfEmpty(0).Max() + 1;
			var sides = new[] { clan, enemy }.Where(c => c != null && c["war"] != null).ToList();
			var infos = sides.ToDictionary(c => c, c =>
			{
				var members = c["war"]["members"].AsObject().Select(m => m.Value).ToList();
				return new JsonObject
				{
					["name"] = c["name"]?.DeepClone(),
					["logo"] = c["logo"]?.DeepClone(),
					["warPoint"] = members.Sum(m => (int?)m["points"] ?? 0),
					["attackUsed"] = members.Sum(m => (int?)m["attacksUsed"] ?? 0),
					["winRate"] = members.Sum(m => (int?)m["winsCount"] ?? 0),
					["carrierDamage"] = 0,
				};
			});
			var clanReward = Def(context, "clanWar", "winReward", "clanAchieveResources").AsObject();
			foreach (var side in sides)
			{
				var other = sides.FirstOrDefault(c => c != side);
				var won = (int)infos[side]["warPoint"] > (other == null ? 0 : (int)infos[other]["warPoint"]);
				var changes = new List<(string[], JsonNode)>
				{
					(new[] { "lastWarResultInfo" }, new JsonObject
					{
						["warId"] = warId,
						["won"] = won,
						["clanWarInfo1"] = infos[side].DeepClone(),
						["clanWarInfo2"] = other == null ? null : infos[other].DeepClone(),
						["members"] = new JsonArray(side["war"]["members"].AsObject().Select(m => (JsonNode)m.Key).ToArray()),
					}),
					(new[] { "war" }, null),
					(new[] { "warsTotal" }, ((int?)side["warsTotal"] ?? 0) + 1),
				};
				if (won)
				{
					var unused = (JsonObject)(side["unusedReward"]?.DeepClone() ?? new JsonObject());
					foreach (var pair in clanReward)
						unused[pair.Key] = ((int?)unused[pair.Key] ?? 0) + (int)pair.Value;
					changes.Add((new[] { "warsWon" }, ((int?)side["warsWon"] ?? 0) + 1));
					changes.Add((new[] { "unusedReward" }, unused));
				}
				ChangeClan(store, user, answer, side, changes.ToArray());
			}
		}

		/// <summary>applyLastWarResult(), which a member sends once for each war result of the clan: the player's
		/// lastClanWarId is the war's, a member who took part in a won war gets his part of the defs' clanWar.winReward in
		/// his dock (what the dock does not hold goes), and the war's end report (clanWarEnd) comes through the
		/// addBattleReport service. Refused with no result, and for one applied already.</summary>
		private static JsonNode ApplyLastWarResult(Store store, Store.User user, evtedor.Context context, JsonObject answer, double time)
		{
			var clan = Member(store, user);
			var result = clan["lastWarResultInfo"] as JsonObject;
			if (result == null)
				throw new Refused("dataError", "NoWarResult");
			var applied = context.storage._get(new Array(new object[] { "self", "lastClanWarId" }));
			if (applied != null && haxe.lang.Runtime.toInt(applied) == (int)result["warId"])
				throw new Refused("dataError", "WarResultApplied");
			context.storage._set(new Array(new object[] { "self", "lastClanWarId" }), (int)result["warId"]);

			var won = (bool)result["won"];
			var reward = won && result["members"].AsArray().Any(m => (string)m == user.Id) ? Def(context, "clanWar", "winReward", "achieveResources") : new JsonObject();
			var report = new JsonObject
			{
				["type"] = "clanWarEnd",
				["time"] = time,
				["success"] = won,
				["canRevenge"] = false,
				["viewed"] = false,
				["clanWarInfo1"] = result["clanWarInfo1"]?.DeepClone(),
				["clanWarInfo2"] = result["clanWarInfo2"]?.DeepClone(),
				["achieveResources"] = reward.DeepClone(),
				["clanAchieveResources"] = won ? Def(context, "clanWar", "winReward", "clanAchieveResources") : new JsonObject(),
				["freeSpeedUps"] = new JsonArray(),
			};
			if (reward.AsObject().Count > 0)
			{
				var overhead = context.modules.player.addResourcesAddOverheadToDock(haxe.Json.parse(reward.ToJsonString()), evtedor.ResourceChangeReason.ClanWarReward);
				if (overhead != null)
					report["achieveResourcesOverhead"] = Node(overhead);
			}
			Deliver(store, user, context, answer, Clans.Service("addBattleReport", report));
			return null;
		}

		/// <summary>useClanWarReward(resType), the clan base's truck collecting: the clan's unused war reward of that
		/// resource goes to the clan's resources. Refused when the clan holds none of it.</summary>
		private static JsonNode UseClanWarReward(Store store, Store.User user, JsonObject answer, string resType)
		{
			var clan = Member(store, user);
			var amount = (int?)Store.Node(clan, "unusedReward", resType) ?? 0;
			if (amount <= 0)
				throw new Refused("dataError", "NoWarReward");
			ChangeClan(store, user, answer, clan,
				(new[] { "unusedReward", resType }, null),
				(new[] { "resources", resType }, ((int?)Store.Node(clan, "resources", resType) ?? 0) + amount));
			return null;
		}

		/// <summary>A first period's base won (the rules' addClanWarFirstPeriodRewardConsumables): the consumables are the
		/// member's in the clan (clanHeroBoostConsumables, the attack materials), and the win scores him the war's first win
		/// points (defs clanWar.winPoints[0]), which the stand-in, making no battles of the second period, counts.</summary>
		private static void FirstPeriodBaseWon(Store store, Store.User user, evtedor.Context context, JsonObject answer, JsonArray consumables)
		{
			var clan = ClanOf(store, user);
			if (clan == null || Store.Node(clan, "war", "members", user.Id) == null)
				return;
			var held = (JsonObject)(Store.Node(clan, "members", user.Id, "clanHeroBoostConsumables")?.DeepClone() ?? new JsonObject());
			foreach (var consumable in consumables)
				held[(string)consumable["id"]] = ((int?)held[(string)consumable["id"]] ?? 0) + (int)consumable["count"];
			ChangeClan(store, user, answer, clan,
				(new[] { "members", user.Id, "clanHeroBoostConsumables" }, held),
				(new[] { "war", "members", user.Id, "points" }, (int)clan["war"]["members"][user.Id]["points"] + (int)Def(context, "clanWar", "winPoints")[0]));
		}
	}
}
