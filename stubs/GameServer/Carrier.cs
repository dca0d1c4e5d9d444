// The game server's stand-in: the commands of the clan's base (the carrier), run by the rules' MapStorage on the kept clan's map, paid from the clan's resources (its speed-ups from the player's gems), answered as clanChanges.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Array = haxe.root.Array;

namespace GameServer
{
	internal static partial class Commands
	{
		/// <summary>
		/// The clan's map as the rules' MapStorage works on it: placement, limits (the clan headquarters level's
		/// mapItemsAmount), builders (the map's builders), states and levels as the rules count them on the player's map.
		/// Each write is kept as a change of the clan at ["map", ...path]; the clan itself is changed only once the rules
		/// took the command.
		/// </summary>
		private sealed class ClanMap : evtedor.MapStorage
		{
			private readonly object _root;
			private int _exp;
			public readonly List<(string[] path, JsonNode value)> Changes = new List<(string[] path, JsonNode value)>();

			public ClanMap(evtedor.Context context, JsonObject clan) : base(context.defs)
			{
				_root = haxe.Json.parse(clan["map"].ToJsonString());
				_exp = (int?)clan["exp"] ?? 0;
			}

			public override object getRoot()
			{
				return _root;
			}

			public override void _set(Array path, object value)
			{
				var node = _root;
				for (var i = 0; i < path.length - 1; i++)
				{
					var next = haxe.root.Reflect.field(node, haxe.lang.Runtime.toString(path.__get(i)));
					if (next == null)
					{
						next = haxe.Json.parse("{}");
						haxe.root.Reflect.setField(node, haxe.lang.Runtime.toString(path.__get(i)), next);
					}
					node = next;
				}
				haxe.root.Reflect.setField(node, haxe.lang.Runtime.toString(path.__get(path.length - 1)), value);
				Changes.Add((Path(path), Node(value)));
			}

			public override void _delete(Array path)
			{
				var node = _root;
				for (var i = 0; i < path.length - 1 && node != null; i++)
					node = haxe.root.Reflect.field(node, haxe.lang.Runtime.toString(path.__get(i)));
				if (node != null)
					haxe.root.Reflect.deleteField(node, haxe.lang.Runtime.toString(path.__get(path.length - 1)));
				Changes.Add((Path(path), null));
			}

			private static string[] Path(Array path)
			{
				var list = new List<string> { "map" };
				for (var i = 0; i < path.length; i++)
					list.Add(haxe.lang.Runtime.toString(path.__get(i)));
				return list.ToArray();
			}

			/// <summary>The clan headquarters' level (defs mapItems.clanHeadquarters.levels), whose mapItemsAmount limits the clan's items.</summary>
			public override object getHeadquartersLevel()
			{
				var hq = Item(i => (string)defs._get(new Array(new object[] { "mapItems", haxe.lang.Runtime.toString(haxe.root.Reflect.field(i, "defId")), "type" })) == "clanHeadquarters");
				if (hq == null)
					return null;
				var levels = (Array)defs._get(new Array(new object[] { "mapItems", haxe.lang.Runtime.toString(haxe.root.Reflect.field(hq, "defId")), "levels" }));
				return levels.__get(haxe.lang.Runtime.toInt(haxe.root.Reflect.field(hq, "level")));
			}

			/// <summary>The upgrade done: the level's upgrade exp to the clan, idle, a level up.</summary>
			public override void completeUpgradeItem(double time, object mapItem)
			{
				_exp += haxe.lang.Runtime.toInt(defs._get(new Array(new object[] { "mapItems", haxe.lang.Runtime.toString(haxe.root.Reflect.field(mapItem, "defId")), "levels", haxe.lang.Runtime.toInt(haxe.root.Reflect.field(mapItem, "level")), "upgrade", "exp" })));
				Changes.Add((new[] { "exp" }, (JsonNode)_exp));
				setMapItemState(mapItem, haxe.Json.parse(new JsonObject { ["stateId"] = "idle", ["startTime"] = time, ["endTime"] = 0 }.ToJsonString()));
				changeItemLevel(haxe.lang.Runtime.toInt(haxe.root.Reflect.field(mapItem, "itemId")), haxe.lang.Runtime.toInt(haxe.root.Reflect.field(mapItem, "level")) + 1);
			}

