using System.Linq;
using Elravan.Common;
using Rambo.Battle.Initialization;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements.GlobalItemPopups;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tools;
using UnityEngine;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// A battle on a global map NPC cell from the start, as a user runs it: the cell's popup's attack, the battle in
	/// the local simulation to its end, the battle end dialog and back home, with the result kept by the server stand-in
	/// (a restart too), and the replay the stand-in kept plays.
	/// </summary>
	[Collection("Engine")]
	public class BattleJobsTests : IClassFixture<GameServerHost>
	{
		private readonly GameServerHost _host;

		public BattleJobsTests(GameServerHost host)
		{
			_host = host;
		}

		[Fact]
		public void ABattleOnAnNpcCellRunsToItsEndAndThePlayerComesHome()
		{
			GameStart.ToHomeBase(_host);
			var userId = GameStart.Logic.Data.self.userId;

			// A building bought before the battle.
			GameStart.Container.Use<IBuyToolService>().BuyMapItem("resGenerator", null);
			HeadlessPlayer.RunFrames(5);
			GameStart.TapMenuButton(Object.FindObjectsOfType<BuyTool>().First(), Rambo.Views.Behaviours.CanvasButtonType.Accept);
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(1, GameStart.Count("resGenerator"));

			// On the Fight button's global map the informers' cell, closed without its event, opens no popup: no attack is
			// offered. Zone1's popup attacks.
			GameStart.ToTheGlobalMap();
			Assert.Null(GameStart.TapCell<GlobalItemPopup>("informers1"));
			GameStart.Tap(GameStart.TapCell<GlobalItemPopup>("zone1"), "Back/Buttons/AttackButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Fight, "battle: " + GameStateManager.GameState, 60);
			// The stand-in keeps the replay the rules make at the battle's end under its battle id.
			GameStart.RunUntil(() => GameStart.Logic.Data.self.currentBattle != null, "the battle's start command");
			var battleId = userId + "_" + haxe.lang.Runtime.toString(GameStart.Logic.Data.self.currentBattle.startTime);

			// No squad is deployed: the battle's clock starts after its start delay and the attacker loses at its
			// end. The engine's time scale runs the simulation's own time faster.
			Time.timeScale = 100;
			try
			{
				GameStart.RunUntil(() => GameStart.Container.Use<IGuiManager>().TryGet<BattleEndDialog>() != null, "the battle end dialog", 60);
			}
			finally
			{
				Time.timeScale = 1;
			}
			GameStart.HomeFromTheBattle();

			Assert.Equal(1, GameStart.Count("resGenerator"));
			Assert.Equal(1, _host.Server.CommandNames.Count(n => n == "startCellBattle"));
			var kept = _host.Server.StateOf(userId);
			Assert.Equal(1, (int)kept["self"]["globalMap"]["openCells"]["zone1"]["attackAttemptCounter"]);
			Assert.Null(kept["self"]["currentBattle"]);

			// After a restart the building is still there.
			GameStart.Restart();
			Assert.Equal(1, GameStart.Count("resGenerator"));

			// The replay plays as a battle report's replay button plays it, and its end leads home.
			var request = new LoadReplayRequest(battleId);
			request.Complete += r =>
			{
				IReplayDataProvider replay;
				Assert.Null(GameStart.Container.Use<IGuiManager>().DeserializeReplayOrShowDialog(r.ResponseBody, out replay));
				GameStateManager.WatchReplay("npcOutpost_name", replay);
			};
			request.Start();
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Fight, "the replay: " + GameStateManager.GameState, 60);
			Time.timeScale = 100;
			try
			{
				GameStart.RunUntil(() => GameStart.Container.Use<IGuiManager>().TryGet<ReplayEndDialog>() != null, "the replay's end", 60);
			}
			finally
			{
				Time.timeScale = 1;
			}
			((UnityEngine.UI.Button)typeof(ReplayEndDialog).GetField("_homeButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(GameStart.Container.Use<IGuiManager>().TryGet<ReplayEndDialog>())).onClick.Invoke();
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location, "home after the replay: " + GameStateManager.GameState, 60);
		}

		/// <summary>
		/// The battle screen: a deploy tapped outside the deploy zone is refused with its alert; the retreat button's
		/// first tap only asks to confirm, the battle goes on; the second retreats the deployed squad and the battle ends lost.
		/// The artillery's button takes the battle's tool, whose shot without energy is refused with its alert, and the squad's
		/// button takes it back. Back on the map,
		/// the cell's popup shows the reward at stake the attack drew, each amount beside its resource's icon.
		/// </summary>
		[Fact]
		public void TheRetreatButtonTappedTwiceEndsTheBattleLost()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.ToTheGlobalMap();
			GameStart.Tap(GameStart.TapCell<GlobalItemPopup>("zone1"), "Back/Buttons/AttackButton");
			GameStart.RunUntil(() => Object.FindObjectsOfType<ScreenBattle>().FirstOrDefault() != null && evtedor.battle.State.instance != null, "the battle screen", 60);
			var screen = Object.FindObjectsOfType<ScreenBattle>().First();
			// The squad's button, in its deploy mode, shows its frames and the deploy action's image.
			Assert.Equal(("squad_frame_deploy", "action_frame_deploy", "deploy"), GameStart.Field<RectTransform>(screen, "_squadsContainer").GetComponentsInChildren<ScreenBattleGroup>()
				.Select(g => (GameStart.Field<UnityEngine.UI.Image>(g, "_frameImage").sprite?.name, GameStart.Field<UnityEngine.UI.Image>(g, "_actionFrame").sprite?.name, GameStart.Field<UnityEngine.UI.Image>(g, "_actionImage").sprite?.name)).Single());
			var errors = new System.Collections.Generic.List<string>();
			Application.LogCallback log = (condition, stack, type) =>
			{
				if (type == LogType.Error || type == LogType.Exception)
					errors.Add(condition);
			};
			Application.logMessageReceived += log;
			var tool = (Rambo.Battle.BattleTool)typeof(ScreenBattle).GetField("_battleTool", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(screen);
			tool.Switch("deploy", 3);
			// A tap outside the deploy zone deploys nothing and says where to deploy.
			tool.OnClick(new Vector2(-20, -20));
			HeadlessPlayer.RunFrames(2);
			Assert.Equal("Deploy your troops in the deploy zone", ((UnityEngine.UI.Text)GameStart.Field(Object.FindObjectsOfType<ScreenMessage>().Single(), "_messageText")).text);
			tool.OnClick(new Vector2(38, 38));
			HeadlessPlayer.RunFrames(10);
			// The artillery's button (its cost 5) takes the battle's tool; with no energy (a new player's battle has none), its
			// shot on the map is refused and says why, the energy untouched.
			var actions = GameStart.Field<UnityEngine.UI.GridLayoutGroup>(screen, "_actionsContainer");
			Assert.Equal("5", GameStart.Field<UnityEngine.UI.Text>(actions.GetComponentInChildren<Rambo.Gui.Controllers.Elements.BattleActionButton>(), "_energy").text);
			GameStart.Tap(actions, "ActionButton(Clone)");
			Assert.Equal("artillery", GameStart.Field<Rambo.Battle.BattleAction>(tool, "_currentTool").Name);
			Assert.Equal(0, evtedor.battle.State.instance.getEnergy());
			tool.OnClick(new Vector2(20, 20));
			Time.timeScale = 100;
			try
			{
				GameStart.RunUntil(() => ((UnityEngine.UI.Text)GameStart.Field(Object.FindObjectsOfType<ScreenMessage>().Single(), "_messageText")).text == "Not enough energy", "the artillery's refusal");
			}
			finally
			{
				Time.timeScale = 1;
			}
			Assert.Equal(0, evtedor.battle.State.instance.getEnergy());
			// The squad's button takes the tool back for the deployed squad (its flare).
			GameStart.Tap(GameStart.Field<RectTransform>(screen, "_squadsContainer"), "SquadButton(Clone)");
			Assert.Equal("flare", GameStart.Field<Rambo.Battle.BattleAction>(tool, "_currentTool").Name);
			Assert.False(actions.GetComponentInChildren<Rambo.Gui.Controllers.Elements.BattleActionButton>().Selected);
			GameStart.Tap(screen, "RetreatButton");
			HeadlessPlayer.RunFrames(10);
			Assert.Null(gui.TryGet<BattleEndDialog>());
			GameStart.Tap(screen, "RetreatButton");
			Time.timeScale = 100;
			try
			{
				GameStart.RunUntil(() => gui.TryGet<BattleEndDialog>() != null, "the battle end dialog", 60);
			}
			finally
			{
				Time.timeScale = 1;
			}
			// The battle's screen, its buttons and squad button among them, logged no error.
			Application.logMessageReceived -= log;
			Assert.Empty(errors.Distinct());
			var defeat = (UnityEngine.UI.Text)typeof(BattleEndDialog).GetField("_defeatText", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(gui.TryGet<BattleEndDialog>());
			Assert.True(defeat.gameObject.activeSelf);

			// Back on the map, zone1's popup shows the reward at stake the attack drew: each resource's amount beside its
			// resource's icon.
			HeadlessPlayer.RunFrames(1);
			GameStart.Tap(gui.TryGet<BattleEndDialog>(), "CloseButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.GlobalMap, "the global map after the retreat", 60);
			var reward = GameStart.Logic.Data.self.globalMap.openCells["zone1"].battleReward.resources;
			var popup = GameStart.TapCell<GlobalItemPopup>("zone1");
			var rows = GameStart.Field<RectTransform>(GameStart.Field<GlobalItemPopupRewardsContainer>(popup, "_rewards"), "_resourceRewardsContainer").GetComponentsInChildren<Rambo.Gui.Controllers.Elements.RewardElement>();
			Assert.Equal(new[] { "bucks", "iron" }, reward.Keys.OrderBy(k => k));
			Assert.Equal(2, rows.Length);
			foreach (var row in rows)
			{
				Assert.NotNull(row.RewardIcon.sprite);
				Assert.Equal(Vector3.one, row.RewardIcon.transform.localScale);
				Assert.Equal(Rambo.Utils.Formatter.SplitNumber(reward[row.RewardIcon.sprite.name]), GameStart.Field<UnityEngine.UI.Text>(row, "_value").text);
			}
			Assert.Equal(new[] { "bucks", "iron" }, rows.Select(r => r.RewardIcon.sprite.name).OrderBy(n => n));
		}
	}
}
