// The game server's stand-in: its users (auth keys, links, sessions, states) and clans, in memory and optionally in dataFolder/users.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	internal sealed class Store
	{
		public sealed class User
		{
			public string Id;
			public string AuthKey;
			public Dictionary<string, string> Links = new Dictionary<string, string>();
			public JsonObject State;
			/// <summary>The rules run on State, opened at the user's first batch after an init (not saved).</summary>
			public evtedor.Context Context;
			/// <summary>The service results waiting for the client (each {id, type, data}), sent with init.</summary>
			public JsonArray Services = new JsonArray();
			/// <summary>Changes of the user's clan made by other members since the user's init, sent with the next answer (not saved).</summary>
			public JsonArray ClanChanges = new JsonArray();
			/// <summary>The maps of the mines the user captured, by map id, as the rules left them (the user their owner).</summary>
			public Dictionary<string, JsonObject> Mines = new Dictionary<string, JsonObject>();
		}

		private readonly Dictionary<string, User> _users = new Dictionary<string, User>();
		private readonly Dictionary<string, User> _sessions = new Dictionary<string, User>();
		private readonly string _newPlayerState;
		private readonly string _file;
		private int _lastId;

		public readonly Dictionary<string, JsonObject> Clans = new Dictionary<string, JsonObject>();

		/// <summary>The battles' replays by battle id (userId_startTime), as the rules wrote them.</summary>
		public readonly Dictionary<string, string> Replays = new Dictionary<string, string>();

		private readonly string _welcomeMessage;

		/// <param name="clans">Other players' clans, each with its leader's name: the stand-in makes the leader a user
		/// and the clan theirs, unless the saved users hold them already.</param>
		public Store(string newPlayerState, string welcomeMessage, string clans, string dataFolder)
		{
			_newPlayerState = newPlayerState;
			_welcomeMessage = welcomeMessage;
			if (dataFolder != null)
			{
				Directory.CreateDirectory(dataFolder);
				_file = Path.Combine(dataFolder, "users.json");
			}
			if (_file == null || !File.Exists(_file))
			{
				foreach (var c in JsonNode.Parse(clans).AsArray())
				{
					var leader = Register();
					StartSession(leader);
					leader.Services.Clear();
					var clan = GameServer.Clans.New(NewClanId(), (string)c["name"], (string)c["description"], (string)c["announcement"], (bool)c["open"],
						(int)c["minLevel"], (int)c["minRating"], (int)c["logo"], leader.Id, (long)leader.State["self"]["registerDate"]);
					Clans[(string)clan["id"]] = clan;
					leader.State["self"]["player"]["name"] = (string)c["leader"];
					leader.State["self"]["clanId"] = (string)clan["id"];
					leader.State["self"]["clanRole"] = "leader";
				}
				_sessions.Clear();
				Save();
				return;
			}

			var saved = JsonNode.Parse(File.ReadAllText(_file)).AsObject();
			_lastId = (int)saved["lastId"];
			foreach (var u in saved["users"].AsArray())
			{
				var user = new User { Id = (string)u["id"], AuthKey = (string)u["authKey"], State = (JsonObject)u["state"]?.DeepClone() };
				if (u["services"] is JsonArray services)
					user.Services = (JsonArray)services.DeepClone();
				foreach (var mine in u["mines"]?.AsObject() ?? new JsonObject())
					user.Mines[mine.Key] = (JsonObject)mine.Value.DeepClone();
				foreach (var link in u["links"].AsObject())
					user.Links[link.Key] = (string)link.Value;
				_users[user.Id] = user;
			}
			foreach (var clan in saved["clans"].AsObject())
				Clans[clan.Key] = (JsonObject)clan.Value.DeepClone();
			if (saved["replays"] is JsonObject replays)
			{
				foreach (var replay in replays)
					Replays[replay.Key] = (string)replay.Value;
			}
		}

		public IEnumerable<User> Users
		{
			get { return _users.Values; }
		}

		public User Find(string userId)
		{
			User user;
			return userId != null && _users.TryGetValue(userId, out user) ? user : null;
		}

		/// <summary>The user of that id; one the client knows from an earlier run and this run does not is taken in as new.</summary>
		public User Get(string userId)
		{
			var user = Find(userId);
			if (user == null)
			{
				_users[userId] = user = new User { Id = userId, AuthKey = "" };
				Save();
			}
			return user;
		}

		public User FindByLink(string linkCode, string linkId)
		{
			return _users.Values.FirstOrDefault(u => linkCode != null && u.Links.TryGetValue(linkCode, out var id) && id == linkId);
		}

		public User Register()
		{
			do
				_lastId++;
			while (_users.ContainsKey(_lastId.ToString()));
			var user = new User { Id = _lastId.ToString(), AuthKey = Guid.NewGuid().ToString("N") };
			_users[user.Id] = user;
			Save();
			return user;
		}

		/// <summary>Links the account; a link held by another account moves to this one.</summary>
		public void Link(User user, string linkCode, string linkId)
		{
			var holder = FindByLink(linkCode, linkId);
			if (holder != null)
				holder.Links.Remove(linkCode);
			user.Links[linkCode] = linkId;
			Save();
		}

		/// <summary>A new session for the user, who gets a new player's state the first time, and the
		/// welcome message (with its reward) through the inbox service.</summary>
		public string StartSession(User user)
		{
			if (user.State == null)
			{
				var state = JsonNode.Parse(_newPlayerState).AsObject();
				var mapId = "m" + user.Id;
				state["self"]["userId"] = user.Id;
				state["self"]["primaryMap"] = mapId;
				state["self"]["registerDate"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				state["map"]["id"] = mapId;
				state["map"]["owner"] = user.Id;
				user.State = state;
				var message = JsonNode.Parse(_welcomeMessage).AsObject();
				message["time"] = state["self"]["registerDate"].DeepClone();
				user.Services.Add(new JsonObject { ["id"] = "inbox-" + user.Id, ["type"] = "inbox", ["data"] = message });
				Save();
			}

			var sessionId = Guid.NewGuid().ToString("N");
			_sessions[sessionId] = user;
			return sessionId;
		}

		public User BySession(string sessionId)
		{
			User user;
			return sessionId != null && _sessions.TryGetValue(sessionId, out user) ? user : null;
		}

		/// <summary>Keeps the last command id the client reported, as its state holds it.</summary>
		public void Reported(User user, int commandId)
		{
			var options = user == null || user.State == null ? null : user.State["self"]["options"] as JsonObject;
			if (options == null || ((int?)options["lastCommandId"] ?? 0) >= commandId)
				return;
			options["lastCommandId"] = commandId;
			Save();
		}

		/// <summary>
		/// The state for a switch to mapId: the user's own ("-1" or the primary map), the map of a
		/// mine the user holds (a cell of the user's with that playerMapId) with the user as its owner,
		/// another user's map with its owner, an NPC base's map from the defs (maps, with its npcId; the
		/// owner named by npcBases), or an empty map of that id.
		/// </summary>
		public JsonObject MapState(User user, string mapId, JsonObject defs)
		{
			if (user != null && user.State != null && (mapId == "-1" || mapId == (string)Node(user.State, "self", "primaryMap")))
				return (JsonObject)user.State.DeepClone();

			var other = _users.Values.FirstOrDefault(u => u.State != null && (string)Node(u.State, "self", "primaryMap") == mapId);
			if (user != null && user.Mines.ContainsKey(mapId) && (Node(user.State, "self", "globalMap", "openCells")?.AsObject() ?? new JsonObject())
				.Any(c => (string)c.Value["playerMapId"] == mapId && (string)c.Value["playerId"] == user.Id))
				other = user;
			JsonObject map;
			var owner = new JsonObject();
			if (other != null)
			{
				map = (JsonObject)(other == user ? user.Mines[mapId] : other.State["map"]).DeepClone();
				foreach (var field in new[] { "userId", "player", "heroes", "statues", "baseSkin", "clanPerksTrees", "clanId" })
				{
					var value = Node(other.State, "self", field);
					if (value != null)
						owner[field] = value.DeepClone();
				}
			}
			else if (Node(defs, "maps", mapId) is JsonObject npcMap)
			{
				map = (JsonObject)npcMap.DeepClone();
				map["id"] = mapId;
				var npcBase = Node(defs, "npcBases", (string)map["npcId"] ?? mapId);
				owner["player"] = new JsonObject { ["name"] = npcBase?["name"]?.DeepClone() ?? mapId, ["level"] = npcBase?["level"]?.DeepClone() };
			}
			else
			{
				map = (JsonObject)JsonNode.Parse(_newPlayerState)["map"].DeepClone();
				map["id"] = mapId;
				map["owner"] = mapId;
				map["items"] = new JsonObject();
				owner["player"] = new JsonObject { ["name"] = mapId };
			}
			return new JsonObject { ["owner"] = owner, ["map"] = map };
		}

		/// <summary>What playerInfo, rating and privateInfo tell of a user.</summary>
		public JsonObject Info(User user)
		{
			var links = new JsonObject();
			foreach (var link in user.Links)
				links[link.Key] = link.Value;
			var info = new JsonObject { ["links"] = links };
			var player = Node(user.State, "self", "player");
			if (player != null)
			{
				info["name"] = player["name"]?.DeepClone();
				info["xp"] = player["exp"]?.DeepClone();
				info["rating"] = player["rating"]?.DeepClone();
				info["mapId"] = Node(user.State, "self", "primaryMap")?.DeepClone();
				// Each event's points, which an opponent's row in the event's top shows.
				var events = new JsonObject();
				foreach (var ev in Node(user.State, "self", "events")?.AsObject() ?? new JsonObject())
					events[ev.Key] = new JsonObject { ["points"] = ev.Value["score"]?.DeepClone(), ["pointsChangeTime"] = ev.Value["scoreChangeTime"]?.DeepClone() };
				info["events"] = events;
				// The clan the player is in, which a top's row shows.
				JsonObject clan;
				if (Clans.TryGetValue((string)Node(user.State, "self", "clanId") ?? "", out clan) && clan["members"][user.Id] != null)
				{
					info["clanName"] = clan["name"]?.DeepClone();
					info["clanLogo"] = clan["logo"]?.DeepClone();
				}
			}
			return info;
		}

		public string NewClanId()
		{
			var n = Clans.Count + 1;
			while (Clans.ContainsKey("c" + n))
				n++;
			return "c" + n;
		}

		/// <summary>Queues a change of the clan for its members other than the one who made it; gives it back.</summary>
		public JsonObject ClanChanged(JsonObject clan, JsonObject change, string except)
		{
			foreach (var member in clan["members"].AsObject().Select(m => m.Key).Where(id => id != except))
				Find(member)?.ClanChanges.Add(change.DeepClone());
			return change;
		}

		/// <summary>The clan as the client reads it (without the logs kept with it).</summary>
		public static JsonObject View(JsonObject clan)
		{
			var view = (JsonObject)clan.DeepClone();
			view.Remove("logs");
			return view;
		}

		/// <summary>Keeps a log entry ({type, userId, time, ...}) with the clan, for the clan log route.</summary>
		public void Log(JsonObject clan, JsonObject entry)
		{
			if (clan["logs"] == null)
				clan["logs"] = new JsonArray();
			clan["logs"].AsArray().Add(entry);
		}

		public void Save()
		{
			if (_file == null)
				return;
			var users = new JsonArray();
			foreach (var user in _users.Values)
			{
				var links = new JsonObject();
				foreach (var link in user.Links)
					links[link.Key] = link.Value;
				var mines = new JsonObject();
				foreach (var mine in user.Mines)
					mines[mine.Key] = mine.Value.DeepClone();
				users.Add(new JsonObject { ["id"] = user.Id, ["authKey"] = user.AuthKey, ["links"] = links, ["state"] = user.State?.DeepClone(), ["services"] = user.Services.DeepClone(), ["mines"] = mines });
			}
			var clans = new JsonObject();
			foreach (var clan in Clans)
				clans[clan.Key] = clan.Value.DeepClone();
			var replays = new JsonObject();
			foreach (var replay in Replays)
				replays[replay.Key] = replay.Value;
			File.WriteAllText(_file, new JsonObject { ["lastId"] = _lastId, ["users"] = users, ["clans"] = clans, ["replays"] = replays }.ToJsonString());
		}

		public static JsonNode Node(JsonNode node, params string[] path)
		{
			foreach (var key in path)
				node = node is JsonObject o ? o[key] : null;
			return node;
		}
	}
}