			/// <summary>The first item that matches, or null.</summary>
			public object Item(Func<object, bool> match)
			{
				var items = haxe.root.Reflect.field(_root, "items");
				var keys = haxe.root.Reflect.fields(items);
				for (var i = 0; i < keys.length; i++)
				{
					var item = haxe.root.Reflect.field(items, haxe.lang.Runtime.toString(keys.__get(i)));
					if (match(item))
						return item;
				}
				return null;
			}

			public object Item(int itemId)
			{
				return haxe.root.Reflect.field(haxe.root.Reflect.field(_root, "items"), itemId.ToString());
			}
		}

		/// <summary>A handler the rules' MapStorage calls back (its cost, restriction and collect handlers).</summary>
		private sealed class Handler : haxe.lang.Function
		{
			private readonly Action<object[]> _action;

			public Handler(Action<object[]> action) : base(-1, 0)
			{
				_action = action;
			}

			public override object __hx_invokeDynamic(object[] dynargs)
			{
				_action(dynargs);
				return null;
			}

			public override object __hx_invoke1_o(double f1, object d1)
			{
				return __hx_invokeDynamic(new[] { Arg(f1, d1) });
			}

			public override object __hx_invoke2_o(double f1, object d1, double f2, object d2)
			{
				return __hx_invokeDynamic(new[] { Arg(f1, d1), Arg(f2, d2) });
			}

			private static object Arg(double f, object d)
			{
				return d == haxe.lang.Runtime.undefined ? f : d;
			}
		}

		/// <summary>The "result" of a carrier command: null (the client reads the clanChanges).</summary>
		private static JsonNode Carrier(Store store, Store.User user, evtedor.Context context, JsonObject answer, string name, JsonArray args, double time)
		{
			switch (name)
			{
				case "buyCarrierMapItem":
					BuyCarrierMapItem(store, user, context, answer, (string)args[0], (int)args[1], (int)args[2], null, time);
					break;
				case "buyCarrierMapItemInSlot":
					BuyCarrierMapItem(store, user, context, answer, (string)args[0], 0, 0, (string)args[1], time);
					break;
				case "upgradeCarrierMapItem":
					UpgradeCarrierMapItem(store, user, context, answer, (int)args[0], (bool)args[1], time);
					break;
				case "finishCarrierMapItemBuilding":
				case "finishCarrierMapItemUpgrade":
				case "abortCarrierMapItemBuilding":
					FinishCarrierMapItem(store, user, context, answer, name, (int)args[0], time);
					break;
				case "speedupClanMapItemState":
					SpeedupClanMapItemState(store, user, context, answer, (int)args[0], (double)args[1], (bool)args[2]);
					break;
				case "moveCarrierMapItem":
				{
					var clan = Officer(store, user);
					var map = new ClanMap(context, clan);
					map.moveItem((int)args[0], (int)args[1], (int)args[2]);
					Changed(store, user, answer, clan, map.Changes);
					break;
				}
				case "swapCarrierMapItems":
				{
					var clan = Officer(store, user);
					var map = new ClanMap(context, clan);
					map.swapItems((int)args[0], (int)args[1], (int)args[2], (int)args[3], (int)args[4], (int)args[5]);
					Changed(store, user, answer, clan, map.Changes);
					break;
				}
				case "placeCarrierHero":
					PlaceCarrierHero(store, user, context, answer, (int)args[0], (int)args[1], (int)args[2], time);
					break;
				case "removeCarrierHero":
					RemoveCarrierHero(store, user, context, answer, (int)args[0]);
					break;
			}
			return null;
		}

