// The game server's stand-in: HTTP on 127.0.0.1, form POSTs in, JSON out; answers the client's requests plainly and records them.
// Its clock is the machine's unless a test set ClockAheadForTest, then it runs that much ahead (the time init gives).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>One request as the stand-in received it: its name (the route) and its form fields.</summary>
	public sealed class ReceivedRequest
	{
		public string Name { get; internal set; }
		public string Method { get; internal set; }
		public IReadOnlyDictionary<string, string> Fields { get; internal set; }

		public override string ToString()
		{
			return Method + " " + Name;
		}
	}

	/// <summary>
	/// Serves the client's GETs (terms manifest, loading manifest, defs and locale on the CDN paths)
	/// and POSTs (status, accounts and links, init, batch, execute, switch, player and clan lookups),
	/// with the chat stand-in on the next port.
	/// Users, their links and states live in memory, and in dataFolder/users.json when a data folder
	/// is given. Start(0) picks a free port.
	/// </summary>
	public sealed class ServerStandIn : IDisposable
	{
		private const string CdnPath = "cdn/";
		private const string DefsPath = "defs.1.json";
		private const string LocalePath = "locale.{0}.json";
		private const string TermsPath = "terms_manifest.json";
		private const string InboxLocalePath = "inbox_locale.json";

		/// <summary>The POST routes, each under the config key of the same name.</summary>
		private static readonly string[] Routes =
		{
			"status", "checkLink", "register", "createLink", "getLinks", "init", "batch", "execute", "switch",
			"checkVersion", "playerInfo", "privateInfo", "rating", "linkUsers", "getClans", "clansTop", "clanInfo",
			"npcChainsTop", "getClansHhPoints", "hhGroupsStatus", "getClanLogs", "getReplay", "eventMatchmakingStatus",
			"publicData",
		};

		private readonly object _sync = new object();
		private readonly List<ReceivedRequest> _received = new List<ReceivedRequest>();
		private readonly Dictionary<string, Queue<string>> _replies = new Dictionary<string, Queue<string>>();
		private readonly Store _store;
		private readonly Rules _rules;
		private readonly JsonObject _defs;
		private readonly string _dataDir;
		private readonly string _resourcesDir;
		private readonly string _standInDataDir;
		private readonly ChatStandIn _chat = new ChatStandIn();
		private HttpListener _listener;
		private Task _loop;

		/// <param name="repositoryRoot">The folder holding 008_evtedor/data and 007_Rambo/Resources; found upwards from
		/// the working and program folders when null.</param>
		/// <param name="dataFolder">Where users.json keeps the users between runs; memory only when null.</param>
		public ServerStandIn(string repositoryRoot = null, string dataFolder = null)
		{
			var root = repositoryRoot ?? FindRepositoryRoot();
			_dataDir = Path.Combine(root, "008_evtedor", "data");
			_resourcesDir = Path.Combine(root, "007_Rambo", "Resources");
			_standInDataDir = Path.Combine(root, "stubs", "GameServer", "data");
			_store = new Store(File.ReadAllText(Path.Combine(_dataDir, "state.json")), File.ReadAllText(Path.Combine(_standInDataDir, "inbox.json")),
				File.ReadAllText(Path.Combine(_standInDataDir, "clans.json")), dataFolder);
			var defs = File.ReadAllText(Path.Combine(_dataDir, "defs.json"));
			_rules = new Rules(defs);
			_defs = JsonNode.Parse(defs).AsObject();
		}

		public int Port { get; private set; }

		/// <summary>How far ahead of the machine's clock the time init gives runs; set by a test's own call, so that a
		/// next start is that much later for the client and the rules alike. None by default.</summary>
		public TimeSpan ClockAheadForTest { get; set; }

		public string BaseUrl
		{
			get { return "http://127.0.0.1:" + Port + "/"; }
		}

		/// <summary>Gets a line for each request handled, and for each command the rules refuse, when set.</summary>
		public Action<string> Log
		{
			get { return _rules.Log; }
			set { _rules.Log = value; }
		}

		public IReadOnlyList<ReceivedRequest> Received
		{
			get { lock (_sync) return _received.ToArray(); }
		}

		/// <summary>The names of the commands received in batches and execute requests, in order.</summary>
		public IReadOnlyList<string> CommandNames
		{
			get
			{
				var names = new List<string>();
				foreach (var r in Received)
				{
					string text;
					if (r.Name == "batch" && r.Fields.TryGetValue("batch", out text))
						names.AddRange(JsonNode.Parse(text).AsArray().Select(i => (string)i["name"]));
					else if (r.Name == "execute" && r.Fields.TryGetValue("command", out text))
						names.Add((string)JsonNode.Parse(text)["name"]);
				}
				return names;
			}
		}

		/// <summary>The next request of this name gets body as its reply (a dialog or an error a test asks for).</summary>
		public void ReplyOnce(string name, string body)
		{
			lock (_sync)
			{
				Queue<string> queue;
				if (!_replies.TryGetValue(name, out queue))
					_replies[name] = queue = new Queue<string>();
				queue.Enqueue(body);
			}
		}

		/// <summary>A copy of the state kept for the user, or null.</summary>
		public JsonObject StateOf(string userId)
		{
			lock (_sync)
			{
				var user = _store.Find(userId);
				return user == null || user.State == null ? null : (JsonObject)user.State.DeepClone();
			}
		}

		/// <summary>A copy of the clan the stand-in keeps under that id, or null.</summary>
		public JsonObject ClanOf(string clanId)
		{
			lock (_sync)
			{
				JsonObject clan;
				return clanId != null && _store.Clans.TryGetValue(clanId, out clan) ? (JsonObject)clan.DeepClone() : null;
			}
		}

		public void Start(int port = 0)
		{
			Port = port != 0 ? port : FreePort();
			_listener = new HttpListener();
			_listener.Prefixes.Add(BaseUrl);
			_listener.Start();
			_loop = Task.Run(Serve);
			_chat.Start(Port + 1);
		}

		public void Stop()
		{
			if (_listener == null)
				return;
			_chat.Stop();
			_listener.Close();
			_listener = null;
			try
			{
				_loop.Wait(2000);
			}
			catch (AggregateException)
			{
			}
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>The address keys of the client's config for this instance, as JSON (what a client's
		/// persistentDataPath/config.json sets to point it here).</summary>
		public string ClientConfig()
		{
			var config = new JsonObject
			{
				["baseUrl"] = BaseUrl,
				["baseUrlReserve"] = BaseUrl,
				["cdnUrl"] = BaseUrl + CdnPath,
				["cdnUrlReserve"] = BaseUrl + CdnPath,
				["termsManifestUrl "] = BaseUrl + TermsPath,
				["chatHosts"] = new JsonArray("127.0.0.1"),
				["chatPort"] = Port + 1,
			};
			return config.ToJsonString();
		}

		private async Task Serve()
		{
			var listener = _listener;
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}

				try
				{
					Handle(context);
				}
				catch (Exception e)
				{
					Write(context.Response, 500, e.ToString());
				}
			}
		}

		private void Handle(HttpListenerContext context)
		{
			var request = context.Request;
			var path = request.Url.AbsolutePath.TrimStart('/');
			var fields = request.HttpMethod == "POST" ? Form.Read(request) : new Dictionary<string, string>();
			var name = request.HttpMethod == "GET" ? GetName(path.Replace("//", "/")) : path;

			string reply;
			lock (_sync)
			{
				_received.Add(new ReceivedRequest { Name = name, Method = request.HttpMethod, Fields = fields });
				Queue<string> queue;
				reply = _replies.TryGetValue(name, out queue) && queue.Count > 0
					? queue.Dequeue()
					: request.HttpMethod == "GET" ? Get(name) : Post(name, fields);
			}

			if (Log != null)
				Log(request.HttpMethod + " /" + path + (reply == null ? " -> 404" : ""));
			if (reply == null)
				Write(context.Response, 404, "");
			else
				Write(context.Response, 200, reply);
		}

		private static string GetName(string path)
		{
			switch (path)
			{
				case TermsPath: return "terms";
				case "get_loading_manifest": return "loadingManifest";
				case CdnPath + DefsPath: return "defs";
				case CdnPath + InboxLocalePath: return "inboxLocale";
				default: return path.StartsWith(CdnPath + "locale.") ? "locale." + path.Split('.')[1] : path;
			}
		}

		private string Get(string name)
		{
			switch (name)
			{
				case "terms":
					return "{\"versions\":[{\"version\":\"default\",\"terms\":1,\"privacy\":1}]}";
				case "loadingManifest":
					return "{\"LoadingScreenId\":\"0\"}";
				case "defs":
					return File.ReadAllText(Path.Combine(_dataDir, "defs.json"));
				case "inboxLocale":
					// The welcome message's own texts (its localeUrl), by language.
					return File.ReadAllText(Path.Combine(_standInDataDir, InboxLocalePath));
				default:
				{
					// A language's texts (locale.<shortcut>, the status answer's localePath).
					var locale = name.StartsWith("locale.") ? Path.Combine(_resourcesDir, "Locales", name.Substring("locale.".Length) + ".json") : null;
					return locale != null && File.Exists(locale) ? File.ReadAllText(locale) : null;
				}
			}
		}

		private string Post(string name, IReadOnlyDictionary<string, string> f)
		{
			switch (name)
			{
				case "status":
					return Status(Field(f, "lang"));
				case "checkLink":
				{
					var user = _store.FindByLink(Field(f, "linkCode"), Field(f, "linkId"));
					return user == null ? "null" : Auth(user);
				}
				case "register":
					return Auth(_store.Register());
				case "createLink":
					_store.Link(_store.Get(Field(f, "userId")), Field(f, "linkCode"), Field(f, "linkId"));
					return "null";
				case "getLinks":
					return ToJson(_store.Get(Field(f, "userId")).Links);
				case "init":
					return Init(_store.Get(Field(f, "userId")));
				case "batch":
				{
					var user = _store.BySession(Field(f, "sessionId"));
					var context = ContextOf(user);
					var answer = new JsonObject();
					var items = JsonNode.Parse(Field(f, "batch") ?? "[]").AsArray();
					foreach (var item in items)
					{
						if (context == null)
						{
							_store.Reported(user, (int)item["id"]);
							continue;
						}
						var changes = _rules.Execute(context, item);
						for (var i = 0; changes != null && i < changes.length; i++)
						{
							if (changes.__get(i) is evtedor.core.Change_UseService use)
							{
								var used = user.Services.FirstOrDefault(x => (string)x["id"] == use.id);
								if (used != null)
									user.Services.Remove(used);
							}
							else if (changes.__get(i) is evtedor.core.Change_ExecuteServerCommand storeReplay && storeReplay.name.StartsWith("storeReplay"))
							{
								// storeReplay(reportId, replay, startTime), storeReplayAndSendBattleResult(..., replay, revengeId, startTime):
								// the replay the rules made at the battle's end, under its battleId (userId_startTime).
								var replay = storeReplay.args.__get(storeReplay.name == "storeReplay" ? 1 : 6);
								var startTime = storeReplay.args.__get(storeReplay.args.length - 1);
								_store.Replays[user.Id + "_" + haxe.lang.Runtime.toString(startTime)] = haxe.lang.Runtime.toString(replay);
							}
							else if (changes.__get(i) is evtedor.core.Change_ExecuteServerCommand finish && finish.name == "finishNpcChain")
							{
								// finishNpcChain(time, eventId), asked once the chain's endTime passed: its heroes freed and the chain
								// removed, so that a later session start spawns the next period's.
								var eventId = haxe.lang.Runtime.toString(finish.args.__get(1));
								context.modules.npcChain.unlockHeroes(eventId);
								context.storage._delete(new haxe.root.Array(new object[] { "self", "npcChains", eventId }));
							}
							else if (changes.__get(i) is evtedor.core.Change_ExecuteServerCommand asked)
							{
								// What the rules ask of the server for a clan war or a hunt.
								Commands.FromRules(_store, user, context, answer, asked, (double)item["time"]);
							}
							else if (changes.__get(i) is evtedor.core.Change_CreateService capture && capture.type == "captureMine")
							{
								// The mine's map as the rules left it at the capture, the player its owner, is the player's mine.
								user.Mines[haxe.lang.Runtime.toString(haxe.root.Reflect.field(capture.data, "mapId"))] = (JsonObject)Rules.State(context)["map"];
							}
							else if (changes.__get(i) is evtedor.core.Change_CreateService create && create.type == "getClan")
							{
								// The clan the player joined, for the purpose the rules asked it.
								JsonObject clan;
								var clanId = haxe.lang.Runtime.toString(haxe.root.Reflect.field(create.data, "clanId"));
								var data = clanId != null && _store.Clans.TryGetValue(clanId, out clan) ? (JsonNode)Store.View(clan) : new JsonObject { ["removed"] = true };
								Commands.Deliver(_store, user, context, answer, Clans.Service("getClan", new JsonObject
								{
									["purpose"] = JsonNode.Parse(haxe.Json.stringify(haxe.root.Reflect.field(create.data, "purpose"))),
									["data"] = data,
								}));
							}
						}
					}
					Commands.DuelSchedule(context, answer);
					Keep(user);
					Commands.WarSchedule(_store, user, answer, items.Count > 0 ? (double)items[items.Count - 1]["time"] : Now(), _chat);
					ClanChangesTo(user, answer);
					return answer.ToJsonString();
				}
				case "execute":
				{
					var command = JsonNode.Parse(Field(f, "command")).AsObject();
					var user = _store.BySession(Field(f, "sessionId"));
					var context = ContextOf(user);
					if (context == null)
						_store.Reported(user, (int)command["id"]);
					var answer = Commands.Run(_store, _rules, user, context, command);
					if (answer["error"] == null)
						Commands.DuelSchedule(user.Context, answer);
					Keep(user);
					if (answer["error"] == null)
						Commands.WarSchedule(_store, user, answer, (double)command["time"], _chat);
					ClanChangesTo(user, answer);
					return answer.ToJsonString();
				}
				case "switch":
				{
					var user = _store.BySession(Field(f, "sessionId"));
					var state = _store.MapState(user, Field(f, "mapId"), _defs);
					var context = ContextOf(user);
					if (context != null)
					{
						var haxeState = haxe.Json.parse(state.ToJsonString());
						if (state.ContainsKey("owner"))
							context.switchToOther(haxeState);
						else
							context.switchToSelf(haxeState);
					}
					return new JsonObject { ["state"] = state }.ToJsonString();
				}
				case "checkVersion":
					return "{\"status\":\"ok\"}";
				case "playerInfo":
				{
					var infos = new JsonObject();
					foreach (var id in JsonNode.Parse(Field(f, "users") ?? "[]").AsArray().Select(i => (string)i))
					{
						var user = _store.Find(id);
						if (user != null)
							infos[id] = _store.Info(user);
					}
					return infos.ToJsonString();
				}
				case "privateInfo":
				{
					var user = _store.Get(Field(f, "userId"));
					var info = _store.Info(user);
					info["real"] = (int?)Store.Node(user.State, "self", "player", "resources", "real") ?? 0;
					return info.ToJsonString();
				}
				case "rating":
					return new JsonArray(_store.Users.Where(u => u.State != null)
						.OrderByDescending(u => (int?)Store.Node(u.State, "self", "player", "rating") ?? 0)
						.Select(u => (JsonNode)_store.Info(u)).ToArray()).ToJsonString();
				case "linkUsers":
				{
					var result = new JsonObject();
					foreach (var pair in JsonNode.Parse(Field(f, "links") ?? "{}").AsObject())
					{
						var found = new JsonObject();
						foreach (var id in pair.Value.AsArray().Select(i => (string)i))
						{
							var user = _store.FindByLink(pair.Key, id);
							if (user != null)
								found[id] = user.Id;
						}
						result[pair.Key] = found;
					}
					return result.ToJsonString();
				}
				case "getClans":
				case "clansTop":
				{
					// getClans' filters: the clans whose name holds the name (in lower case, as the search sends it), only
					// the open ones when open is true, and those whose minLevel and minRating the level and rating sent reach.
					var filters = JsonNode.Parse(Field(f, "filters") ?? "{}");
					var sought = (string)filters["name"] ?? "";
					var onlyOpen = (bool?)filters["open"] == true;
					var level = (int?)filters["level"];
					var rating = (int?)filters["rating"];
					return new JsonArray(_store.Clans.Values.Where(c => ((string)c["name"]).ToLower().Contains(sought) && (!onlyOpen || (bool)c["open"])
						&& (level == null || (int)c["minLevel"] <= level) && (rating == null || (int)c["minRating"] <= rating))
						.OrderByDescending(c => (int)c["rating"]).Select(c => (JsonNode)Store.View(c)).ToArray()).ToJsonString();
				}
				case "clanInfo":
				{
					JsonObject clan;
					return _store.Clans.TryGetValue(Field(f, "clanId") ?? "", out clan) ? Store.View(clan).ToJsonString() : "null";
				}
				case "getReplay":
				{
					string replay;
					return _store.Replays.TryGetValue(Field(f, "battleId") ?? "", out replay) ? replay : null;
				}
				case "getClanLogs":
				{
					// The log entries of the player's clan of that type (3 donations), as the clan keeps them.
					var user = _store.BySession(Field(f, "sessionId"));
					JsonObject clan;
					if (user == null || !_store.Clans.TryGetValue((string)Store.Node(user.State, "self", "clanId") ?? "", out clan))
						return "[]";
					var type = Field(f, "type");
					return new JsonArray(((clan["logs"] as JsonArray) ?? new JsonArray()).Where(l => type == null || l["type"].ToJsonString() == type)
						.Select(l => l.DeepClone()).ToArray()).ToJsonString();
				}
				case "npcChainsTop":
				{
					// The stored players among users with that chain: their cells taken (points and progress) and nightmare cells.
					var top = new JsonArray();
					foreach (var id in JsonNode.Parse(Field(f, "users") ?? "[]").AsArray().Select(i => (string)i))
					{
						var user = _store.Find(id);
						var chain = user == null ? null : Store.Node(user.State, "self", "npcChains", Field(f, "slot") ?? "") as JsonObject;
						if (chain == null)
							continue;
						var entry = _store.Info(user);
						var progress = (chain["completedCells"] as JsonObject)?.Count ?? (chain["completedCells"] as JsonArray)?.Count ?? 0;
						entry["userId"] = id;
						entry["points"] = progress;
						entry["progress"] = progress;
						entry["nightmareProgress"] = (chain["nightmareCells"] as JsonObject)?.Count ?? (chain["nightmareCells"] as JsonArray)?.Count ?? 0;
						entry["time"] = chain["beginTime"]?.DeepClone() ?? 0;
						top.Add(entry);
					}
					return new JsonArray(top.OrderByDescending(e => (int)e["points"]).Select(e => e.DeepClone()).ToArray()).ToJsonString();
				}
				case "getClansHhPoints":
				{
					// The stored clans in that headhunting: their points and when they last changed.
					var points = new JsonObject();
					foreach (var clan in _store.Clans.Values.Where(c => HeadhuntingOf(c, Field(f, "hhStartTime")) != null))
					{
						var hh = HeadhuntingOf(clan, Field(f, "hhStartTime"));
						points[(string)clan["id"]] = new JsonObject { ["points"] = hh["points"]?.DeepClone() ?? 0, ["updated"] = hh["lastPointsChangeTime"]?.DeepClone() ?? 0 };
					}
					return points.ToJsonString();
				}
				case "publicData":
					return Commands.PublicData(_store, JsonNode.Parse(Field(f, "users") ?? "[]").AsArray(), JsonNode.Parse(Field(f, "schema") ?? "{}"))?.ToJsonString();
				case "eventMatchmakingStatus":
					// The stand-in matches at once: the opponents are the players it keeps in the event's run (createEventOpponents).
					return new JsonObject { ["finished"] = true }.ToJsonString();
				case "hhGroupsStatus":
				{
					// Finished once the player's clan has its rivals in that headhunting.
					var user = _store.BySession(Field(f, "sessionId"));
					JsonObject clan;
					var hh = user == null || !_store.Clans.TryGetValue((string)Store.Node(user.State, "self", "clanId") ?? "", out clan) ? null : HeadhuntingOf(clan, Field(f, "hhStartTime"));
					return new JsonObject { ["status"] = hh?["rivalClansData"] != null ? "finished" : "matching" }.ToJsonString();
				}
				default:
					return null;
			}
		}

		/// <summary>The clan's headhunting that started at hhStartTime (ms), or null.</summary>
		private static JsonObject HeadhuntingOf(JsonObject clan, string hhStartTime)
		{
			var hh = clan["headhunting"] as JsonObject;
			return hh != null && hh["startTime"] != null && ((long)(double)hh["startTime"]).ToString() == hhStartTime ? hh : null;
		}

		private string Status(string lang)
		{
			var routes = new JsonObject
			{
				["baseUrl"] = BaseUrl,
				["baseUrlReserve"] = BaseUrl,
				["cdnUrl"] = BaseUrl + CdnPath,
				["cdnUrlReserve"] = BaseUrl + CdnPath,
				["defsPath"] = DefsPath,
			};
			foreach (var route in Routes)
				routes[route == "status" ? "statusUrl" : route] = route;
			// The languages of the client's list whose strings the stand-in holds.
			var locales = new JsonArray();
			foreach (var language in JsonNode.Parse(File.ReadAllText(Path.Combine(_resourcesDir, "Locales", "languagesAll.json"))).AsArray())
				if (File.Exists(Path.Combine(_resourcesDir, "Locales", (string)language["shortcut"] + ".json")))
					locales.Add((string)language["shortcut"]);
			// The texts of the language the client asks in, English when the stand-in holds none for it.
			routes["localePath"] = string.Format(LocalePath, locales.Any(l => (string)l == lang) ? lang : "en");
			return new JsonObject { ["version"] = "1", ["routes"] = routes, ["locales"] = locales }.ToJsonString();
		}

		private static string Auth(Store.User user)
		{
			return new JsonObject { ["userId"] = user.Id, ["authKey"] = user.AuthKey }.ToJsonString();
		}

		/// <summary>Sends the user the changes other members made to the user's clan.</summary>
		private static void ClanChangesTo(Store.User user, JsonObject answer)
		{
			if (user == null || user.ClanChanges.Count == 0 || answer["error"] != null)
				return;
			if (answer["clanChanges"] == null)
				answer["clanChanges"] = new JsonArray();
			foreach (var change in user.ClanChanges)
				answer["clanChanges"].AsArray().Add(change.DeepClone());
			user.ClanChanges.Clear();
		}

		/// <summary>The clan the user is a member of, as the client reads it, or null.</summary>
		private JsonNode ClanView(Store.User user)
		{
			JsonObject clan;
			return _store.Clans.TryGetValue((string)Store.Node(user.State, "self", "clanId") ?? "", out clan) && clan["members"][user.Id] != null ? Store.View(clan) : null;
		}

		/// <summary>The rules on the user's state, opened on first use after an init.</summary>
		private evtedor.Context ContextOf(Store.User user)
		{
			if (user == null || user.State == null)
				return null;
			if (user.Context == null)
				user.Context = _rules.Open(user.State, user.Services);
			return user.Context;
		}

		/// <summary>Stores the state the rules hold: all of it on the player's own map, the player's own roots
		/// (not the map and owner shown) on another's.</summary>
		private void Keep(Store.User user)
		{
			if (user == null || user.Context == null)
				return;
			var state = Rules.State(user.Context);
			if (state.ContainsKey("owner"))
			{
				state.Remove("owner");
				// On the player's own mine, its map is the mine's.
				var mapId = (string)state["map"]?["id"];
				if (mapId != null && (string)state["map"]["owner"] == user.Id && user.Mines.ContainsKey(mapId))
					user.Mines[mapId] = (JsonObject)state["map"].DeepClone();
				state["map"] = user.State["map"]?.DeepClone();
			}
			user.State = state;
			_store.Save();
		}

		private string Init(Store.User user)
		{
			var sessionId = _store.StartSession(user);
			user.Context = null;
			user.ClanChanges.Clear();
			Commands.WarSchedule(_store, user, new JsonObject(), Now(), _chat);
			return new JsonObject
			{
				["sessionId"] = sessionId,
				["state"] = user.State.DeepClone(),
				["services"] = user.Services.DeepClone(),
				["clan"] = ClanView(user),
				["time"] = Now(),
			}.ToJsonString();
		}

		/// <summary>The stand-in's clock (the machine's, ClockAheadForTest ahead).</summary>
		private long Now()
		{
			return DateTimeOffset.UtcNow.Add(ClockAheadForTest).ToUnixTimeMilliseconds();
		}

		private static string Field(IReadOnlyDictionary<string, string> fields, string name)
		{
			string value;
			return fields.TryGetValue(name, out value) ? value : null;
		}

		private static string ToJson(Dictionary<string, string> map)
		{
			var o = new JsonObject();
			foreach (var pair in map)
				o[pair.Key] = pair.Value;
			return o.ToJsonString();
		}

		private static void Write(HttpListenerResponse response, int status, string body)
		{
			var bytes = Encoding.UTF8.GetBytes(body);
			response.StatusCode = status;
			response.ContentType = "application/json; charset=utf-8";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}

		/// <summary>A free port whose next one (the chat's) is free too.</summary>
		private static int FreePort()
		{
			while (true)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				var port = ((IPEndPoint)probe.LocalEndpoint).Port;
				var next = new TcpListener(IPAddress.Loopback, port + 1);
				try
				{
					next.Start();
					next.Stop();
					return port;
				}
				catch (SocketException)
				{
				}
				finally
				{
					probe.Stop();
				}
			}
		}

		private static string FindRepositoryRoot()
		{
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					if (File.Exists(Path.Combine(dir.FullName, "008_evtedor", "data", "state.json")))
						return dir.FullName;
				}
			}
			throw new DirectoryNotFoundException("008_evtedor/data not found above " + Directory.GetCurrentDirectory());
		}
	}
}
