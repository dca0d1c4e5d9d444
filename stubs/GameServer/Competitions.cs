// The game server's stand-in: a competition's opponents, places and rewards, by the scores of the players it keeps in the same run of its event.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Array = haxe.root.Array;

namespace GameServer
{
	internal static partial class Commands
	{
		/// <summary>The player's entry of the event (self.events), as JSON.</summary>
		private static JsonNode EventOf(evtedor.Context context, string eventId)
		{
			return Node(context.storage._get(new Array(new object[] { "self", "events", eventId })));
		}

		/// <summary>The other players the stand-in keeps who are in the same run of the event (the same startData, and the
		/// same start of its activity's run, self.activities).</summary>
		private static IEnumerable<Store.User> RunPlayers(Store store, Store.User user, evtedor.Context context, string eventId)
		{
			var startData = EventOf(context, eventId)?["startData"];
			if (startData == null)
				return Enumerable.Empty<Store.User>();
			var activityId = (string)startData["parameters"]["activityId"];
			var run = Node(context.storage._get(new Array(new object[] { "self", "activities", activityId, "startTime" })));
			return store.Users.Where(u => u != user && JsonNode.DeepEquals(Store.Node(u.State, "self", "events", eventId, "startData"), startData)
				&& JsonNode.DeepEquals(Store.Node(u.State, "self", "activities", activityId, "startTime"), run));
		}

		/// <summary>createEventOpponents(eventId): the event's opponents are the other players the stand-in keeps in the same
		/// run of it. Refused before the player's run started.</summary>
		private static JsonNode CreateEventOpponents(Store store, Store.User user, evtedor.Context context, string eventId)
		{
			if (EventOf(context, eventId)?["startData"] == null)
				throw new Refused("dataError", "EventNotStarted");
			var opponents = new JsonArray(RunPlayers(store, user, context, eventId).Select(u => (JsonNode)u.Id).ToArray());
			context.storage._set(new Array(new object[] { "self", "events", eventId, "opponents" }), haxe.Json.parse(opponents.ToJsonString()));
			return null;
		}

		/// <summary>calculateEventResult(eventId), once the event's run is in its Rewarding stage: the player's place (0 the
		/// first) among the players the stand-in keeps in the same run, by their scores, the one who scored first ahead on
		/// equal scores. Refused before that stage.</summary>
		private static JsonNode CalculateEventResult(Store store, Store.User user, evtedor.Context context, string eventId, double time)
		{
			if (new evtedor.client.Queries(context).getEventPeriod(eventId, time) != "Rewarding")
				throw new Refused("dataError", "EventNotFinished");
			var ev = EventOf(context, eventId);
			var score = (int?)ev["score"] ?? 0;
			var scored = (double?)ev["scoreChangeTime"] ?? double.MaxValue;
			var place = RunPlayers(store, user, context, eventId).Select(u => Store.Node(u.State, "self", "events", eventId))
				.Count(o => ((int?)o["score"] ?? 0) > score || ((int?)o["score"] ?? 0) == score && ((double?)o["scoreChangeTime"] ?? double.MaxValue) < scored);
			context.storage._set(new Array(new object[] { "self", "events", eventId, "place" }), place);
			return null;
		}

		/// <summary>collectCompetitionReward(competitionId): the reward of the competition's current level rewards (the
		/// rules' getCompetitionRewards) whose places hold the player's, given by the rules; its statue is the player's to
		/// place until the event's end (collectCompetitionStatue). Refused before the result is calculated, below the
		/// competition's minimal score, for a place no reward holds, and for a reward collected already.</summary>
		private static JsonNode CollectCompetitionReward(evtedor.Context context, string competitionId, double time)
		{
			var queries = new evtedor.client.Queries(context);
			var competition = Node(context.storage._get(new Array(new object[] { "self", "competitions", competitionId })));
			if (competition == null || (bool?)competition["commonRewardCollected"] == true)
				throw new Refused("dataError", "RewardCollected");
			var eventId = (string)competition["eventId"];
			var place = (int?)EventOf(context, eventId)["place"];
			if (place == null)
				throw new Refused("dataError", "ResultNotCalculated");
			var score = queries.getEventScore(eventId);
			var reward = Node(queries.getCompetitionRewards(competitionId)).AsArray().FirstOrDefault(r => (int)r["minPlace"] <= place && place <= (int)r["maxPlace"]);
			if (score < queries.getCompetitionMinScore(competitionId) || reward == null)
				throw new Refused("dataError", "NoReward");
			context.modules.player.recieveRewards(haxe.Json.parse(reward.ToJsonString()), haxe.Json.parse("{}"),
				evtedor.ResourceChangeReason.CompetitionReward(place.Value, score, competitionId), false, time);
			if (reward["statue"] != null)
			{
				context.storage._set(new Array(new object[] { "self", "competitions", competitionId, "statue" }),
					haxe.Json.parse(new JsonObject { ["id"] = reward["statue"].DeepClone(), ["expiredTime"] = queries.getEventEndTime(eventId) }.ToJsonString()));
			}
			context.storage._set(new Array(new object[] { "self", "competitions", competitionId, "commonRewardCollected" }), true);
			return new JsonArray();
		}
	}
}
