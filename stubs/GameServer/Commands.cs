// The game server's stand-in: the server commands (execute), run by the rules on the player's state where the rules compute them, and on the clans it keeps.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Array = haxe.root.Array;

namespace GameServer
{
	internal static partial class Commands
	{
		/// <summary>A refusal as the client reads it: {error, message}.</summary>
		private sealed class Refused : Exception
		{
			public readonly string Error;

			public Refused(string error, string message) : base(message)
			{
				Error = error;
			}
		}

		/// <summary>
		/// The answer to a server command: its "result" (what the client's callback reads), the
		/// "changes" the rules made to the player's state for it, as {path, value} (none: a delete),
		/// which the client applies, and the "services" and "clanChanges" it gives; {error, message}
		/// when the rules or the clan refuse it.
		/// </summary>
		public static JsonObject Run(Store store, Rules rules, Store.User user, evtedor.Context context, JsonObject command)
		{
			var answer = new JsonObject();
			if (context == null)
			{
				answer["result"] = null;
				return answer;
			}

			context.transaction.changes = new Array(new object[0]);
			context.storage._set(new Array(new object[] { "self", "options", "lastCommandId" }), (int)command["id"]);
			try
			{
				answer["result"] = Result(store, rules, user, context, answer, (string)command["name"], command["params"].AsArray(), (double)command["time"]);
			}
			catch (Exception e)
			{
				user.Context = null;
				var refused = e as Refused;
				return new JsonObject { ["error"] = refused != null ? refused.Error : "dataError", ["message"] = e.Message };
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
			answer["changes"] = changes;
			store.Save();
			return answer;
		}

		public static JsonNode Node(object haxeValue)
		{
			return JsonNode.Parse(haxe.Json.stringify(haxeValue));
		}

		/// <summary>
		/// The "result" of the command: what the rules compute where they hold it, the clan where
		/// the client reads one, null for every other command.
		/// </summary>
		private static JsonNode Result(Store store, Rules rules, Store.User user, evtedor.Context context, JsonObject answer, string name, JsonArray args, double time)
		{
			switch (name)
			{
				case "createClan":
					return CreateClan(store, rules, user, context, answer, args, time);
				case "joinClan":
				{
					var clan = Find(store, (string)args[0]);
					if (ClanOf(store, user) != null)
						throw new Refused("dataError", "PermissionDenied");
					if (!(bool)clan["open"])
						throw new Refused("dataError", "PermissionDenied");
					if (((int?)Store.Node(user.State, "self", "player", "rating") ?? 0) < (int)clan["minRating"])
						throw new Refused("dataError", "MinRating");
					if (clan["members"].AsObject().Count >= ((int?)context.defs._get(new Array(new object[] { "clan", "maxMembers" })) ?? 0))
						throw new Refused("dataError", "MaxMembers");
					store.ClanChanged(clan, Clans.Change(clan, (new[] { "members", user.Id }, Clans.MemberEntry(user.Id, "soldier", time))), user.Id);
					Deliver(store, user, context, answer, Clans.Service("joinClanSuccess", new JsonObject { ["clanId"] = (string)clan["id"] }));
					return null;
				}
				case "leaveClan":
				{
					var clan = Member(store, user);
					Leave(store, clan, user.Id);
					Deliver(store, user, context, answer, Clans.Service("leaveClan", new JsonObject { ["clanId"] = (string)clan["id"] }));
					return null;
				}
				case "changeClanMemberRole":
				{
					var clan = Officer(store, user);
					var member = (string)args[0];
					if (clan["members"][member] == null)
						throw new Refused("dataError", "NotAMember");
					answer["clanChanges"] = new JsonArray(store.ClanChanged(clan, Clans.Change(clan, (new[] { "members", member, "role" }, (JsonNode)(string)args[1])), user.Id));
					Deliver(store, store.Find(member), null, null, Clans.Service("clanRoleChanged", new JsonObject { ["clanId"] = (string)clan["id"], ["role"] = (string)args[1] }));
					return null;
				}
				case "removeClanMember":
				{
					var clan = Officer(store, user);
					var member = (string)args[0];
					if (clan["members"][member] == null || member == user.Id)
						throw new Refused("dataError", "NotAMember");
					answer["clanChanges"] = new JsonArray(store.ClanChanged(clan, Clans.Change(clan, (new[] { "members", member }, (JsonNode)null)), user.Id));
					Deliver(store, store.Find(member), null, null, Clans.Service("leaveClan", new JsonObject { ["clanId"] = (string)clan["id"], ["kicked"] = true }));
					return null;
				}
				case "donateResources":
				{
					// The player pays by the rules (resources, donate exp, the day's donations); the clan gets the resources.
					var clan = Member(store, user);
					var resources = args[0].AsObject();
					Clans.Donate(context, resources, (bool)args[1]);
					var changes = resources.Select(pair => (new[] { "resources", pair.Key }, (JsonNode)(((int?)clan["resources"][pair.Key] ?? 0) + (int)pair.Value))).ToList();
					var log = (Store.Node(clan, "donateLogs", user.Id) as JsonObject)?.DeepClone().AsObject() ?? new JsonObject { ["resources"] = new JsonObject() };
					foreach (var pair in resources)
						log["resources"][pair.Key] = ((int?)log["resources"][pair.Key] ?? 0) + (int)pair.Value;
					changes.Add((new[] { "donateLogs", user.Id }, log));
					var count = (clan["members"][user.Id]["donateCount"] as JsonObject)?.DeepClone().AsObject() ?? new JsonObject();
					foreach (var pair in resources)
						count[pair.Key] = ((int?)count[pair.Key] ?? 0) + (int)pair.Value;
					changes.Add((new[] { "members", user.Id, "donateCount" }, count));
					answer["clanChanges"] = new JsonArray(store.ClanChanged(clan, Clans.Change(clan, changes.ToArray()), user.Id));
					store.Log(clan, new JsonObject { ["type"] = 3, ["userId"] = user.Id, ["time"] = time, ["resources"] = resources.DeepClone() });
					return null;
				}
				case "researchPerkPackNextGrade":
					return ResearchPerkPackNextGrade(store, user, context, answer, (string)args[0], (string)args[1], time);
				case "finalizeResearchPerkGrade":
					return FinalizeResearchPerkGrade(store, user, context, answer, time);
				case "speedupPerkResearch":
					return SpeedupPerkResearch(store, user, context, answer, (double)args[0], (bool)args[1]);
				case "collectFactoryResources":
					return CollectFactoryResources(store, user, context, answer, time);
				case "speedUpFactory":
					return SpeedUpFactory(store, user, context, answer, (int)args[0], (int)args[1], false);
				case "speedUpFactoryWithoutOverhead":
					return SpeedUpFactory(store, user, context, answer, (int)args[0], (int)args[1], true);
				case "registerIap":
					return Payments.RegisterIap(context, (string)args[0]);
				case "registerSubscription":
					return Payments.RegisterSubscription(context, (string)args[0], (string)args[1], time);
				case "checkPaymentStatus":
					Payments.CheckPaymentStatus(context, (string)args[0], time);
					return null;
				case "startCraft":
					context.modules.craft.startCraft((int)args[0], (string)args[1], (bool)args[2], time);
					return null;
				case "tickCraft":
					context.modules.craft.tickCraft((int)args[0], time);
					return null;
				case "collectCraft":
					context.modules.craft.collectCraft((int)args[0], (bool)args[1], time);
					return null;
				case "abortCraft":
					context.modules.craft.abortCraft((int)args[0], time);
					return null;
				case "resetLotteryWheel":
					return Lottery.Reset(context, (bool)args[0], (bool)args[1], (string)args[2], time);
				case "getLotteryWin":
					return Lottery.Win(context, (bool)args[0], (string)args[1], time);
				case "openChest":
					// ChestsModule.openChest(chestId, time): the chest taken from the inventory, its rewards rolled and given.
					return Node(context.modules.chests.openChest((string)args[0], time));
				case "updateOffers":
					UpdateOffers(context, (string)args[0], time);
					return null;
				case "updateClanChest":
					return UpdateClanChest(store, user, context, answer, time);
				case "buyCarrierMapItem":
				case "buyCarrierMapItemInSlot":
				case "upgradeCarrierMapItem":
				case "finishCarrierMapItemBuilding":
				case "abortCarrierMapItemBuilding":
				case "finishCarrierMapItemUpgrade":
				case "speedupClanMapItemState":
				case "moveCarrierMapItem":
				case "swapCarrierMapItems":
				case "placeCarrierHero":
				case "removeCarrierHero":
					return Carrier(store, user, context, answer, name, args, time);
				case "setHeroLocked":
				{
					// setHeroLocked(heroId, locked): the player's hero marked locked or not (the rules hold no such command).
					var heroPath = new Array(new object[] { "self", "heroes", ((int)args[0]).ToString() });
					if (context.storage._get(heroPath) == null)
						throw new Refused("dataError", "HeroNotFound");
					heroPath.push("locked");
					context.storage._set(heroPath, (bool)args[1]);
					return null;
				}
				case "collectClanChest":
					// Not computed here (the stand-in counts no clan chest points): nothing given.
					return new JsonArray();
				default:
					return ClanEvent(store, user, context, answer, name, args, time);
			}
		}

		/// <summary>createClan(name, desc, announcement, open, minLevel, minRating, logo, spendReal): a new
		/// clan with the sender as its leader, which the clan lists then hold; refused when the name is
		/// taken or the player cannot pay the defs' creationCost (tried by the rules on a copy of the
		/// state). The createClan service gives it to the player (the rules spend the cost there).</summary>
		private static JsonNode CreateClan(Store store, Rules rules, Store.User user, evtedor.Context context, JsonObject answer, JsonArray args, double time)
		{
			var name = (string)args[0];
			if (store.Clans.Values.Any(c => string.Equals((string)c["name"], name, StringComparison.OrdinalIgnoreCase)))
				throw new Refused("invalidClanInformation", "clan name exists");
			if (ClanOf(store, user) != null)
				throw new Refused("dataError", "PermissionDenied");
			var trial = rules.Open(Rules.State(context), new JsonArray());
			trial.modules.player.spendResources(trial.defs._get(new Array(new object[] { "clan", "creationCost" })), evtedor.ResourceChangeReason.ClanCreate, (bool)args[7], null);

			var clan = Clans.New(store.NewClanId(), name, (string)args[1], (string)args[2], (bool)args[3], (int)args[4], (int)args[5], (int)args[6], user.Id, time);
			store.Clans[(string)clan["id"]] = clan;
			Deliver(store, user, context, answer, Clans.Service("createClan", new JsonObject { ["result"] = new JsonObject { ["clan"] = Store.View(clan), ["spendReal"] = (bool)args[7] } }));
			return Store.View(clan);
		}

		/// <summary>researchPerkPackNextGrade(treeId, packId): the clan researches the pack's next grade (defs
		/// clanPerksTrees, read by the rules' ClanPerksModule) for the grade's researchTime; refused while a research
		/// runs, past the pack's last grade, and for a pack the rules say is not available (its prefPackIds not researched).</summary>
		private static JsonNode ResearchPerkPackNextGrade(Store store, Store.User user, evtedor.Context context, JsonObject answer, string treeId, string packId, double time)
		{
			var clan = Member(store, user);
			if (clan["perkGradeResearch"] != null)
				throw new Refused("dataError", "ResearchInProgress");
			var gradeIndex = ((int?)Store.Node(clan, "perksTrees", treeId, packId) ?? -1) + 1;
			var grade = context.modules.clanPerks.getGrade(treeId, packId, gradeIndex);
			if (grade == null || !context.modules.clanPerks.isPackAvailable(treeId, packId, true))
				throw new Refused("dataError", "PerkNotAvailable");
			var research = new JsonObject
			{
				["treeId"] = treeId,
				["packId"] = packId,
				["gradeIndex"] = gradeIndex,
				["endTime"] = time + haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(grade, "researchTime")),
			};
			answer["clanChanges"] = new JsonArray(store.ClanChanged(clan, Clans.Change(clan, (new[] { "perkGradeResearch" }, research)), user.Id));
			return null;
		}

