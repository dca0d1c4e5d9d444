using System;
using System.Linq;
using Elravan.Common;
using Rambo.Gui.Controllers;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tools;
using UnityEngine;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// The clan war, the clans' headhunting and the competitions, driven from the start against the server stand-in,
	/// which makes them from the defs and the players and clans it keeps: a war against a clan it keeps to its result,
	/// a hunt's points and chest, the cup's places and reward once its stage ends (its clock run ahead).
	/// </summary>
	[Collection("Engine")]
	public class ClanEventsJobsTests : IClassFixture<GameServerHost>
	{
		private readonly GameServerHost _host;

		public ClanEventsJobsTests(GameServerHost host)
		{
			_host = host;
		}

		/// <summary>A new player by GameStart.ToHomeBase, until its first batch; gives the player's device (data folder, device id).</summary>
		private (string path, string device) Start()
		{
			var batches = _host.Server.Received.Count(r => r.Name == "batch");
			GameStart.ToHomeBase(_host);
			GameStart.RunUntil(() => _host.Server.Received.Count(r => r.Name == "batch") > batches, "the new player's first batch", 60);
			return (Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH"), Environment.GetEnvironmentVariable("UNITY_DEVICE_ID"));
		}

		/// <summary>The game started again on an earlier player's device, which signs in with the auth data it stored.</summary>
		private void StartAgain((string path, string device) player)
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", player.path);
			Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", player.device);
			var inits = _host.Server.Received.Count(r => r.Name == "init");
			HeadlessPlayer.Reset();
			HeadlessPlayer.MinFrameSeconds = 0;
			Example.Program.LoadScene();
			GameStart.RunUntil(() => Example.Program.AcceptTerms() && _host.Server.Received.Count(r => r.Name == "init") > inits
				&& GameStateManager.GameState == GameState.Location, "started again", 120);
		}

		/// <summary>The next run of an activity of the defs, after now: its start as the rules' scheduler counts it.</summary>
		private static double NextRun(string activityId, double now)
		{
			var defs = haxe.Json.parse(ModulesProgressionTests.Data("defs.json"));
			var activity = haxe.root.Reflect.field(haxe.root.Reflect.field(defs, "activities"), activityId);
			var scheduled = haxe.root.Reflect.field(defs, "scheduledActivities");
			var start = evtedor.modules.ActivitiesScheduler.calculateActivityStartTime(now, activityId, activity, scheduled);
			return start > now ? start : evtedor.modules.ActivitiesScheduler.calculateActivityStartTime(start + evtedor.ActivityTools.getDuration(
				haxe.Json.parse("{\"startTime\":" + start + ",\"stageDurations\":" + haxe.Json.stringify(haxe.root.Reflect.field(activity, "stageDurations")) + "}")), activityId, activity, scheduled);
		}

		/// <summary>When the stage of an activity's run that started at runStart starts.</summary>
		private static double StageStart(string activityId, double runStart, int stage)
		{
			var activity = haxe.root.Reflect.field(haxe.root.Reflect.field(haxe.Json.parse(ModulesProgressionTests.Data("defs.json")), "activities"), activityId);
			return evtedor.ActivityTools.getStageStartTime(haxe.Json.parse("{\"startTime\":" + runStart + ",\"stageDurations\":" + haxe.Json.stringify(haxe.root.Reflect.field(activity, "stageDurations")) + "}"), stage);
		}

		/// <summary>Runs the stand-in's clock so far ahead that it is that time now.</summary>
		private void ClockAt(double time)
		{
			_host.Server.ClockAheadForTest = TimeSpan.FromMilliseconds(time - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
		}

		private static T Field<T>(object target, string name)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				if (field != null)
					return (T)field.GetValue(target);
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}

		/// <summary>The main screen's clan war button (the chat's war invitation calls it too), then the challenge dialog's yes.</summary>
		private static void AcceptTheWarChallenge()
		{
			GameStart.Container.Use<IGuiManager>().TryGet<ScreenMain>().OnClanWarPressed();
			HeadlessPlayer.RunFrames(2);
			UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single().OnYes();
		}

		/// <summary>
		/// A clan of one is refused the war (the defs ask two members); with a second member it goes to war against a clan
		/// the stand-in keeps, whose war screen shows; the first period's base is won by the rules' battle; at each stage's
		/// end the client's tick moves it on, and at the last the war is won on the points: its end report shows, the
		/// member has his reward and the clan's waits on the clan base, whose truck collects it once.
		/// </summary>
		[Fact]
		public void AClanWarIsRefusedForTooFewMembersThenRunsItsStagesToItsResultAndRewards()
		{
			var leader = Start();
			var clans = GameStart.Container.Use<IDataCenter>().ClanManager;
			clans.CreateClan("Echo", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the clan made");
			var clanId = GameStart.Logic.Clan.id;
			var leaderId = GameStart.Logic.Data.self.userId;

			// One member: the challenge's yes is refused, its error dialog shows.
			var sent = _host.Server.CommandNames.Count(n => n == "startClanMatchmaking");
			AcceptTheWarChallenge();
			GameStart.RunUntil(() => _host.Server.CommandNames.Count(n => n == "startClanMatchmaking") > sent && UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Any(), "the refusal's dialog");
			Assert.Null(GameStart.Logic.Clan.war);
			Assert.Null(_host.Server.ClanOf(clanId)["war"]);

			// A second player joins; the leader, back, goes to war.
			Start();
			GameStart.Container.Use<IDataCenter>().ClanManager.JoinClan(clanId, "", null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "joined");
			StartAgain(leader);
			AcceptTheWarChallenge();
			GameStart.RunUntil(() => GameStart.Logic.Clan.war != null && GameStart.Logic.Data.self.clanWarFirstPeriod != null, "the war and its first period");
			var war = GameStart.Logic.Clan.war;
			Assert.Equal("firstPeriod", war.stage.id);
			Assert.NotEqual(clanId, war.enemyClanId);
			Assert.Equal(2, war.members.Count);
			Assert.Equal(clanId, (string)_host.Server.ClanOf(war.enemyClanId)["war"]["enemyClanId"]);

			// The war screen with both clans' war members (the enemy's by clanInfo). Headless the clan war map, which the war
			// indicator's tap opens under it, does not build (its level's district positions and item bubbles are prefab
			// content, issue 33): the screen as the map's state shows it.
			var screen = GameStart.Container.Use<IGuiManager>().ShowScreen<ScreenWar>();
			screen.Init();
			GameStart.RunUntil(() => Field<ClanWarPanel>(screen, "_warPanel") != null, "the war screen's panel");
			Assert.Equal(war.enemyClanId, Field<lanvetor.rambo.clanData.ClanDataBase>(screen, "_enemyClan").id);
			screen.Close();

			// The first period's district won (its preview's attack): the rules' battle and reward, the war's points.
			GameStateManager.StartClanWarFirstPeriodBattle(0);
			GameStart.WinTheBattle();
			GameStart.Container.Use<IGuiManager>().TryGet<BattleEndDialog>().OnCloseButtonClick();
			GameStart.Logic.SendBatchForce();
			GameStart.RunUntil(() => GameStart.Logic.Clan.war.members[leaderId].points == 10, "the won base's points");
			GameStateManager.ReturnHome();
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location, "home", 60);

			// The first period's end: the next stage.
			GameStart.Logic.TimeProvider.Sync((long)war.stage.endTime + 1000);
			GameStart.RunUntil(() => GameStart.Logic.Clan.war.stage.id == "secondPeriod", "the second period");

			// The war's end: won, 10 points to none; the end report, the rewards.
			int bucks = GameStart.Logic.Data.self.player.resources["bucks"];
			GameStart.Logic.TimeProvider.Sync((long)GameStart.Logic.Clan.war.stage.endTime + 1000);
			GameStart.RunUntil(() => GameStart.Logic.Clan.war == null && GameStart.Logic.Data.self.lastClanWarId == GameStart.Logic.Clan.lastWarResultInfo?.warId, "the war's result applied");
			GameStart.RunUntil(() => GameStart.Container.Use<IGuiManager>().TryGet<ClanWarEndWindow>() != null, "the war's end window", 60);
			Assert.Equal(1, GameStart.Logic.Clan.warsWon);
			Assert.Equal(bucks + 100, GameStart.Logic.Data.self.player.resources["bucks"]);
			Assert.Equal(500, GameStart.Logic.Clan.unusedReward["bucks"]);

			// The clan base's truck takes the clan's reward once.
			var done = false;
			clans.UseClanWarRewards("bucks", () => done = true);
			GameStart.RunUntil(() => done, "the truck's collect");
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(500, GameStart.Logic.Clan.resources["bucks"]);
			var executed = _host.Server.Received.Count(r => r.Name == "execute");
			clans.UseClanWarRewards("bucks", null);
			GameStart.RunUntil(() => _host.Server.Received.Count(r => r.Name == "execute") > executed, "a second collect sent");
			HeadlessPlayer.RunFrames(10);
			Assert.Equal(500, GameStart.Logic.Clan.resources["bucks"]);
			Assert.Equal(500, (int)_host.Server.ClanOf(clanId)["resources"]["bucks"]);
		}

		/// <summary>
		/// A clan made before the hunt's next run: at its start (the stand-in's clock run ahead) the clan gets its hunt, the
		/// stand-in's clans its rivals; a won battle on the hunt's base counts its points for the member and the clan, which
		/// the group's points (its rivals') show first; the first chest (10 points) gives its 300 bucks once, a second collect is refused;
		/// after its end the first place's reward: the clan's bucks and the member's statue.
		/// </summary>
		[Fact]
		public void AClansHuntCountsAWonBattlesPointsAndItsFirstChestIsCollectedOnce()
		{
			Start();
			GameStart.Container.Use<IDataCenter>().ClanManager.CreateClan("Foxtrot", "", "", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the clan made");
			var clanId = GameStart.Logic.Clan.id;
			try
			{
				// The hunt's next run started a minute ago: the clan's hunt, its rivals the clans the stand-in keeps.
				ClockAt(NextRun("headhunting", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) + 60000);
				GameStart.Restart();
				GameStart.RunUntil(() => GameStart.Logic.Clan.headhunting?.rivalGroupId != null, "the clan's hunt", 60);
				var hunt = GameStart.Logic.Clan.headhunting;
				Assert.Contains("c1", hunt.rivalClansData.Keys);
				Assert.Contains("c2", hunt.rivalClansData.Keys);
				Assert.Equal(10, hunt.bases["0"].score);
				var model = GameStart.Container.Use<IDataCenter>().HeadhuntingModel;
				Assert.True(model.IsMapAvailableForActions("0"));

				// The hunt's base attacked (its preview's attack) and won: its 10 points the member's and the clan's.
				model.StartBattle("0");
				GameStart.WinTheBattle();
				GameStart.Container.Use<IGuiManager>().TryGet<BattleEndDialog>().OnCloseButtonClick();
				GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location, "home", 60);
				GameStart.Logic.SendBatchForce();
				GameStart.RunUntil(() => GameStart.Logic.Clan.headhunting.points == 10, "the hunt's points");
				Assert.Equal(10, model.UserMember.points);
				Assert.Equal(2, model.UserMember.attacksCount);

				// The group's points (getClansHhPoints): the clan first.
				model.UpdateRivalsData();
				GameStart.RunUntil(() => model.GroupPoints.Count == hunt.rivalClansData.Count + 1, "the group's points");
				Assert.Equal(10, model.GetPoints(clanId));
				Assert.Equal(0, model.GetPlace(clanId));

				// The first chest, reached (what its tooltip's collect sends): its 300 bucks, once.
				Assert.Equal(new[] { 0 }, model.AvailableChestsRewards);
				int bucks = GameStart.Logic.Data.self.player.resources["bucks"];
				int[] heroes = null;
				GameStart.Logic.ServerCommands.CollectHeadhuntingChest(0, got => heroes = got);
				GameStart.RunUntil(() => heroes != null, "the chest collected");
				Assert.Equal(bucks + 300, GameStart.Logic.Data.self.player.resources["bucks"]);
				Assert.Empty(model.AvailableChestsRewards);
				var executed = _host.Server.Received.Count(r => r.Name == "execute");
				GameStart.Logic.ServerCommands.CollectHeadhuntingChest(0, null);
				GameStart.RunUntil(() => _host.Server.Received.Count(r => r.Name == "execute") > executed, "a second collect sent");
				HeadlessPlayer.RunFrames(10);
				Assert.Equal(bucks + 300, GameStart.Logic.Data.self.player.resources["bucks"]);

				// Past the hunt's end: its result, the first place, whose reward gives the clan its 1000 bucks and the
				// member the cup statue, which the final reward row's statue button places on his base.
				GameStart.Logic.TimeProvider.Sync((long)(hunt.endTime + GameStart.Logic.Defs.headhunting.maxCalculateResultDelay) + 1000);
				GameStart.RunUntil(() => GameStart.Logic.Clan.headhunting.result != null, "the hunt's result");
				Assert.Equal(0, GameStart.Logic.Clan.headhunting.result.place);
				Assert.Equal(1000, GameStart.Logic.Clan.resources["bucks"]);
				var row = GameStart.Container.Use<IViewModelFactory>().CreateViewModel<Rambo.Gui.Controllers.Clans.Headhunting.ClanHeadhuntingFinalRewardItemViewModel>();
				row.Initialize("first");
				Assert.True(row.IsRewardReady);
				row.TakeStatue();
				HeadlessPlayer.RunFrames(5);
				UnityEngine.Object.FindObjectsOfType<BuyTool>().Single().OnAccepted();
				GameStart.RunUntil(() => GameStart.Count("cupStatue") == 1 && model.IsFinalRewardCollected(), "the statue placed");
			}
			finally
			{
				_host.Server.ClockAheadForTest = TimeSpan.Zero;
			}
		}

		/// <summary>
		/// The cup's next run: two players score its 10 points for the rock (the first earlier) and are matched with the
		/// players the stand-in keeps in the run; a collect before the run's end is refused; in its rewarding stage (the
		/// clock run ahead) the second is placed second, which no reward holds, and the first first, whose reward is 500
		/// bucks and the cup statue, which the statue tool places on his base.
		/// </summary>
		[Fact]
		public void TheCupPlacesItsPlayersByTheirScoresAtItsStagesEndAndItsFirstCollectsTheStatue()
		{
			var run = NextRun("cup", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
			try
			{
				// The first player, an hour into the run: the rock's 10 points; his opponents; a collect refused.
				ClockAt(run + 3600000);
				var first = Start();
				var firstId = GameStart.Logic.Data.self.userId;
				var cup = GameStart.Container.Use<IDataCenter>().CompetitionsModel["cup"];
				Assert.Equal(10, cup.Score);
				cup.RefreshOpponents();
				GameStart.RunUntil(() => GameStart.Logic.Queries.GetEventOpponents(cup.EventId) != null, "the first's opponents");
				var executed = _host.Server.Received.Count(r => r.Name == "execute");
				cup.TryCollectRewards();
				GameStart.Logic.ServerCommands.CollectCompetitionReward("cup");
				GameStart.RunUntil(() => _host.Server.Received.Count(r => r.Name == "execute") > executed, "the collect sent");
				HeadlessPlayer.RunFrames(10);
				Assert.Equal(executed + 1, _host.Server.Received.Count(r => r.Name == "execute"));
				Assert.False(GameStart.Logic.Data.self.competitions["cup"].commonRewardCollected);

				// The second player, later: his opponent the first.
				Start();
				cup = GameStart.Container.Use<IDataCenter>().CompetitionsModel["cup"];
				Assert.Equal(10, cup.Score);
				cup.RefreshOpponents();
				GameStart.RunUntil(() => GameStart.Logic.Queries.GetEventOpponents(cup.EventId)?.Contains(firstId) == true, "the second's opponents");

				// The rewarding stage: the second is second, with no reward for it.
				ClockAt(StageStart("cup", run, 2) + 3600000);
				GameStart.Restart();
				cup = GameStart.Container.Use<IDataCenter>().CompetitionsModel["cup"];
				cup.TryCalculateResult();
				GameStart.RunUntil(() => cup.IsResultCalculated, "the second's place");
				Assert.Equal(1, cup.Place);
				cup.TryCollectRewards();
				HeadlessPlayer.RunFrames(10);
				Assert.False(GameStart.Logic.Data.self.competitions["cup"].commonRewardCollected);

				// The first is first: the reward's statue, placed by the statue tool.
				StartAgain(first);
				cup = GameStart.Container.Use<IDataCenter>().CompetitionsModel["cup"];
				cup.TryCalculateResult();
				GameStart.RunUntil(() => cup.IsResultCalculated, "the first's place");
				Assert.Equal(0, cup.Place);
				int bucks = GameStart.Logic.Data.self.player.resources["bucks"];
				cup.TryCollectRewards();
				GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<BuyTool>().Any(), "the statue tool");
				UnityEngine.Object.FindObjectsOfType<BuyTool>().Single().OnAccepted();
				GameStart.RunUntil(() => GameStart.Count("cupStatue") == 1, "the statue placed");
				Assert.True(GameStart.Logic.Data.self.competitions["cup"].commonRewardCollected);
				Assert.Equal(bucks + 500, GameStart.Logic.Data.self.player.resources["bucks"]);
				Assert.False(cup.CanCollectStatue);
			}
			finally
			{
				_host.Server.ClockAheadForTest = TimeSpan.Zero;
			}
		}
	}
}
