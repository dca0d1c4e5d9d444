// The game server's stand-in: the server commands of the clan war, the clans' headhunting and the competitions, made from the defs and the players and clans it keeps.
using System.Text.Json.Nodes;
using Array = haxe.root.Array;

namespace GameServer
{
	internal static partial class Commands
	{
		/// <summary>The "result" of a clan war, headhunting or competition command (execute); null for every other command.</summary>
		private static JsonNode ClanEvent(Store store, Store.User user, evtedor.Context context, JsonObject answer, string name, JsonArray args, double time)
		{
			switch (name)
			{
				case "startClanMatchmaking":
					return StartClanMatchmaking(store, user, context, answer, time);
				case "stopClanMatchmaking":
					return StopClanMatchmaking(store, user, answer);
				case "tickClanWar":
					return TickClanWar(store, user, context, answer, time);
				case "applyLastWarResult":
					return ApplyLastWarResult(store, user, context, answer, time);
				case "useClanWarReward":
					return UseClanWarReward(store, user, answer, (string)args[0]);
				case "updateClanHeadhunting":
					return UpdateClanHeadhunting(store, user, context, answer, time);
				case "startHeadhuntingBattle":
					return StartHeadhuntingBattle(store, user, context, answer, (string)args[0], time);
				case "collectHeadhuntingChest":
					return CollectHeadhuntingChest(store, user, context, answer, (int)args[0], time);
				case "collectPersonalHeadhuntingFinalReward":
					return CollectPersonalHeadhuntingFinalReward(store, user, context, answer, (int)args[0], (int)args[1], time);
				case "createEventOpponents":
					return CreateEventOpponents(store, user, context, (string)args[0]);
				case "calculateEventResult":
					return CalculateEventResult(store, user, context, (string)args[0], time);
				case "collectCompetitionReward":
					return CollectCompetitionReward(context, (string)args[0], time);
				case "duelClubAddOwnBaseModifier":
					return DuelClubAddOwnBaseModifier(context, (string)args[0], (int)args[1], time);
				default:
					return null;
			}
		}

		/// <summary>stopClanMatchmaking(), a leader's or officer's no to the war challenge (or cancel of the clan's search): the
		/// clan's invitation, search and sent invitation go, and the war schedule gives it no invitation before the declined
		/// one's expireTime (kept with the clan as warInvitationDeclined).</summary>
		private static JsonNode StopClanMatchmaking(Store store, Store.User user, JsonObject answer)
		{
			var clan = Officer(store, user);
			var expireTime = Store.Node(clan, "warInvitation", "expireTime");
			if (expireTime != null)
				clan["warInvitationDeclined"] = (double)expireTime;
			ChangeClan(store, user, answer, clan, (new[] { "warInvitation" }, null), (new[] { "findingEnemy" }, null), (new[] { "sentWarInvitation" }, null));
			return null;
		}

		/// <summary>What the rules ask of the server in a batch (their ExecuteServerCommand changes) for a clan war or a
		/// hunt: a first period's base won (addClanWarFirstPeriodRewardConsumables), a hunt's battle ended
		/// (endHeadhuntingBattle).</summary>
		public static void FromRules(Store store, Store.User user, evtedor.Context context, JsonObject answer, evtedor.core.Change_ExecuteServerCommand asked, double time)
		{
			var args = Node(asked.args).AsArray();
			switch (asked.name)
			{
				case "addClanWarFirstPeriodRewardConsumables":
					FirstPeriodBaseWon(store, user, context, answer, args[0].AsArray());
					break;
				case "endHeadhuntingBattle":
					HeadhuntingBattleEnded(store, user, answer, (string)args[0], (bool)args[1], (string)args[3], (int)args[4], time);
					break;
			}
		}

		/// <summary>Changes a kept clan: the change goes in the answer when the user is its member, and waits for its other members.</summary>
		private static void ChangeClan(Store store, Store.User user, JsonObject answer, JsonObject clan, params (string[] path, JsonNode value)[] changes)
		{
			var change = store.ClanChanged(clan, Clans.Change(clan, changes), user.Id);
			if (clan["members"][user.Id] == null)
				return;
			if (answer["clanChanges"] == null)
				answer["clanChanges"] = new JsonArray();
			answer["clanChanges"].AsArray().Add(change);
		}

		/// <summary>A def as JSON.</summary>
		private static JsonNode Def(evtedor.Context context, params object[] path)
		{
			return Node(context.defs._get(new Array(path)));
		}
	}
}