		/// <summary>finalizeResearchPerkGrade(), which members send at the research's endTime: the grade researched
		/// is the clan's (its perksTrees) and, by the addClanPerk service, each member's; refused before the
		/// endTime, nothing when another member's has already finished it.</summary>
		private static JsonNode FinalizeResearchPerkGrade(Store store, Store.User user, evtedor.Context context, JsonObject answer, double time)
		{
			var clan = Member(store, user);
			var research = clan["perkGradeResearch"];
			if (research == null)
				return null;
			if (time < (double)research["endTime"])
				throw new Refused("dataError", "ResearchNotFinished");
			var treeId = (string)research["treeId"];
			var tree = (JsonObject)(Store.Node(clan, "perksTrees", treeId)?.DeepClone() ?? new JsonObject());
			tree[(string)research["packId"]] = (int)research["gradeIndex"];
			var perk = new JsonObject { ["treeId"] = treeId, ["packId"] = (string)research["packId"], ["gradeIndex"] = (int)research["gradeIndex"] };
			answer["clanChanges"] = new JsonArray(store.ClanChanged(clan, Clans.Change(clan, (new[] { "perkGradeResearch" }, (JsonNode)null), (new[] { "perksTrees", treeId }, tree)), user.Id));
			foreach (var member in clan["members"].AsObject().Select(m => m.Key).ToList())
			{
				if (member == user.Id)
					Deliver(store, user, context, answer, Clans.Service("addClanPerk", perk.DeepClone()));
				else
					Deliver(store, store.Find(member), null, null, Clans.Service("addClanPerk", perk.DeepClone()));
			}
			return null;
		}

