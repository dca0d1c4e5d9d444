// The game server's stand-in: the duel club's own base candidates and its modifiers' generation, which only the server makes (the rules'
// server commands duelClubFillOwnBaseCandidates and duelClubAddOwnBaseModifier).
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

		/// <summary>
		/// publicData(users, schema), the players' public data through the rules' filter schema: for DuelClub(gameId)
		/// each player's own base in that game ({data}, none without one), as the duel's opponents are shown; null (not
		/// found) for another schema.
		/// </summary>
		public static JsonObject PublicData(Store store, JsonArray users, JsonNode schema)
		{
			if ((string)schema["type"] != "DuelClub")
				return null;
			var answer = new JsonObject();
			foreach (var id in users.Select(u => (string)u))
			{
				var ownBase = Store.Node(store.Find(id)?.State, "self", "miniGames", (string)schema["params"][0], "duelClub", "ownBase");
				answer[id] = ownBase == null ? new JsonObject() : new JsonObject { ["data"] = ownBase.DeepClone() };
			}
			return answer;
		}

		/// <summary>
		/// duelClubAddOwnBaseModifier(gameId, slotId), which the client's generation asks in an empty activated slot of the
		/// own base once the energy is enough: the rules spend the energy's generateModifierEnergyCost (refused without it),
		/// and a modifier not on the base yet, drawn with the rules' random by the weights of the defs'
		/// duelModifiersGenerationData groups, is activated in the slot and put on the base's first free current slot.
		/// Refused without an own base, for an occupied slot or a base of maxModifiersPerBase modifiers, and with no
		/// modifier left to draw.
		/// </summary>
		private static JsonNode DuelClubAddOwnBaseModifier(evtedor.Context context, string gameId, int slotId, double time)
		{
			var duelClub = context.modules.miniGames.duelClub;
			var data = Node(duelClub.getDuelClubData(gameId));
			var ownBase = data["ownBase"];
			var current = ownBase?["currentModifiers"] as JsonObject ?? new JsonObject();
			if (ownBase == null || ownBase["activatedModifiers"]?[slotId.ToString()] != null || current.Count >= (int)data["parameters"]["maxModifiersPerBase"])
				throw new Refused("dataError", "NoModifierSlot");
			var onBase = current.SelectMany(s => s.Value.AsArray().Select(id => (string)id)).ToList();
			var weights = Def(context, "duelModifiersGenerationData", "generationGroups").AsObject()
				.SelectMany(g => g.Value["modifierWeights"].AsObject()).Where(w => !onBase.Contains(w.Key)).ToList();
			if (weights.Count == 0)
				throw new Refused("dataError", "NoModifier");
			var roll = context.modules.random.random() * weights.Sum(w => (double)w.Value);
			var modifier = weights.FirstOrDefault(w => (roll -= (double)w.Value) < 0).Key ?? weights.Last().Key;
			duelClub.spendEnergy((int)data["parameters"]["generateModifierEnergyCost"], time, gameId);
			var currentSlot = Enumerable.Range(0, current.Count + 1).First(i => current[i.ToString()] == null);
			context.storage._set(new Array(new object[] { "self", "miniGames", gameId, "duelClub", "ownBase", "activatedModifiers", slotId.ToString() }), modifier);
			context.storage._set(new Array(new object[] { "self", "miniGames", gameId, "duelClub", "ownBase", "currentModifiers", currentSlot.ToString() }), new Array(new object[] { modifier }));
			return null;
		}
	}
}
