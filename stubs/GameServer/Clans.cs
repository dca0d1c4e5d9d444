// The game server's stand-in: the clans it keeps (other players' clans from data/clans.json, and those its players create), changed by the clan server commands.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Array = haxe.root.Array;

namespace GameServer
{
	/// <summary>
	/// A clan is kept in the form the client reads it (ClanData): its fields, members, resources,
	/// donate logs, perk trees, map and version. A change to a kept clan answers as clanChanges, one
	/// {version, changes} that the client applies at that version, its version raised last.
	/// </summary>
	internal static class Clans
	{
		public static JsonObject New(string id, string name, string description, string announcement, bool open, int minLevel, int minRating, int logo, string leaderId, double time)
		{
			var clan = new JsonObject
			{
				["id"] = id,
				["name"] = name,
				["description"] = description,
				["announcement"] = announcement,
				["open"] = open,
				["minLevel"] = minLevel,
				["minRating"] = minRating,
				["logo"] = logo,
				["exp"] = 0,
				["level"] = 1,
				["rating"] = 0,
				["isActive"] = true,
				["warsTotal"] = 0,
				["warsWon"] = 0,
				["version"] = 0,
				["creationTime"] = time,
				["resources"] = new JsonObject(),
				["donateLogs"] = new JsonObject(),
				["members"] = new JsonObject(),
				["memberCount"] = 0,
				["perksTrees"] = new JsonObject(),
				// The factory's ticks are counted from the clan's making.
				["lastFactoryTime"] = time,
				// The clan's own map, holding its headquarters (defs mapItems.clanHeadquarters) at the first level and its club
				// (mapItems.clanClub), whose menu opens the perk laboratory and speeds a perk research up; its one builder
				// builds and upgrades the clan's items one at a time.
				["map"] = new JsonObject
				{
					["id"] = id,
					["owner"] = id,
					["clanId"] = id,
					["lastItemId"] = 2,
					["builders"] = 1,
					["items"] = new JsonObject
					{
						["0"] = new JsonObject
						{
							["itemId"] = 0,
							["defId"] = "clanHeadquarters",
							["level"] = 0,
							["coords"] = new JsonObject { ["x"] = 18, ["y"] = 18 },
							["state"] = new JsonObject { ["stateId"] = "idle", ["startTime"] = 0, ["endTime"] = 0 },
						},
						["1"] = new JsonObject
						{
							["itemId"] = 1,
							["defId"] = "clanClub",
							["level"] = 0,
							["coords"] = new JsonObject { ["x"] = 12, ["y"] = 18 },
							["state"] = new JsonObject { ["stateId"] = "idle", ["startTime"] = 0, ["endTime"] = 0 },
						},
						// Its factory (mapItems.clanFactory), which makes the clan's ammo (ClanFactory.cs).
						["2"] = new JsonObject
						{
							["itemId"] = 2,
							["defId"] = "clanFactory",
							["level"] = 0,
							["coords"] = new JsonObject { ["x"] = 24, ["y"] = 18 },
							["state"] = new JsonObject { ["stateId"] = "idle", ["startTime"] = 0, ["endTime"] = 0 },
						},
					},
				},
			};
			Member(clan, leaderId, "leader", time);
			return clan;
		}

		/// <summary>A member's entry as the clan keeps it.</summary>
		public static JsonObject MemberEntry(string userId, string role, double time)
		{
			return new JsonObject { ["userId"] = userId, ["role"] = role, ["creationTime"] = time, ["donateCount"] = new JsonObject(), ["speedupCount"] = 0, ["damageCount"] = 0 };
		}

		/// <summary>Adds the member to a clan being made.</summary>
		public static void Member(JsonObject clan, string userId, string role, double time)
		{
			clan["members"][userId] = MemberEntry(userId, role, time);
			clan["memberCount"] = clan["members"].AsObject().Count;
		}

		/// <summary>Sets (or, value null, deletes) each path in the kept clan and gives the change the client applies.</summary>
		public static JsonObject Change(JsonObject clan, params (string[] path, JsonNode value)[] changes)
		{
			var version = (int)clan["version"];
			var list = new JsonArray();
			foreach (var (path, value) in changes)
			{
				JsonNode node = clan;
				for (var i = 0; i < path.Length - 1; i++)
				{
					if (node[path[i]] == null)
						node[path[i]] = new JsonObject();
					node = node[path[i]];
				}
				var change = new JsonObject { ["path"] = new JsonArray(path.Select(p => (JsonNode)p).ToArray()) };
				if (value == null)
				{
					node.AsObject().Remove(path[path.Length - 1]);
				}
				else
				{
					node[path[path.Length - 1]] = value.DeepClone();
					change["value"] = value.DeepClone();
				}
				list.Add(change);
			}
			clan["memberCount"] = clan["members"].AsObject().Count;
			clan["version"] = version + 1;
			list.Add(new JsonObject { ["path"] = new JsonArray("version"), ["value"] = version + 1 });
			return new JsonObject { ["version"] = version, ["changes"] = list };
		}

		/// <summary>A service result for the client (and the rules on the stand-in's side) to use.</summary>
		public static JsonObject Service(string type, JsonNode data)
		{
			return new JsonObject { ["id"] = type + "-" + Guid.NewGuid().ToString("N"), ["type"] = type, ["data"] = data };
		}

		/// <summary>What the player spends and the clan gets for a donation, as the rules count it: the resources
		/// taken from the player (ClanDonate), the donate exp and the donated amounts of the day added.</summary>
		public static void Donate(evtedor.Context context, JsonObject resources, bool spendReal)
		{
			var amounts = haxe.Json.parse(resources.ToJsonString());
			var exp = context.modules.player.clanDonateResourcesToExp(amounts);
			context.modules.player.spendResources(amounts, evtedor.ResourceChangeReason.ClanDonate, spendReal, null);
			var was = context.storage._get(new Array(new object[] { "self", "player", "clanDonateExp" }));
			context.storage._set(new Array(new object[] { "self", "player", "clanDonateExp" }), (was == null ? 0 : haxe.lang.Runtime.toInt(was)) + exp);
			foreach (var pair in resources)
			{
				var path = new Array(new object[] { "self", "clanDonateResources", pair.Key });
				var donated = context.storage._get(path);
				context.storage._set(path, (donated == null ? 0 : haxe.lang.Runtime.toInt(donated)) + (int)pair.Value);
			}
		}
	}
}