		/// <summary>speedupPerkResearch(speedupValue, useFreeSpeedUp): the running research ends speedupValue ms
		/// sooner, for the gems the rules price it at (ResourceExchangeModule.exchangeTime of the value against the
		/// grade's researchTime, "clansSpeedups", as the client's cost shows it), which the rules take from the player;
		/// refused with no research running, for a free speedup (the stand-in keeps no free speedups of a clan), and
		/// when the player lacks the gems.</summary>
		private static JsonNode SpeedupPerkResearch(Store store, Store.User user, evtedor.Context context, JsonObject answer, double speedupValue, bool free)
		{
			var clan = Member(store, user);
			var research = clan["perkGradeResearch"] as JsonObject;
			if (research == null)
				throw new Refused("dataError", "NoResearch");
			if (free)
				throw new Refused("dataError", "NoFreeSpeedUps");
			var grade = context.modules.clanPerks.getGrade((string)research["treeId"], (string)research["packId"], (int)research["gradeIndex"]);
			var cost = context.modules.resourceExchange.exchangeTime(speedupValue, haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(grade, "researchTime")), "clansSpeedups");
			context.modules.player.spendResources(haxe.Json.parse(new JsonObject { ["real"] = cost }.ToJsonString()), evtedor.ResourceChangeReason.ClanPerkResearchSpeedup, false, null);
			var sped = (JsonObject)research.DeepClone();
			sped["endTime"] = (double)research["endTime"] - speedupValue;
			answer["clanChanges"] = new JsonArray(store.ClanChanged(clan, Clans.Change(clan, (new[] { "perkGradeResearch" }, sped)), user.Id));
			return null;
		}

