// The chat server's stand-in: TCP on 127.0.0.1, JSON packets ending in #"#; answers auth, keeps subscriptions and relays posts to a channel's subscribers, and the game server's own posts to later subscribers too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>
	/// Speaks the packets of the client's ChatConnection: auth → authComplete, subscribe/unsubscribe
	/// to a channel (name and id), post → a message to each connection subscribed to that channel,
	/// ping → pong. Of the posts, only the game server's own (Post: a clan's war invitation) are kept, each channel's
	/// sent again to a connection that subscribes to it (the client drops its clan channels' messages when it connects).
	/// </summary>
	public sealed class ChatStandIn : IDisposable
	{
		private const string Separator = "#\"#";

		private sealed class Client
		{
			public TcpClient Tcp;
			public readonly HashSet<string> Channels = new HashSet<string>();
		}

		private readonly object _sync = new object();
		private readonly List<Client> _clients = new List<Client>();
		private readonly Dictionary<string, List<JsonObject>> _serverPosts = new Dictionary<string, List<JsonObject>>();
		private TcpListener _listener;
		private int _uid;

		public void Start(int port)
		{
			_listener = new TcpListener(IPAddress.Loopback, port);
			_listener.Start();
			Task.Run(Accept);
		}

		public void Stop()
		{
			if (_listener == null)
				return;
			_listener.Stop();
			_listener = null;
			lock (_sync)
			{
				foreach (var client in _clients)
					client.Tcp.Close();
				_clients.Clear();
			}
		}

		public void Dispose()
		{
			Stop();
		}

		private async Task Accept()
		{
			var listener = _listener;
			while (true)
			{
				Client client;
				try
				{
					client = new Client { Tcp = await listener.AcceptTcpClientAsync() };
				}
				catch (Exception)
				{
					return;
				}
				lock (_sync)
					_clients.Add(client);
				_ = Task.Run(() => Read(client));
			}
		}

		private async Task Read(Client client)
		{
			var stream = client.Tcp.GetStream();
			var buffer = new byte[4096];
			var pending = new List<byte>();
			try
			{
				int read;
				while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
				{
					pending.AddRange(buffer.Take(read));
					var text = Encoding.UTF8.GetString(pending.ToArray());
					int at;
					while ((at = text.IndexOf(Separator)) >= 0)
					{
						var packet = text.Substring(0, at);
						text = text.Substring(at + Separator.Length);
						pending.RemoveRange(0, Encoding.UTF8.GetByteCount(packet) + Separator.Length);
						Handle(client, JsonNode.Parse(packet).AsObject());
					}
				}
			}
			catch (Exception)
			{
			}
			lock (_sync)
				_clients.Remove(client);
			client.Tcp.Close();
		}

		private void Handle(Client client, JsonObject packet)
		{
			var p = packet["params"] as JsonObject ?? new JsonObject();
			switch ((string)packet["type"])
			{
				case "auth":
					Send(client, "authComplete", new JsonObject());
					break;
				case "ping":
					Send(client, "pong", new JsonObject());
					break;
				case "subscribe":
				{
					List<JsonObject> kept;
					lock (_sync)
					{
						client.Channels.Add(Channel(p));
						kept = _serverPosts.TryGetValue(Channel(p), out var posts) ? posts.ToList() : new List<JsonObject>();
					}
					foreach (var message in kept)
						Send(client, "message", new JsonObject { ["channelName"] = (string)p["channelName"], ["channelId"] = (string)p["channelId"], ["message"] = message.DeepClone() });
					break;
				}
				case "unsubscribe":
					lock (_sync)
						client.Channels.Remove(Channel(p));
					break;
				case "post":
				{
					var message = p["message"]?.DeepClone() as JsonObject ?? new JsonObject();
					message["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
					var channel = Channel(p);
					List<Client> subscribers;
					lock (_sync)
						subscribers = _clients.Where(c => c.Channels.Contains(channel)).ToList();
					foreach (var subscriber in subscribers)
						Send(subscriber, "message", new JsonObject { ["channelName"] = (string)p["channelName"], ["channelId"] = (string)p["channelId"], ["message"] = message.DeepClone() });
					break;
				}
			}
		}

		/// <summary>The game server's post of a message to a channel (its name and id): sent to the channel's subscribers
		/// and kept for those who subscribe later.</summary>
		public void Post(string channelName, string channelId, JsonObject message)
		{
			var p = new JsonObject { ["channelName"] = channelName, ["channelId"] = channelId };
			List<Client> subscribers;
			lock (_sync)
			{
				if (!_serverPosts.TryGetValue(Channel(p), out var posts))
					_serverPosts[Channel(p)] = posts = new List<JsonObject>();
				posts.Add((JsonObject)message.DeepClone());
				subscribers = _clients.Where(c => c.Channels.Contains(Channel(p))).ToList();
			}
			foreach (var subscriber in subscribers)
				Send(subscriber, "message", new JsonObject { ["channelName"] = channelName, ["channelId"] = channelId, ["message"] = message.DeepClone() });
		}

		/// <summary>A channel's key: its name (the client writes it lower-cased or camel-cased) and id.</summary>
		private static string Channel(JsonObject p)
		{
			return ((string)p["channelName"] ?? "").ToLowerInvariant() + "/" + (string)p["channelId"];
		}

		private void Send(Client client, string type, JsonObject p)
		{
			int uid;
			lock (_sync)
				uid = _uid++;
			var bytes = Encoding.UTF8.GetBytes(new JsonObject { ["uid"] = uid, ["type"] = type, ["params"] = p }.ToJsonString() + Separator);
			try
			{
				lock (client)
					client.Tcp.GetStream().Write(bytes, 0, bytes.Length);
			}
			catch (Exception)
			{
			}
		}
	}
}
