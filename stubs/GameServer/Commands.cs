// The game server's stand-in: results of the server commands (execute), plainly from what the request carries.
using System.Text.Json.Nodes;

namespace GameServer
{
	internal static class Commands
	{
		/// <summary>
		/// The "result" of the command: what the client's callback reads where it reads one, null
		/// for every other command. Receipts are never valid here (unpaid).
		/// </summary>
		public static JsonNode Result(Store store, Store.User user, string name, JsonArray args)
		{
			switch (name)
			{
				case "createClan":
					return CreateClan(store, user, args);
				case "registerIap":
				case "registerSubscription":
					return new JsonObject { ["success"] = false };
				case "openChest":
				case "collectClanChest":
				case "collectHeadhuntingChest":
				case "collectCompetitionReward":
				case "resetLotteryWheel":
					return new JsonArray();
				default:
					return null;
			}
		}

		/// <summary>createClan(name, desc, announcement, open, minLevel, minRating, logo, spendReal): a new
		/// clan with the sender as its leader, which the clan lists then hold.</summary>
		private static JsonNode CreateClan(Store store, Store.User user, JsonArray args)
		{
			var userId = user != null ? user.Id : "";
			var clan = new JsonObject
			{
				["id"] = store.NewClanId(),
				["name"] = args[0]?.DeepClone(),
				["description"] = args[1]?.DeepClone(),
				["announcement"] = args[2]?.DeepClone(),
				["open"] = args[3]?.DeepClone(),
				["minLevel"] = args[4]?.DeepClone(),
				["minRating"] = args[5]?.DeepClone(),
				["logo"] = args[6]?.DeepClone(),
				["exp"] = 0,
				["rating"] = 0,
				["isActive"] = true,
				["warsTotal"] = 0,
				["warsWon"] = 0,
				["version"] = 0,
				["members"] = new JsonObject { [userId] = new JsonObject { ["userId"] = userId, ["role"] = "leader" } },
			};
			store.Clans[(string)clan["id"]] = clan;
			store.Save();
			return clan.DeepClone();
		}
	}
}
