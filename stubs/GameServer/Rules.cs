// The game server's stand-in: runs the project's own rules (008_evtedor, evtedor.Context) on each user's stored state.
using System;
using System.Text.Json.Nodes;
using Array = haxe.root.Array;
using Reflect = haxe.root.Reflect;

namespace GameServer
{
	/// <summary>
	/// A context of the rules a user: init(state, defs, services) on the stored state, execute(id,
	/// time, name, params) for each command the client reports; the state read back as JSON.
	/// </summary>
	internal sealed class Rules
	{
		private sealed class Logger : evtedor.core.Logger
		{
			public Action<string> Log;

			public void trace(string message)
			{
				if (Log != null)
					Log("rules: " + message);
			}
		}

		private readonly string _defs;

		public Rules(string defs)
		{
			_defs = defs;
		}

		public Action<string> Log { get; set; }

		/// <summary>A context over state. Its logger is the stand-in's; the trace of the rules that ran before (the
		/// client's, when both run in one process) stays as it was.</summary>
		public evtedor.Context Open(JsonObject state, JsonArray services)
		{
			var trace = haxe.Log.trace;
			var context = new evtedor.Context(new Logger { Log = Log });
			haxe.Log.trace = trace;
			context.init(haxe.Json.parse(state.ToJsonString()), haxe.Json.parse(_defs), (Array)haxe.Json.parse(services.ToJsonString()));
			return context;
		}

		/// <summary>Runs one command the client ran and gives its changes (the services it used and asked for among
		/// them); null (and a log line) when the rules refuse it; a log line when its changes differ from the
		/// client's (its hash).</summary>
		public Array Execute(evtedor.Context context, JsonNode item)
		{
			var name = (string)item["name"];
			try
			{
				var args = item["params"] is JsonArray a ? a : JsonNode.Parse((string)item["params"] ?? "[]");
				var result = context.execute((int)item["id"], (double)item["time"], name, (Array)haxe.Json.parse(args.ToJsonString()));
				var hash = Convert.ToInt32(Reflect.field(result, "hash"));
				if (item["hash"] != null && (int)item["hash"] != hash && Log != null)
					Log("rules: " + name + " gave hash " + hash + ", the client's " + item["hash"]);
				return (Array)Reflect.field(result, "changes");
			}
			catch (Exception e)
			{
				if (Log != null)
					Log("rules: " + name + " refused: " + e.Message);
				return null;
			}
		}

		public static JsonObject State(evtedor.Context context)
		{
			return JsonNode.Parse(haxe.Json.stringify(context.storage.data)).AsObject();
		}
	}
}