		/// <summary>The clan changed (the rules' writes to its map, and any more), answered and sent to its other members.</summary>
		private static void Changed(Store store, Store.User user, JsonObject answer, JsonObject clan, List<(string[] path, JsonNode value)> changes)
		{
			answer["clanChanges"] = new JsonArray(store.ClanChanged(clan, Clans.Change(clan, changes.ToArray()), user.Id));
		}

		/// <summary>Spends the cost from the clan's resources, as changes of the clan; refused when the clan lacks any of it.</summary>
		private static void SpendClanResources(JsonObject clan, object cost, List<(string[] path, JsonNode value)> changes)
		{
			foreach (var pair in Node(cost).AsObject())
			{
				var has = (int?)clan["resources"][pair.Key] ?? 0;
				if (has < (int)pair.Value)
					throw new Refused("dataError", "NotEnoughResources");
				changes.Add((new[] { "resources", pair.Key }, (JsonNode)(has - (int)pair.Value)));
			}
		}

		/// <summary>The rules' cost handler for the clan's map: the clan pays the cost; an instant one's time is the player's
		/// gems (exchangeTime of the duration, "clansSpeedups").</summary>
		private static Handler SpendHandler(JsonObject clan, evtedor.Context context, List<(string[] path, JsonNode value)> changes)
		{
			return new Handler(a =>
			{
				SpendClanResources(clan, a[1], changes);
				if (haxe.lang.Runtime.toBool(a[4]))
				{
					var duration = haxe.lang.Runtime.toDouble(a[3]);
					var real = context.modules.resourceExchange.exchangeTime(duration, duration, "clansSpeedups");
					context.modules.player.spendResources(haxe.Json.parse(new JsonObject { ["real"] = real }.ToJsonString()), (evtedor.ResourceChangeReason)a[2], false, null);
				}
			});
		}

		/// <summary>An item's restriction on the clan's map: its headquarterLevel, against the clan headquarters' level.</summary>
		private static Handler RestrictionHandler(JsonObject clan)
		{
			return new Handler(a =>
			{
				var level = haxe.root.Reflect.field(a[0], "headquarterLevel");
				var hq = clan["map"]["items"].AsObject().Select(i => i.Value).FirstOrDefault(i => (string)i["defId"] == "clanHeadquarters");
				if (level != null && ((int?)hq?["level"] ?? 0) < haxe.lang.Runtime.toInt(level))
					throw new Refused("dataError", "Restriction");
			});
		}

		/// <summary>buyCarrierMapItem(defId, x, y) / buyCarrierMapItemInSlot(defId, slotId): a leader's or officer's purchase
		/// from the clan market, placed by the rules (MapStorage.createItem: room, builders, the headquarters' limit), paid
		/// from the clan's resources (the def's buildCost); refused when the clan lacks them.</summary>
		private static void BuyCarrierMapItem(Store store, Store.User user, evtedor.Context context, JsonObject answer, string defId, int x, int y, string slotId, double time)
		{
			var clan = Officer(store, user);
			var map = new ClanMap(context, clan);
			var paid = new List<(string[] path, JsonNode value)>();
			var cost = context.defs._get(new Array(new object[] { "mapItems", defId, "buildCost" }));
			map.createItem(time, defId, x, y, cost, false, SpendHandler(clan, context, paid), RestrictionHandler(clan), 0, 0, slotId);
			Changed(store, user, answer, clan, paid.Concat(map.Changes).ToList());
		}

		/// <summary>upgradeCarrierMapItem(itemId, instantly): the item's upgrade (MapStorage.setUpgradeState: a free builder,
		/// the level's upgrade), paid from the clan's resources; refused when the clan lacks them or has no free builder.</summary>
		private static void UpgradeCarrierMapItem(Store store, Store.User user, evtedor.Context context, JsonObject answer, int itemId, bool instantly, double time)
		{
			var clan = Officer(store, user);
			var map = new ClanMap(context, clan);
			var paid = new List<(string[] path, JsonNode value)>();
			map.setUpgradeState(time, itemId, instantly, false, SpendHandler(clan, context, paid), new Handler(a => { }), RestrictionHandler(clan));
			Changed(store, user, answer, clan, paid.Concat(map.Changes).ToList());
		}

