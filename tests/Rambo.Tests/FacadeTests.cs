using System;
using lanvetor;
using lanvetor.rambo.commonTypes;
using lanvetor.rambo.gameData;
using Xunit;
using Session = Rambo.Tests.ModulesProgressionTests.Session;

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

		[Fact]
		public void CommandThroughTheExecutorReachesContextExecuteAndItsCallbackGetsTheTypedResult()
		{
			Session session = new Session();
			session.Run(86400000.0, "sessionStart", 0);
			// The executor as NativeSharedLogic.DoExecute plays it: Context.execute, then the result's "result" to the callback.
			CommandAPI commands = new CommandAPI((name, args, callback) =>
				callback(haxe.root.Reflect.field(session.context.execute(2, 86401000.0, name, args), "result")));

			string card = null;
			commands.AddAbilitiesCardsForTutorial("defend", r => card = r);
			Assert.Equal("tutorialDefendCard", card);
			Assert.Equal(1, haxe.lang.Runtime.toInt(session.Get("self", "heroAbilityCards", "tutorialDefendCard", "0")));
		}

		[Fact]
		public void QueryAnswersFromTheStateAndLeavesTheWriteLockClearedAlsoWhenItThrows()
		{
			Session session = new Session();
			// As NativeSharedLogic builds it.
			QueryAPI queries = new QueryAPI(new evtedor.client.Queries(session.context));

			Assert.Equal(1000, queries.GetPlayerResourceLimit("wood"));
			Assert.False(session.context.storage.writeLock);
			Assert.ThrowsAny<Exception>(() => queries.CheckStoryMission("noSuchCell"));
			Assert.False(session.context.storage.writeLock);
		}
	}
}
