// The game server's stand-in: the duel club's own base candidates, which only the server offers (the rules' duelClubFillOwnBaseCandidates).
using System.Linq;
using System.Text.Json.Nodes;
using Array = haxe.root.Array;

namespace GameServer
{
	internal static partial class Commands
	{
		/// <summary>
		/// duelClubFillOwnBaseCandidates(gameId), done at each batch and execute answer for each duel club game of the
		/// player with neither an own base nor candidates (a game the rules have just made: "the server offers the
		/// candidates"): the bases of the defs' duelBases group of the player's level at the game's start (the rules'
		/// getDuelBasesGroup), each at the player's location with no modifiers yet, set in the rules' state and told in
		/// the answer's changes.
		/// </summary>
		public static void DuelSchedule(evtedor.Context context, JsonObject answer)
		{
			if (context == null || !(Node(context.storage._get(new Array(new object[] { "self", "miniGames" }))) is JsonObject games))
				return;
			foreach (var game in games)
			{
				var duel = game.Value?["duelClub"];
				if (duel == null || duel["ownBase"] != null || duel["ownCandidates"] != null)
					continue;
				var group = Node(context.modules.miniGames.duelClub.ownBaseSelector.getDuelBasesGroup((int)duel["userLevelAtStart"])) as JsonObject;
				var location = Node(context.storage._get(new Array(new object[] { "self", "primaryLocation" })));
				var candidates = new JsonArray((group ?? new JsonObject()).Select(b => (JsonNode)new JsonObject
				{
					["mapId"] = b.Key, ["level"] = b.Value["level"]?.DeepClone(), ["location"] = location?.DeepClone(),
					["activatedModifiers"] = new JsonObject(), ["currentModifiers"] = new JsonObject(), ["passedModifiers"] = new JsonObject(),
				}).ToArray());
				var path = new JsonArray("self", "miniGames", game.Key, "duelClub", "ownCandidates");
				context.storage._set((Array)haxe.Json.parse(path.ToJsonString()), haxe.Json.parse(candidates.ToJsonString()));
				if (answer["changes"] == null)
					answer["changes"] = new JsonArray();
				answer["changes"].AsArray().Add(new JsonObject { ["path"] = path, ["value"] = candidates });
			}
		}
	}
}
