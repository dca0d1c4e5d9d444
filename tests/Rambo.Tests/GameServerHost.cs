// Test fixture: starts the game server's stand-in (stubs/GameServer) on a free port of 127.0.0.1 for tests that talk to the server.
using System;
using System.IO;
using GameServer;

namespace Rambo.Tests
{
	/// <summary>
	/// One stand-in for the tests of a class (IClassFixture&lt;GameServerHost&gt;). The client reaches it
	/// through the override config that WriteClientConfig puts in its persistentDataPath.
	/// </summary>
	public sealed class GameServerHost : IDisposable
	{
		public GameServerHost()
		{
			Server = new ServerStandIn();
			Server.Start();
		}

		public ServerStandIn Server { get; }

		public string BaseUrl
		{
			get { return Server.BaseUrl; }
		}

		/// <summary>Writes persistentDataPath/config.json with this server's addresses (baseUrl, cdnUrl, terms manifest).</summary>
		public void WriteClientConfig(string persistentDataPath)
		{
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllText(Path.Combine(persistentDataPath, "config.json"), Server.ClientConfig());
		}

		public void Dispose()
		{
			Server.Stop();
		}
	}
}