		/// <summary>finishCarrierMapItemBuilding / finishCarrierMapItemUpgrade(itemId), which members send at the state's
		/// endTime: idle (a level up for an upgrade); refused before it. abortCarrierMapItemBuilding(itemId): a leader's or
		/// officer's abort of a build before its end, which takes the item (MapStorage.abortCreateItem) and gives the clan back
		/// its buildCost times the defs' actionMultipliers.abortRefund.mapItemBuildAbort.</summary>
		private static void FinishCarrierMapItem(Store store, Store.User user, evtedor.Context context, JsonObject answer, string name, int itemId, double time)
		{
			var clan = name == "abortCarrierMapItemBuilding" ? Officer(store, user) : Member(store, user);
			var map = new ClanMap(context, clan);
			var item = map.Item(itemId);
			if (item == null)
				throw new Refused("dataError", "NoItem");
			var refund = new List<(string[] path, JsonNode value)>();
			if (name == "finishCarrierMapItemBuilding")
			{
				map.finishCreateItem(time, itemId, false);
			}
			else if (name == "finishCarrierMapItemUpgrade")
			{
				var state = haxe.root.Reflect.field(item, "state");
				if (haxe.lang.Runtime.toString(haxe.root.Reflect.field(state, "stateId")) != "upgrade")
					throw new Refused("dataError", "NotInUpgrade");
				if (haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(state, "endTime")) > time)
					throw new Refused("dataError", "WrongTime");
				map.completeUpgradeItem(haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(state, "endTime")), item);
			}
			else
			{
				var defId = haxe.lang.Runtime.toString(haxe.root.Reflect.field(item, "defId"));
				map.abortCreateItem(time, itemId);
				var multiplier = (double?)Store.Node(Node(context.defs._get(new Array(new object[] { "actionMultipliers" }))), "abortRefund", "mapItemBuildAbort") ?? 0;
				foreach (var pair in Node(context.defs._get(new Array(new object[] { "mapItems", defId, "buildCost" }))).AsObject())
					refund.Add((new[] { "resources", pair.Key }, (JsonNode)(((int?)clan["resources"][pair.Key] ?? 0) + (int)((int)pair.Value * multiplier))));
			}
			Changed(store, user, answer, clan, map.Changes.Concat(refund).ToList());
		}

		/// <summary>speedupClanMapItemState(itemId, speedupValue, useFreeSpeedUp): a member's speed-up of a build or upgrade,
		/// its endTime speedupValue ms sooner (MapStorage.speedupState), for the gems the rules price it at
		/// (ResourceExchangeModule.exchangeTime against the whole duration, "clansSpeedups", as the client's cost shows it),
		/// taken from the player; refused for a free speed-up (the stand-in keeps no free speed-ups of a clan), and when the
		/// player lacks the gems. The client finishes the state at its new end.</summary>
		private static void SpeedupClanMapItemState(Store store, Store.User user, evtedor.Context context, JsonObject answer, int itemId, double speedupValue, bool free)
		{
			var clan = Member(store, user);
			if (free)
				throw new Refused("dataError", "NoFreeSpeedUps");
			var map = new ClanMap(context, clan);
			var item = map.Item(itemId);
			if (item == null)
				throw new Refused("dataError", "NoItem");
			var defId = haxe.lang.Runtime.toString(haxe.root.Reflect.field(item, "defId"));
			var building = haxe.lang.Runtime.toString(haxe.root.Reflect.field(haxe.root.Reflect.field(item, "state"), "stateId")) == "building";
			var duration = building
				? haxe.lang.Runtime.toDouble(context.defs._get(new Array(new object[] { "mapItems", defId, "buildDuration" })))
				: haxe.lang.Runtime.toDouble(context.defs._get(new Array(new object[] { "mapItems", defId, "levels", haxe.lang.Runtime.toInt(haxe.root.Reflect.field(item, "level")), "upgrade", "duration" })));
			map.speedupState(itemId, speedupValue);
			var cost = context.modules.resourceExchange.exchangeTime(speedupValue, duration, "clansSpeedups");
			context.modules.player.spendResources(haxe.Json.parse(new JsonObject { ["real"] = cost }.ToJsonString()),
				building ? evtedor.ResourceChangeReason.ClanMapItemBuildSpeedup(defId) : evtedor.ResourceChangeReason.ClanMapItemUpgradeSpeedup(defId), false, null);
			Changed(store, user, answer, clan, map.Changes);
		}

		/// <summary>placeCarrierHero(heroId, x, y): the member's own hero, not placed elsewhere, on the clan's map (a heroPlace
		/// by MapStorage.createHeroPlace, its ownerId the member): the clan's heroes hold it under the member's id, on the
		/// clan's map; the player's hero has its mapItemId (no mapId: the carrier's). Refused for a second hero of the member,
		/// and for a hero placed elsewhere.</summary>
		private static void PlaceCarrierHero(Store store, Store.User user, evtedor.Context context, JsonObject answer, int heroId, int x, int y, double time)
		{
			var clan = Member(store, user);
			if (clan["heroes"]?[user.Id] != null)
				throw new Refused("dataError", "HeroPlaced");
			var heroPath = new Array(new object[] { "self", "heroes", heroId.ToString() });
			var hero = context.storage._get(heroPath);
			if (hero == null || haxe.root.Reflect.field(hero, "mapItemId") != null)
				throw new Refused("dataError", "HeroNotFree");
			var map = new ClanMap(context, clan);
			var itemId = map.getNextItemId();
			map.createHeroPlace(time, itemId, heroId, x, y, user.Id);
			context.storage._set(new Array(new object[] { "self", "heroes", heroId.ToString(), "mapItemId" }), itemId);
			context.storage._set(new Array(new object[] { "self", "heroes", heroId.ToString(), "placeTime" }), time);
			var copy = Node(context.storage._get(heroPath)).AsObject();
			copy["mapId"] = (string)clan["map"]["id"];
			// The hero first, then its place (whose model takes the hero); a clan without heroes gets them whole.
			var placed = clan["heroes"] == null ? (new[] { "heroes" }, (JsonNode)new JsonObject { [user.Id] = copy }) : (new[] { "heroes", user.Id }, (JsonNode)copy);
			map.Changes.Insert(0, placed);
			Changed(store, user, answer, clan, map.Changes);
		}

		/// <summary>removeCarrierHero(itemId): the hero's place taken from the clan's map and its hero from the clan's heroes,
		/// by its owner or a leader or officer; the owner's hero is free again by the removeHeroFromCarrier service.</summary>
		private static void RemoveCarrierHero(Store store, Store.User user, evtedor.Context context, JsonObject answer, int itemId)
		{
			var clan = Member(store, user);
			var place = clan["map"]["items"][itemId.ToString()];
			if (place == null || (string)place["defId"] != "heroPlace")
				throw new Refused("dataError", "NoItem");
			var owner = (string)place["ownerId"];
			var heroId = (int)place["heroId"];
			if (owner != user.Id)
				Officer(store, user);
			var map = new ClanMap(context, clan);
			map.deleteItem(itemId);
			map.Changes.Add((new[] { "heroes", owner }, null));
			Changed(store, user, answer, clan, map.Changes);
			var service = Clans.Service("removeHeroFromCarrier", new JsonObject { ["heroId"] = heroId });
			if (owner == user.Id)
				Deliver(store, user, context, answer, service);
			else
				Deliver(store, store.Find(owner), null, null, service);
		}
	}
}