		/// <summary>updateClanChest(): the clan's chest for the current period (defs clanChest: offset, period, duration,
		/// counted in the clan's tzOffset as the client's ClanChestModel counts it), with no points yet, when the clan
		/// has none or the one it has is of an earlier period; nothing otherwise.</summary>
		private static JsonNode UpdateClanChest(Store store, Store.User user, evtedor.Context context, JsonObject answer, double time)
		{
			var clan = Member(store, user);
			var offset = (double?)clan["tzOffset"] ?? 0;
			var defs = context.defs._get(new Array(new object[] { "clanChest" }));
			var eventOffset = haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(defs, "offset"));
			var period = haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(defs, "period"));
			var duration = haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(defs, "duration"));
			var startTime = context.modules.timeZone.getPeriodStartTime(context.modules.timeZone.getPeriodNumber(time, offset, eventOffset, period), offset, eventOffset, period);
			if (clan["clanChest"] != null && (double)clan["clanChest"]["startTime"] >= startTime)
				return null;
			var chest = new JsonObject
			{
				["startTime"] = startTime,
				["endTime"] = startTime + duration,
				["offset"] = eventOffset,
				["period"] = period,
				["duration"] = duration,
				["points"] = 0,
				["members"] = new JsonObject(),
			};
			answer["clanChanges"] = new JsonArray(store.ClanChanged(clan, Clans.Change(clan, (new[] { "clanChest" }, chest)), user.Id));
			return null;
		}

		/// <summary>updateOffers(platform): the global offers of the defs (offerSettings.global.globalOffers, those
		/// of every platform or of the player's), each made by the rules' global offer generator once its slot is
		/// free, for the time its activity runs.</summary>
		private static void UpdateOffers(evtedor.Context context, string platform, double time)
		{
			var offers = context.modules.offers;
			var globalOffers = (Array)context.defs._get(new Array(new object[] { "offerSettings", "global", "globalOffers" }));
			for (var i = 0; i < globalOffers.length; i++)
			{
				var entryPlatform = haxe.root.Reflect.field(globalOffers.__get(i), "platform");
				if ((entryPlatform != null && (string)entryPlatform != platform) || !offers.isOfferTypeSlotAvailable("global", time))
					continue;
				offers.globalGenerator.globalOfferIndex = i;
				offers.globalGenerator.createOffer(null, offers.getUserPaymentStatus(time), time);
			}
		}

		/// <summary>A service for the user: in the answer (when it goes to the user now), kept until the rules use
		/// it, and queued in the rules' context that will use it.</summary>
		public static void Deliver(Store store, Store.User user, evtedor.Context context, JsonObject answer, JsonObject service)
		{
			if (user == null)
				return;
			if (answer != null)
			{
				if (answer["services"] == null)
					answer["services"] = new JsonArray();
				answer["services"].AsArray().Add(service.DeepClone());
			}
			user.Services.Add(service.DeepClone());
			if (context != null)
				context.addServices((Array)haxe.Json.parse(new JsonArray(service.DeepClone()).ToJsonString()));
		}

		private static JsonObject Find(Store store, string clanId)
		{
			JsonObject clan;
			if (clanId == null || !store.Clans.TryGetValue(clanId, out clan))
				throw new Refused("dataError", "no clan " + clanId);
			return clan;
		}

		private static JsonObject ClanOf(Store store, Store.User user)
		{
			JsonObject clan;
			var clanId = (string)Store.Node(user.State, "self", "clanId");
			return clanId != null && store.Clans.TryGetValue(clanId, out clan) && clan["members"][user.Id] != null ? clan : null;
		}

		private static JsonObject Member(Store store, Store.User user)
		{
			var clan = ClanOf(store, user);
			if (clan == null)
				throw new Refused("dataError", "NotAMember");
			return clan;
		}

		/// <summary>The clan of a leader or officer.</summary>
		private static JsonObject Officer(Store store, Store.User user)
		{
			var clan = Member(store, user);
			var role = (string)clan["members"][user.Id]["role"];
			if (role != "leader" && role != "officer")
				throw new Refused("dataError", "PermissionDenied");
			return clan;
		}

		/// <summary>The member goes; a leader's clan passes to the member longest in it, and a clan left empty goes.</summary>
		private static void Leave(Store store, JsonObject clan, string userId)
		{
			var wasLeader = (string)clan["members"][userId]["role"] == "leader";
			store.ClanChanged(clan, Clans.Change(clan, (new[] { "members", userId }, (JsonNode)null)), userId);
			var next = clan["members"].AsObject().OrderBy(m => (double?)m.Value["creationTime"] ?? 0).Select(m => m.Key).FirstOrDefault();
			if (next == null)
				store.Clans.Remove((string)clan["id"]);
			else if (wasLeader)
				store.ClanChanged(clan, Clans.Change(clan, (new[] { "members", next, "role" }, (JsonNode)"leader")), userId);
		}
	}
}
