// The game server's stand-in: the server commands (execute), run by the rules on the player's state where the rules compute them, else plainly from what the request carries.
using System;
using System.Text.Json.Nodes;
using Array = haxe.root.Array;

namespace GameServer
{
	internal static class Commands
	{
		/// <summary>
		/// The answer to a server command: its "result" (what the client's callback reads) and the
		/// "changes" the rules made to the player's state for it, as {path, value} (none: a delete),
		/// which the client applies; {error, message} when the rules refuse it.
		/// </summary>
		public static JsonObject Run(Store store, Store.User user, evtedor.Context context, JsonObject command)
		{
			if (context == null)
				return new JsonObject { ["result"] = Result(store, user, null, (string)command["name"], command["params"].AsArray(), 0) };

			context.transaction.changes = new Array(new object[0]);
			context.storage._set(new Array(new object[] { "self", "options", "lastCommandId" }), (int)command["id"]);
			JsonNode result;
			try
			{
				result = Result(store, user, context, (string)command["name"], command["params"].AsArray(), (double)command["time"]);
			}
			catch (Exception e)
			{
				user.Context = null;
				return new JsonObject { ["error"] = "dataError", ["message"] = e.Message };
			}

			var changes = new JsonArray();
			var made = context.transaction.changes;
			for (var i = 0; i < made.length; i++)
			{
				if (made.__get(i) is evtedor.core.Change_Set set)
					changes.Add(new JsonObject { ["path"] = Node(set.path), ["value"] = Node(set.newValue) });
				else if (made.__get(i) is evtedor.core.Change_Delete delete)
					changes.Add(new JsonObject { ["path"] = Node(delete.path) });
			}
			return new JsonObject { ["result"] = result, ["changes"] = changes };
		}

		private static JsonNode Node(object haxeValue)
		{
			return JsonNode.Parse(haxe.Json.stringify(haxeValue));
		}

		/// <summary>
		/// The "result" of the command: what the rules compute where they hold it, what the client's
		/// callback reads where it reads one, null for every other command. Receipts are never valid
		/// here (unpaid).
		/// </summary>
		private static JsonNode Result(Store store, Store.User user, evtedor.Context context, string name, JsonArray args, double time)
		{
			switch (name)
			{
				case "createClan":
					return CreateClan(store, user, args);
				case "registerIap":
				case "registerSubscription":
					return new JsonObject { ["success"] = false };
				case "openChest":
					// ChestsModule.openChest(chestId, time): the chest taken from the inventory, its rewards rolled and given.
					return context == null ? new JsonArray() : Node(context.modules.chests.openChest((string)args[0], time));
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
