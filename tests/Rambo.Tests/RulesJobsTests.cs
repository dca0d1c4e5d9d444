using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json.Nodes;
using evtedor;
using evtedor.core;
using haxe.root;
using lanvetor;
using lanvetor.rambo.gameData;
using Rambo.Common;
using Rambo.GlobalMap;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements.GlobalItemPopups;
using Rambo.Gui.Controllers.Indicators;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Rambo.Tests
{
	/// <summary>
	/// The rules as the client joins them, over the project's new player's state and defs (008_evtedor/data):
	/// the commands called through CommandAPI, each run's Set and Delete changes dispatched into the client's
	/// wrappers (GameData) as NativeSharedLogic.DispatchChanges does.
	/// </summary>
	public class RulesJobsTests
	{
		const double Day = 86400000.0;

		internal sealed class Client : Logger
		{
			public readonly Context context;
			public readonly GameData data;
			public readonly CommandAPI commands;
			public double time = Day;
			int commandId;

			public Client(string state = null)
			{
				this.context = new Context(this);
				object stateHaxe = haxe.Json.parse(state ?? ModulesProgressionTests.Data("state.json"));
				this.context.init(stateHaxe, haxe.Json.parse(ModulesProgressionTests.Data("defs.json")), new Array(new object[0]));
				this.data = new GameData(stateHaxe);
				this.commands = new CommandAPI((name, args, callback) =>
				{
					object run = this.context.execute(++this.commandId, this.time, name, args);
					this.Dispatch((Array) haxe.lang.Runtime.getField(run, "changes", 1288483075, true));
					callback(haxe.lang.Runtime.getField(run, "result", 142895325, true));
				});
			}

			public void trace(string message)
			{
			}

			public void Dispatch(Array changes)
			{
				for (int i = 0; i < changes.length; i++)
				{
					Change change = (Change) changes.__get(i);
					Array path = change is Change_Set ? ((Change_Set) change).path : change is Change_Delete ? ((Change_Delete) change).path : null;
					if (path == null)
					{
						continue;
					}
					Stack<string> keys = new Stack<string>();
					for (int k = path.length; k-- > 0; )
					{
						keys.Push(haxe.lang.Runtime.toString(path.__get(k)));
					}
					this.data.Dispatch(keys, change is Change_Set ? ((Change_Set) change).newValue : null);
				}
			}
		}

		[Fact]
		public void ChangeIntoKeysTheStateLacksReachesTheWrapperAndARemovalThereChangesNothing()
		{
			Client client = new Client();
			client.commands.SessionStart(0);
			Assert.Equal(0, client.data.self.baseSkin.skinsProgress["stone"]);

			// The stone skin's condition: an obstacle cleared makes it available and new.
			client.time += 1000;
			client.commands.ClearObstacle(1, false);
			Assert.Equal(1, client.data.self.baseSkin.skinsProgress["stone"]);
			Assert.True(client.data.self.baseSkin.skins["stone"]);
			Assert.Equal(new[]{"stone"}, client.data.self.baseSkin.newAvailableSkins);
			client.commands.CleanNewAvailableSkins();
			Assert.Null(client.data.self.baseSkin.newAvailableSkins);

			// A deep link's campaign offer: a new tier under the current offers.
			Assert.Empty(client.data.self.offers.current);
			bool applied = false;
			client.commands.ApplyDeepLinkCampaign("spring", (result) => applied = result);
			Assert.True(applied);
			Assert.Equal("springPack", client.data.self.offers.current["springPack"]["deepLink"].tier);
			// Once only.
			client.commands.ApplyDeepLinkCampaign("spring", (result) => applied = result);
			Assert.False(applied);

			// A removal under a parent the player lacks (a battle end's of an ad reward bonus), as the server sends it.
			Assert.Null(client.data.self.rewardedVideoData.currentRewards);
			Array changes = client.context.applyChanges(new Array(new object[]{haxe.Json.parse("{\"path\": [\"self\", \"rewardedVideoData\", \"currentRewards\", \"adRewardBonus\"]}")}));
			Assert.Equal(0, changes.length);
			client.Dispatch(changes);
		}

		[Fact]
		public void AirportContractRunsToFinishedAndIsCollected()
		{
			Client client = new Client();
			client.commands.SessionStart(0);
			ContractSlotData slot = client.data.self.airport.contractSlots[0];
			Assert.Equal("Ready", slot.state.stateId);
			Assert.Equal("cargo", slot.data.contractType);
			int bucks = client.data.self.player.resources["bucks"], iron = client.data.self.player.resources["iron"];

			client.time += 1000;
			client.commands.StartContract(0, false);
			Assert.Equal("Processing", client.data.self.airport.contractSlots[0].state.stateId);
			Assert.Equal(bucks - 10, client.data.self.player.resources["bucks"]);
			// Not over yet, and not sped up: refused.
			Assert.ThrowsAny<System.Exception>(() => client.commands.FinishContract(0, false));

			client.time += 60000;
			client.commands.FinishContract(0, false);
			Assert.Equal("Finished", client.data.self.airport.contractSlots[0].state.stateId);
			client.commands.CollectContractReward(0);
			Assert.Equal(iron + 30, client.data.self.player.resources["iron"]);
			Assert.Equal(1, client.data.self.airport.completedContractsCount);
			// The next offer in the same slot, which the client's contract model keeps.
			Assert.Same(slot, client.data.self.airport.contractSlots[0]);
			Assert.Equal("Ready", slot.state.stateId);
		}

		internal static JsonNode Post(HttpClient http, GameServerHost host, string name, params string[] fields)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			for (int i = 0; i < fields.Length; i += 2)
			{
				form[fields[i]] = fields[i + 1];
			}
			HttpResponseMessage reply = http.PostAsync(host.BaseUrl + name, new FormUrlEncodedContent(form)).Result;
			return JsonNode.Parse(reply.Content.ReadAsStringAsync().Result);
		}

		[Fact]
		public void AnotherPlayersMapIsShownWithItsOwnerAndTheOwnerGoesBackHome()
		{
			using (GameServerHost host = new GameServerHost())
			using (HttpClient http = new HttpClient())
			{
				string other = (string) Post(http, host, "register")["userId"];
				string otherMap = (string) Post(http, host, "init", "userId", other)["state"]["self"]["primaryMap"];
				string me = (string) Post(http, host, "register")["userId"];
				JsonNode init = Post(http, host, "init", "userId", me);
				Client client = new Client(init["state"].ToJsonString());
				string sessionId = (string) init["sessionId"];

				// The client's map model reads the map's owner when the map changes.
				OwnerData ownerAtMap = null;
				client.data.mapChanged += (map) => ownerAtMap = client.data.owner;
				JsonNode visit = Post(http, host, "switch", "sessionId", sessionId, "mapId", otherMap, "isNpc", "false");
				client.Dispatch(client.context.switchToOther(haxe.Json.parse(visit["state"].ToJsonString())));
				Assert.Equal(other, client.data.map.owner);
				Assert.NotNull(ownerAtMap.heroes);

				JsonNode home = Post(http, host, "switch", "sessionId", sessionId, "mapId", "-1", "isNpc", "false");
				client.Dispatch(client.context.switchToSelf(haxe.Json.parse(home["state"].ToJsonString())));
				Assert.Equal(me, client.data.map.owner);
				Assert.Null(client.data.owner);
			}
		}

		[Fact]
		public void EachCellIsBuiltAsItsDefsKindAndAZoneIsAPlainCell()
		{
			Client client = new Client();
			client.time = 1797206400000.0;
			client.commands.SessionStart(0);
			Assert.IsType<MineMapCell>(client.data.self.globalMap.openCells["mine1"]);
			Assert.NotNull(CastTools.as_MineMapCell(client.context.storage._get(new Array(new object[]{"self", "globalMap", "openCells", "mine1"}))));
			Assert.IsType<GlobalMapCell>(client.data.self.globalMap.openCells["zone1"]);
			Assert.IsType<NpcChainMapCell>(client.data.self.globalMap.openCells["chain1"]);
		}
	}

	/// <summary>
	/// The rules' jobs from the start: the regular NPC chain spawns at a new player's first session start, a
	/// restart's session start keeps it; a won battle starts the informers event.
	/// </summary>
	[Collection("Engine")]
	public class RulesStartTests : IClassFixture<GameServerHost>
	{
		private readonly GameServerHost _host;

		public RulesStartTests(GameServerHost host)
		{
			_host = host;
		}

		[Fact]
		public void TheRegularChainSpawnsOnItsCellAtTheFirstSessionAndARestartKeepsIt()
		{
			GameStart.ToHomeBase(_host);
			var userId = GameStart.Logic.Data.self.userId;
			Assert.Equal("raidChain", GameStart.Container.Use<IDataCenter>().NpcChainsModel.ChainData.Keys.Single());
			Assert.IsType<NpcChainMapCell>(GameStart.Logic.Data.self.globalMap.openCells["chain1"]);
			double endTime = GameStart.Logic.Data.self.npcChains["raidChain"].endTime;
			GameStart.Logic.SendBatchForce();
			GameStart.RunUntil(() => _host.Server.StateOf(userId)["self"]["npcChains"]?["raidChain"] != null, "the stand-in keeps the chain");

			// The new player's squads have no hero to lead the raid: refused, the chain stays unstarted.
			string refused = null;
			GameStart.Logic.CommandFailed += message => refused = message;
			GameStart.Logic.Commands.StartChainEvent("raidChain");
			GameStart.RunUntil(() => refused != null, "the start without a hero refused");
			Assert.Equal(0, GameStart.Logic.Data.self.npcChains["raidChain"].state);

			// The game's own reload: its session start (in the rules and at the stand-in) finds this period's chain.
			GameStart.Restart();
			Assert.Equal(endTime, GameStart.Logic.Data.self.npcChains.Single().Value.endTime);
			GameStart.Logic.SendBatchForce();
			GameStart.RunUntil(() => (int)_host.Server.StateOf(userId)["self"]["sessionNumber"] == 2, "the stand-in ran the second session start");
			Assert.Single(_host.Server.StateOf(userId)["self"]["npcChains"].AsObject());
		}

		/// <summary>
		/// A troop for the raid chain hired as a player hires it: the Fight button's global map, the raid chain's cell,
		/// the chain list's go button, then on the chain's map (no squad hired) its hire button opens the units dialog;
		/// the squad's unit slot opens the unit list (the rifleman picked), and the dialog's hire with riflemen but no
		/// hero is refused with its alert and starts no hire; the squad's hero card opens the hero screen (the sniper
		/// picked), and the hire then gives the chain's squad the sniper and 10 riflemen, at the stand-in too, and the
		/// chain's map offers its start: the first cell's popup (tapped on the chain's map) attacks, which asks to start
		/// the chain, whose yes starts it, at the stand-in too; the popup's visit shows the cell's base.
		/// </summary>
		[Fact]
		public void AChainTroopIsHiredWithItsHeroAndRefusedWithoutOne()
		{
			GameStart.ToHomeBase(_host);
			var userId = GameStart.Logic.Data.self.userId;
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "FightButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.GlobalMap, "the global map");
			GameObject.Find("chain1").GetComponent<Rambo.GlobalMap.NpcChainView>().OnPointerClick(null);
			GameStart.Tap(Object.FindObjectsOfType<Rambo.Gui.Controllers.NpcChain.NpcChainSelectScreenElement>().Single(e => e.Data != null), "Available/Preview/GoButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.NpcChainGlobalMap, "the chain's map");
			GameStart.Tap(gui.TryGet<ScreenNpcChain>(), "Buttons/HireAndStart/HireButton");

			// The squad's unit slot: the unit list, where the rifleman's tap picks it and reopens the dialog.
			var squad = gui.TryGet<NpcChainUnitsDialog>().GetComponentInChildren<Rambo.Gui.Controllers.TroopsTemplates.SquadBufferView>();
			((Button)GameStart.Field(squad, "_selectUnitsButton")).onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			GameStart.Tap(gui.TryGet<UnitSelectDialog>().GetComponentsInChildren<UnitSelectItem>().Single(i => (string)GameStart.Field(i, "_unitDefId") == "rifleman"), "MainButton");
			var units = gui.TryGet<NpcChainUnitsDialog>();
			Assert.Equal("rifleman", units.ViewModel.SquadBufferViewModels.Single().UnitDefId);

			// Refused by the dialog: its alert, and no hire starts.
			((Button)GameStart.Field(GameStart.Field(units, "_hireButton"), "_button")).onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			Assert.Equal("Each squad of the raid needs a hero and its units.", ((Text)GameStart.Field(Object.FindObjectsOfType<ScreenMessage>().Single(), "_messageText")).text);
			Assert.Null(units.ViewModel.HireScenarioViewModel);

			// The squad's hero card: the hero screen, where the sniper's tap picks it and reopens the dialog.
			int sniper = GameStart.Logic.Data.self.heroes.Keys.Single();
			((Button)GameStart.Field(units.GetComponentInChildren<Rambo.Gui.Controllers.TroopsTemplates.SquadBufferView>(), "_selectHeroButton")).onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			GameStart.Tap(((Component)gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.Heroes.Select.ScreenHeroSelect"))).GetComponentsInChildren<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Single(i => i.HeroId == sniper), "MainButton");
			units = gui.TryGet<NpcChainUnitsDialog>();
			var squadId = units.ViewModel.SquadBufferViewModels.Single().SquadId;
			((Button)GameStart.Field(GameStart.Field(units, "_hireButton"), "_button")).onClick.Invoke();
			GameStart.RunUntil(() => GameStart.Logic.Data.self.npcChains["raidChain"].squads[squadId].heroId == sniper, "the sniper hired");
			Assert.Equal(10, GameStart.Logic.Data.self.npcChains["raidChain"].squads[squadId].units.count);
			Assert.True(gui.TryGet<ScreenNpcChain>().transform.Find("Buttons/HireAndStart/StartButton").gameObject.activeInHierarchy);
			GameStart.Logic.SendBatchForce();
			GameStart.RunUntil(() => (int?)_host.Server.StateOf(userId)["self"]["npcChains"]["raidChain"]["squads"][squadId.ToString()]["heroId"] == sniper, "the stand-in hired the sniper");

			// The chain's first cell, tapped on its map: its popup's attack, the squads hired, asks to start the chain,
			// whose yes starts it; its visit then shows the cell's base.
			var popup = TapChainCell(0);
			Assert.Equal("Camp", popup.transform.Find("Back/Title").GetComponent<Text>().text);
			GameStart.Tap(popup, "Back/Buttons/AttackButton");
			GameStart.Tap(Object.FindObjectsOfType<SimpleDialog>().Single(), "CommonBlock/YesButton");
			GameStart.RunUntil(() => GameStart.Logic.Data.self.npcChains["raidChain"].state == 1, "the chain started");
			GameStart.Tap(TapChainCell(0), "Back/Buttons/VisitButton");
			GameStart.RunUntil(() => gui.TryGet<Rambo.Gui.Controllers.PreviewScreens.ScreenNpcChainCellPreview>() != null, "the cell's base shown", 60);
			// What the chain's map sent (on its return after the hire, the chain's start) is answered too: no batch is left
			// for the next start, and the stand-in keeps the chain started.
			var answered = false;
			GameStart.Logic.SendBatchForce().Complete += _ => answered = true;
			GameStart.RunUntil(() => answered, "the last batch answered");
			Assert.Equal(1, (int)_host.Server.StateOf(userId)["self"]["npcChains"]["raidChain"]["state"]);
		}

		/// <summary>
		/// A won battle on zone1 starts the informers event with a lucky unit among the player's units (the
		/// rifleman, its only one): at home the event's indicator opens the informers dialog, which names it
		/// with its icon. The win's one squad of riflemen is fewer than the lucky count: no lucky drop.
		/// </summary>
		[Fact]
		public void AWonBattleStartsTheInformersEventWhoseDialogShowsTheLuckyUnit()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.WinTheOutpostBattle();
			GameStart.HomeFromTheBattle();
			Assert.Equal("rifleman", GameStart.Logic.Data.self.informers.luckyUnit);

			var warned = new List<string>();
			Application.LogCallback log = (condition, stack, type) =>
			{
				if (type != LogType.Log)
					warned.Add(condition);
			};
			Application.logMessageReceived += log;
			var indicator = Object.FindObjectsOfType<ScreenMain>().First().GetComponentInChildren<InformersIndicatorView>(true);
			Assert.True(indicator.gameObject.activeSelf);
			Assert.Equal(Color.white, GameStart.Field<Text>(indicator, "_informersCountLabel").color);
			((SpecialButton)typeof(BaseIndicatorView<InformersIndicatorViewModel>).GetField("_button", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(indicator)).onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			Application.logMessageReceived -= log;
			var dialog = gui.TryGet<InformersView>();
			Assert.Equal("rifleman", dialog.ViewModel.LuckyUnitsIcon);
			Assert.Equal("Win with 2 squads of Rifleman to find more informers.", dialog.ViewModel.LuckyUnitsDescription);
			// The informers found so far, in the colour of a base still locked (not the blank, unseen one).
			var count = (Text)GameStart.Field(dialog, "_informersCount");
			Assert.Equal(dialog.ViewModel.InformersCountText, count.text);
			Assert.Equal(Color.white, count.color);
			Assert.Empty(warned);
			// One squad of the lucky unit: an informer may drop, never the lucky two.
			Assert.InRange(GameStart.Logic.Data.self.heroBoostConsumables.GetValueOrDefault("informer"), 0, 1);
		}

		/// <summary>
		/// The second won battle (the outpost's, then the camp's) brings the two informers the event asks for:
		/// the informers' base opens on its cell, the battle ends in its dialog and the player comes home; the
		/// global map then shows the base on its cell, whose popup offers its attack (the map follows the
		/// player's data that each switch home brings anew); a restart from the state the stand-in kept finds the base.
		/// </summary>
		[Fact]
		public void TheSecondWonBattleOpensTheInformersBaseEndsInItsDialogAndThePlayerGoesHome()
		{
			GameStart.ToHomeBase(_host);
			GameStart.WinTheOutpostBattle();
			GameStart.HomeFromTheBattle();
			Assert.Null(GameStart.Logic.Data.self.informers.baseCellId);

			GameStart.WinTheOutpostBattle("story1");
			Assert.Equal("informers1", GameStart.Logic.Data.self.informers.baseCellId);
			Assert.IsType<InformersMapCell>(GameStart.Logic.Data.self.globalMap.openCells["informers1"]);
			GameStart.HomeFromTheBattle();

			GameStart.ToTheGlobalMap();
			Assert.IsType<InformersGlobalMapItemView>(Object.FindObjectsOfType<GlobalMapItemView>().Single(v => v.name == "informers1"));
			var popup = GameStart.TapCell<GlobalItemPopup>("informers1");
			Assert.True(popup.transform.Find("Back/Buttons/AttackButton").gameObject.activeSelf);
			GameStart.Tap(GameStart.TapCell<GlobalItemPopup>("home"), "Back/Buttons/GoHomeButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location, "home");

			GameStart.Logic.SendBatchForce();
			GameStart.RunUntil(() => _host.Server.StateOf(GameStart.Logic.Data.self.userId)["self"]["informers"]["baseCellId"] != null, "the stand-in keeps the base");
			GameStart.Restart();
			Assert.IsType<InformersMapCell>(GameStart.Logic.Data.self.globalMap.openCells["informers1"]);
		}

		/// <summary>A tap on the chain map's cell (its object's pointer handler: it has no bubble); the popup it opens.</summary>
		private static NpcChainGlobalItemPopup TapChainCell(int cellId)
		{
			Object.FindObjectsOfType<NpcChainItem>().Single(i => i.ChainMapCellId == cellId).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
			HeadlessPlayer.RunFrames(2);
			return Object.FindObjectsOfType<NpcChainGlobalItemPopup>().Single();
		}
	}
}
