using System;
using lanvetor;
using lanvetor.rambo.commonTypes;
using lanvetor.rambo.gameData;
using Xunit;

namespace Rambo.Tests
{
	public class FacadeTests
	{
		/// <summary>
		/// The server's part, as NativeSharedLogic.ServerExecute plays it: the arguments go out as
		/// JSON, the reply's "result" comes back through Json.parse into the adapter.
		/// </summary>
		class ServerStandIn
		{
			public string name;
			public string args;
			public Action<object> callback;
			public string reply;

			public string Execute(string name, haxe.root.Array args, Action<object> callback)
			{
				this.name = name;
				this.args = haxe.Json.stringify(args);
				this.callback = callback;
				if (callback != null)
				{
					callback(haxe.Json.parse(reply));
				}
				return "task:" + name;
			}
		}

		[Fact]
		public void ServerCommandHandsItsNameAndArgumentsToTheExecutorAndConvertsTheReply()
		{
			ServerStandIn server = new ServerStandIn();
			ServerCommandAPI<string> commands = new ServerCommandAPI<string>(server.Execute);

			OpenChestResult[] opened = null;
			server.reply = "[{\"hero\": 7}, {\"hero\": 9}]";
			Assert.Equal("task:openChest", commands.OpenChest("goldChest", r => opened = r));
			Assert.Equal("openChest", server.name);
			Assert.Equal("[\"goldChest\"]", server.args);
			Assert.Equal(2, opened.Length);
			Assert.Equal(7, opened[0].hero);
			Assert.Equal(9, opened[1].hero);

			CheckRecieptResult receipt = null;
			server.reply = "{\"success\": true, \"purchaseId\": 42}";
			commands.RegisterIap("receipt", "android", r => receipt = r);
			Assert.Equal("registerIap", server.name);
			Assert.Equal("[\"receipt\",\"android\"]", server.args);
			Assert.True(receipt.success);
			Assert.Equal(42, receipt.purchaseId);

			int[] chests = null;
			server.reply = "[3, 5]";
			commands.CollectClanChest(r => chests = r);
			Assert.Equal(new[] { 3, 5 }, chests);

			// A null reply reaches a typed callback as null, not as a wrapper around nothing.
			opened = new OpenChestResult[0];
			server.reply = "null";
			commands.CollectCompetitionReward("c1", r => opened = r);
			Assert.Null(opened);

			// Without a callback the executor is told that no reply is wanted.
			server.reply = "{}";
			commands.UpdateClanHeadhuntingRivalsData(true);
			Assert.Equal("updateClanHeadhuntingRivalsData", server.name);
			Assert.Equal("[true]", server.args);
			Assert.Null(server.callback);
		}
	}
}
