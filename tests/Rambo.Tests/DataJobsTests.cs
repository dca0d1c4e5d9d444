using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Elravan.Common;
using Elravan.Gui;
using Rambo.Common;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using UnityEngine;
using Xunit;

namespace Rambo.Tests
{
	[Collection("Engine")]
	public class DataJobsTests : IClassFixture<GameServerHost>
	{
		private readonly GameServerHost _host;

		public DataJobsTests(GameServerHost host)
		{
			_host = host;
		}

		private static Type ClientType(string name)
		{
			return typeof(GameStateManager).Assembly.GetTypes().First(t => t.Name == name || t.FullName == name);
		}

		private static object Call(object o, string method, params object[] args)
		{
			var m = o.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.First(x => x.Name == method && x.GetParameters().Length == args.Length
					&& x.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(b => b));
			return m.Invoke(o, args);
		}

		/// <summary>
		/// The market's Economy tab, tapped in the market the shop button opens, lists the buyable producer and
		/// storage, each showing its def's cost (a price slot's label and icon a resource); buying the producer (its
		/// item's tap, the buy tool's accept) starts building it for the price shown; the storage, tapped while the
		/// only builder is busy, is refused by the builders' dialog, nothing spent or sent. After a restart the tab's items,
		/// seen in the session before, are no longer new.
		/// </summary>
		[Fact]
		public void TheEconomyTabListsBuyableItemsAndBuyingOnePlacesIt()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.ScreenLocal>(), "ShopButton");
			var market = gui.TryGet(ClientType("ScreenPlayerMarket"));
			GameStart.TapTab(market, "Economy");
			var content = GameStart.Field(market, "_curContent");
			var listed = ((System.Collections.IEnumerable)GameStart.Field(content, "_entries")).Cast<object>().Select(e => (string)e.GetType().GetField("DefId").GetValue(e)).ToList();
			Assert.Contains("resGenerator", listed);
			Assert.Contains("resourceStorage", listed);

			// Each item the tabs offer (not locked) shows its cost: the bucks', the wood's and the iron's.
			var priced = new System.Collections.Generic.List<string>();
			foreach (var tab in new[] { "Defense", "Support", "Economy" })
			{
				GameStart.TapTab(market, tab);
				foreach (var element in UnityEngine.Object.FindObjectsOfType(ClientType("Rambo.Gui.Controllers.Elements.Market.MapItemElement")))
				{
					var data = (Rambo.Gui.Data.MarketElementData)element.GetType().GetProperty("Data").GetValue(element);
					if (data != null && !(bool)element.GetType().GetProperty("Locked").GetValue(element))
						priced.Add(AssertMarketItemShowsItsCost(data.DefId));
				}
			}
			Assert.Contains("resGenerator", priced);
			Assert.Contains("resourceStorage", priced);
			Assert.Contains("machineGun", priced);
			// The Economy tab's new items (each item the rules let the player build) show the "new" badge.
			Assert.Equal(new[] { "status_new" }, UnityEngine.Object.FindObjectsOfType(ClientType("Rambo.Gui.Controllers.Elements.Market.MapItemElement"))
				.Where(e => e.GetType().GetProperty("Data").GetValue(e) != null).Select(e => GameStart.Field<UnityEngine.UI.Image>(e, "_statusIcon"))
				.Where(i => i.enabled).Select(i => i.sprite?.name).Distinct());

			var logic = GameStart.Container.Use<ISharedLogic>();
			var items = logic.Data.map.items;
			var resources = logic.Data.self.player.resources;
			var bucks = resources["bucks"];
			Assert.Equal("building", BuyInTheMarket("resGenerator").state.stateId);
			Assert.Equal(bucks - logic.Defs.mapItems["resGenerator"].buildCost["bucks"], resources["bucks"]);
			Assert.False(GameStart.Container.Use<IDataCenter>().MapModel.HasFreeBuilders);

			// The storage, its price shown, tapped while the only builder is busy: the builders' dialog refuses it, closed nothing spent or sent.
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.ScreenLocal>(), "ShopButton");
			GameStart.TapTab(gui.TryGet(ClientType("ScreenPlayerMarket")), "Economy");
			AssertMarketItemShowsItsCost("resourceStorage");
			var wood = resources["wood"];
			var sent = _host.Server.CommandNames.Count;
			Assert.Null(BuyInTheMarket("resourceStorage"));
			var dialog = gui.TryGet<Rambo.Gui.Controllers.SimpleDialog>();
			Assert.Equal(Elravan.Locale.LocalizedStringExtensions.Localize("builders_required_dialog_label").ToString().ToUpper(), ((UnityEngine.UI.Text)GameStart.Field(dialog, "_title")).text);
			GameStart.Tap(dialog, "CloseButton");
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(wood, resources["wood"]);
			Assert.Equal(sent, _host.Server.CommandNames.Count);
			Assert.DoesNotContain(items.Values, i => i.defId == "resourceStorage");
			Assert.Single(items.Values, i => i.defId == "resGenerator");

			// The tab's items, new in the session that first showed them, are no longer new in the next.
			GameStart.Restart();
			GameStart.Tap(GameStart.Container.Use<IGuiManager>().TryGet<Rambo.Gui.Controllers.ScreenLocal>(), "ShopButton");
			GameStart.TapTab(GameStart.Container.Use<IGuiManager>().TryGet(ClientType("ScreenPlayerMarket")), "Economy");
			Assert.DoesNotContain("status_new", UnityEngine.Object.FindObjectsOfType(ClientType("Rambo.Gui.Controllers.Elements.Market.MapItemElement"))
				.Where(e => e.GetType().GetProperty("Data").GetValue(e) != null).Select(e => GameStart.Field<UnityEngine.UI.Image>(e, "_statusIcon"))
				.Where(i => i.enabled).Select(i => i.sprite?.name));
		}

		/// <summary>The market's element of the item shows its def's cost: a price slot for each resource, its label the amount, its icon the resource's,
		/// the slots left over hidden; and its description.</summary>
		internal static string AssertMarketItemShowsItsCost(string defId)
		{
			var elementType = ClientType("Rambo.Gui.Controllers.Elements.Market.MapItemElement");
			var element = UnityEngine.Object.FindObjectsOfType(elementType)
				.Single(e => ((Rambo.Gui.Data.MarketElementData)elementType.GetProperty("Data").GetValue(e))?.DefId == defId);
			var cost = GameStart.Container.Use<ISharedLogic>().Defs.mapItems[defId].buildCost;
			var slots = GameStart.Field<Rambo.Gui.Controllers.Elements.PriceElement[]>(element, "_resources");
			Assert.True(slots.Length >= cost.Count, defId + " has a price slot for each resource of its cost");
			var shown = slots.Take(cost.Count).Select(p =>
			{
				var label = (UnityEngine.UI.Text)GameStart.Field(p, "_valueLabel");
				Assert.True(p.gameObject.activeInHierarchy && label.color.a > 0, defId + "'s price shown");
				return (((UnityEngine.UI.Image)GameStart.Field(p, "_icon")).sprite?.name, label.text);
			}).ToList();
			Assert.Equal(cost.OrderBy(c => c.Key).Select(c => (c.Key, Rambo.Utils.Formatter.SplitNumber(c.Value))), shown.OrderBy(c => c.Item1));
			Assert.All(slots.Skip(cost.Count), p => Assert.False(p.gameObject.activeInHierarchy, defId + "'s spare price slot hidden"));
			Assert.Equal(Elravan.Locale.LocalizedStringExtensions.Localize(defId + "_desc").ToString(), GameStart.Field<UnityEngine.UI.Text>(element, "_descText").text);
			return defId;
		}

		/// <summary>A price slot as the player sees it: shown, its amount's label in colour; its resource (its icon's) and amount.</summary>
		internal static (string, string) PriceShown(Rambo.Gui.Controllers.Elements.PriceElement price)
		{
			var label = GameStart.Field<UnityEngine.UI.Text>(price, "_valueLabel");
			Assert.True(price.gameObject.activeInHierarchy && label.color.a > 0, "the price " + label.text + " shown");
			return (GameStart.Field<UnityEngine.UI.Image>(price, "_icon").sprite?.name, label.text);
		}

		/// <summary>A buy as the player makes it in the market open on the item's tab: the item's tap, the buy tool's accept.</summary>
		private static lanvetor.rambo.gameData.MapItem BuyInTheMarket(string defId)
		{
			var items = GameStart.Container.Use<ISharedLogic>().Data.map.items;
			var before = items.Keys.ToList();
			GameStart.TapMarketItem(defId);
			HeadlessPlayer.RunFrames(5);
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Tools.BuyTool>().Single(), Rambo.Views.Behaviours.CanvasButtonType.Accept);
			HeadlessPlayer.RunFrames(5);
			return items.Where(p => !before.Contains(p.Key)).Select(p => p.Value).FirstOrDefault();
		}

		/// <summary>
		/// A new player has a training ground and its squad; after a won battle and home (the player's data anew), the
		/// ground's buy units button opens its dialog on the first ground's tab, the riflemen with 7 places free at the 70
		/// bucks it shows (in colour, the bucks' icon), which its strengthen takes, and the home screen's menu offers to
		/// strengthen the squads (its button, the ground selected, opens the strengthen dialog at those 70 bucks); the second ground's tab, past the first headquarters
		/// level's limit, is locked: its tap offers no purchase. The strengthen tap starts training the riflemen, and the
		/// menu then offers to speed it up; the dialog's speed-up button trains them at once for gems; its change button's
		/// list (the units only, a card each) trains machine gunners in their place for the price the list shows, and the machine gunner picked again
		/// while they fill only goes back. The dialog's empty hero card's add button opens the hero select for the squad,
		/// where the sniper's tap puts him in the squad (client and stand-in) and the dialog's card shows him; its change
		/// button's select, the sniper picked again, sends nothing; its info button opens his info. The
		/// machine gunners training, the menu's speed-up button opens the speed-up dialog asking its gems.
		/// </summary>
		[Fact]
		public void TheTrainingGroundRecruitsItsSquad()
		{
			GameStart.ToHomeBase(_host);
			GameStart.WinTheOutpostBattle();
			GameStart.HomeFromTheBattle();
			var ground = GameStart.Container.Use<IDataCenter>().MapModel.GetMapItems<Rambo.Models.TrainingGroundModel>().Single();
			Assert.Equal(10, ground.CalculateUnitCapacity("rifleman"));
			Assert.Equal(5, ground.CalculateUnitCapacity("machineGunner"));
			var gui = GameStart.Container.Use<IGuiManager>();
			// The ground selected, the home screen's menu's strengthen button opens the strengthen squads dialog, at the
			// riflemen's 70 bucks.
			UnityEngine.Object.FindObjectsOfType<Rambo.Views.TrainingGroundView>().Single().SetSelected();
			HeadlessPlayer.RunFrames(2);
			var menu = GameStart.Field<Component>(gui.TryGet<Rambo.Gui.Controllers.ScreenLocal>(), "_trainSquadsMenu");
			GameStart.Tap(menu, "StrengthenSquadsButton");
			Assert.Equal("70", GameStart.Field<UnityEngine.UI.Text>(gui.TryGet<Rambo.Gui.Controllers.StrengthenSquadsDialogView>(), "_textPrice").text);
			gui.Close<Rambo.Gui.Controllers.StrengthenSquadsDialogView>();
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Views.TrainingGroundView>().Single(), Rambo.Views.Behaviours.CanvasButtonType.BuyUnits);
			var dialog = gui.TryGet<Rambo.Gui.Controllers.TrainingDialog>();
			Assert.Equal("Rifleman", ((UnityEngine.UI.Text)GameStart.Field(dialog, "_squadName")).text);
			Assert.Equal("+7", ((UnityEngine.UI.Text)GameStart.Field(dialog, "_squadEmptySpaces")).text);
			// The 7 riflemen's price, 70 bucks, the price the strengthen takes.
			Assert.Equal(("bucks", "70"), PriceShown(GameStart.Field<Rambo.Gui.Controllers.Elements.PriceElement>(dialog, "_priceField")));
			int bucks = GameStart.Logic.Data.self.player.resources["bucks"];
			var menuButtons = (GameObject[])GameStart.Field(GameStart.Field(gui.TryGet<Rambo.Gui.Controllers.ScreenLocal>(), "_trainSquadsMenu"), "_buttons");
			Assert.True(menuButtons.Single(b => b.name == "StrengthenSquadsButton").activeSelf);
			Assert.False(menuButtons.Single(b => b.name == "SpeedupTrainingButton").activeSelf);

			GameStart.TapTab(dialog, "1");
			Assert.Null(gui.TryGet<Rambo.Gui.Controllers.SimpleDialog>());

			GameStart.Tap(dialog, "StrengthenButton");
			HeadlessPlayer.RunFrames(5);
			Assert.Equal("training", ground.State.stateId);
			Assert.Equal("rifleman", GameStart.Container.Use<ISharedLogic>().Data.self.squads[ground.ItemId].units.defId);
			Assert.Equal(bucks - 70, GameStart.Logic.Data.self.player.resources["bucks"]);
			Assert.True(((GameObject)GameStart.Field(dialog, "_squadBottomTrainingBlock")).activeSelf);
			Assert.True(menuButtons.Single(b => b.name == "SpeedupTrainingButton").activeSelf);

			// The speed-up button, and the OK of the dialog that asks its gems: the riflemen trained at once.
			var logic = GameStart.Container.Use<ISharedLogic>();
			int real = logic.Data.self.player.resources["real"];
			GameStart.Tap(dialog, "TrainingBlock/SpeedUpButton");
			Assert.Matches(@"^Finish training Rifleman now for \d+ gems\?$", GameStart.Field<UnityEngine.UI.Text>(GameStart.Field(gui.TryGet<Rambo.Gui.Controllers.SimpleDialog>(), "_resourcesBlock"), "_label").text);
			Assert.Equal("real", GameStart.Field<UnityEngine.UI.Image>(GameStart.Field(gui.TryGet<Rambo.Gui.Controllers.SimpleDialog>(), "_resourcesBlock"), "_okButtonIcon").sprite?.name);
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.SimpleDialog>(), "ResourcesBlock/OkButton");
			HeadlessPlayer.RunFrames(5);
			Assert.Equal("idle", ground.State.stateId);
			Assert.Equal(10, ground.CalculateUnitCount());
			Assert.True(logic.Data.self.player.resources["real"] < real);

			// The squad's change button opens the unit list, where the machine gunner's tap trains a squad of them in
			// the riflemen's place and comes back to the ground's dialog; the machine gunner picked again while they
			// fill only goes back: nothing recruited or paid, the training's end kept. The list holds the units, a card each.
			GameStart.Tap(dialog, "SquadInfo/ChangeButton");
			// The machine gunners' price in the list (5 at 20 bucks, less the riflemen's given back) is what their training takes.
			int shown = int.Parse(GameStart.Field<UnityEngine.UI.Text>(Unit(gui, "machineGunner"), "_price").text);
			bucks = logic.Data.self.player.resources["bucks"];
			Assert.Equal(GameStart.Container.Use<IDataCenter>().ResearchModel.GetSortedUnits(), gui.TryGet<Rambo.Gui.Controllers.UnitSelectDialog>()
				.GetComponentsInChildren<Rambo.Gui.Controllers.UnitSelectItem>().Select(i => (string)GameStart.Field(i, "_unitDefId")));
			GameStart.Tap(Unit(gui, "machineGunner"), "MainButton");
			HeadlessPlayer.RunFrames(5);
			var squad = logic.Data.self.squads[ground.ItemId].units;
			Assert.Equal("machineGunner", squad.defId);
			Assert.Equal(5, squad.trainingCount);
			Assert.Equal(bucks - shown, logic.Data.self.player.resources["bucks"]);
			bucks = logic.Data.self.player.resources["bucks"];
			Assert.Equal("training", ground.State.stateId);
			dialog = gui.TryGet<Rambo.Gui.Controllers.TrainingDialog>();
			Assert.Equal("Machine gunner", ((UnityEngine.UI.Text)GameStart.Field(dialog, "_squadName")).text);
			GameStart.Tap(dialog, "SquadInfo/ChangeButton");
			var gunner = Unit(gui, "machineGunner");
			var endTime = ground.State.endTime;
			GameStart.Tap(gunner, "MainButton");
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(5, logic.Data.self.squads[ground.ItemId].units.trainingCount);
			Assert.Equal(bucks, logic.Data.self.player.resources["bucks"]);
			Assert.Equal(endTime, ground.State.endTime);
			Assert.Null(gui.TryGet<Rambo.Gui.Controllers.UnitSelectDialog>());
			Assert.NotNull(gui.TryGet<Rambo.Gui.Controllers.TrainingDialog>());
			// The ground's hero card, empty: its add button opens the hero select for the squad, where the sniper's tap
			// puts him in the squad, on the client and the stand-in, and comes back to the dialog, whose card shows him.
			var heroCard = GameStart.Field<Rambo.Gui.Controllers.Elements.HeroCardElement>(gui.TryGet<Rambo.Gui.Controllers.TrainingDialog>(), "_heroCard");
			int sniper = logic.Data.self.heroes.Keys.Single();
			Assert.Null(logic.Data.self.squads[ground.ItemId].heroId);
			GameStart.Tap(heroCard, "NoHero/AddHeroButton");
			Assert.Null(gui.TryGet<Rambo.Gui.Controllers.TrainingDialog>());
			var heroScreen = (Component)gui.TryGet(ClientType("ScreenHeroSelect"));
			GameStart.Tap(heroScreen.GetComponentsInChildren<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Single(i => i.HeroId == sniper), "MainButton");
			GameStart.RunUntil(() => gui.TryGet<Rambo.Gui.Controllers.TrainingDialog>() != null, "the training dialog back");
			Assert.Equal(sniper, logic.Data.self.squads[ground.ItemId].heroId);
			GameStart.RunUntil(() => _host.Server.StateOf(logic.Data.self.userId)["self"]["squads"][ground.ItemId.ToString()]["heroId"] != null, "the stand-in keeps the squad's hero");
			Assert.Equal(sniper, (int)_host.Server.StateOf(logic.Data.self.userId)["self"]["squads"][ground.ItemId.ToString()]["heroId"]);
			heroCard = GameStart.Field<Rambo.Gui.Controllers.Elements.HeroCardElement>(gui.TryGet<Rambo.Gui.Controllers.TrainingDialog>(), "_heroCard");
			Assert.Equal(sniper, heroCard.Hero.Id);
			Assert.False(GameStart.Field<GameObject>(heroCard, "_noHeroContent").activeSelf);
			// His card on the back of his kind, a common hero's.
			Assert.Equal("common", GameStart.Field<UnityEngine.UI.Image>(heroCard, "_backImage").sprite?.name);
			// His change button opens the hero select again; the sniper picked again only goes back: nothing sent, he stays.
			int sent = _host.Server.CommandNames.Count(n => n == "addHeroToTrainingGround");
			GameStart.Tap(heroCard, "Hero/ChangeButton");
			heroScreen = (Component)gui.TryGet(ClientType("ScreenHeroSelect"));
			GameStart.Tap(heroScreen.GetComponentsInChildren<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Single(i => i.HeroId == sniper), "MainButton");
			GameStart.RunUntil(() => gui.TryGet<Rambo.Gui.Controllers.TrainingDialog>() != null, "the training dialog back");
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(sent, _host.Server.CommandNames.Count(n => n == "addHeroToTrainingGround"));
			Assert.Equal(sniper, logic.Data.self.squads[ground.ItemId].heroId);
			// His info button opens his info.
			GameStart.Tap(GameStart.Field<Rambo.Gui.Controllers.Elements.HeroCardElement>(gui.TryGet<Rambo.Gui.Controllers.TrainingDialog>(), "_heroCard"), "Hero/InfoButton");
			Assert.Null(gui.TryGet<Rambo.Gui.Controllers.TrainingDialog>());
			Assert.Equal(sniper, GameStart.Field<int>(gui.TryGet<Rambo.Gui.Controllers.InfoHeroDialog>(), "_heroId"));
			// The machine gunners training, the ground selected: the menu's speed-up button opens the speed-up dialog, which
			// asks its gems for them.
			gui.CloseAllDialogs();
			UnityEngine.Object.FindObjectsOfType<Rambo.Views.TrainingGroundView>().Single().SetSelected();
			HeadlessPlayer.RunFrames(2);
			menu = GameStart.Field<Component>(gui.TryGet<Rambo.Gui.Controllers.ScreenLocal>(), "_trainSquadsMenu");
			GameStart.Tap(menu, "SpeedupTrainingButton");
			Assert.Matches(@"^Finish training .+ now for \d+ gems\?", GameStart.Field<UnityEngine.UI.Text>(gui.TryGet<Rambo.Gui.Controllers.Speedup.SpeedupDialogView>(), "_bodyText").text);
		}

		/// <summary>The unit list's item of the unit.</summary>
		private static Rambo.Gui.Controllers.UnitSelectItem Unit(IGuiManager gui, string defId)
		{
			return gui.TryGet<Rambo.Gui.Controllers.UnitSelectDialog>().GetComponentsInChildren<Rambo.Gui.Controllers.UnitSelectItem>().Single(i => (string)GameStart.Field(i, "_unitDefId") == defId);
		}

		/// <summary>
		/// A new player owns a hero whose skill's power grows with its fuse level (what the hero dialogs
		/// show), and the rare hero names the heroes it is fused from.
		/// </summary>
		[Fact]
		public void HeroesSkillsGrowWithTheirFuseLevel()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Container.Use<ISharedLogic>();
			var sniper = logic.Defs.heroes[logic.Data.self.heroes.Values.Single().defId];
			Assert.Equal(0.1, logic.Queries.CalculateSkillPower(sniper.skillId, 0, 0), 3);
			Assert.Equal(0.15, logic.Queries.CalculateSkillPower(sniper.skillId, 1, 0), 3);
			Assert.Equal(new[] { "sniper", "commando" }, logic.Defs.heroes["ghost"].rareReceipt.Select(r => r.defId));
		}

		/// <summary>
		/// The market the shop button opens shows its Premium tab, which lists the chests; a chest bought for
		/// gems waits to be opened; the festive chest, whose activity is not running, is refused.
		/// </summary>
		[Fact]
		public void ThePremiumTabListsChestsAndAChestIsBoughtForGems()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.ScreenLocal>(), "ShopButton");
			var market = gui.TryGet(ClientType("ScreenPlayerMarket"));
			var listed = ((System.Collections.IEnumerable)GameStart.Field(GameStart.Field(market, "_curContent"), "_entries")).Cast<object>().ToList();
			Assert.Contains(listed, e => (bool)Call(e, "Equals", "heroChest"));

			var self = GameStart.Container.Use<ISharedLogic>().Data.self;
			GameStart.Container.Use<ISharedLogic>().Commands.BuyChest("heroChest", null);
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(35, self.player.resources["real"]);
			Assert.Equal(1, self.chests["heroChest"]);
			GameStart.Container.Use<ISharedLogic>().Commands.BuyChest("festive", null);
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(35, self.player.resources["real"]);
			Assert.False(self.chests.ContainsKey("festive"));
		}

		/// <summary>
		/// The layouts dialog opens by the headquarters' menu button, with its six slots (the last opened at the second
		/// headquarters level), their buttons named in colour, a locked one by the headquarters level that opens it. The achievements button opens the achievements dialog, whose skins tab's tap lists the
		/// base skins, the desert's progress counting the rock the tutorial cleared; the stone skin's preview button shows it on the
		/// preview screen, whose home button comes back to the dialog; the stone skin, unlocked by the rock, is
		/// applied by its card's button, the locked desert offering none; the dialog's close button closes it, no
		/// exception logged.
		/// </summary>
		[Fact]
		public void TheLayoutsAndSkinsDialogsOpen()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Container.Use<ISharedLogic>();
			Assert.Equal(1, logic.Queries.MapLayout.GetNumOfSlotsOnHqLevel(0));
			Assert.Equal(6, logic.Queries.MapLayout.GetNumOfSlotsOnHqLevel(2));
			var gui = GameStart.Container.Use<IGuiManager>();
			// Its slot buttons name each slot in colour: the first empty, the locked ones by the headquarters level that opens them.
			var slots = OpenTheLayouts(gui).GetComponentsInChildren<Rambo.Gui.Controllers.MapLayouts.LayoutSlotButtonView>()
				.Select(b => GameStart.Field<UnityEngine.UI.Text>(b, "text")).ToList();
			Assert.All(slots, text => Assert.True(text.color.a > 0, "the slot's " + text.text + " shown"));
			Assert.Equal(new[] { "Empty slot", "Needs headquarters level 2", "Needs headquarters level 2", "Needs headquarters level 3", "Needs headquarters level 3", "Needs headquarters level 3" },
				slots.Select(text => text.text));
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.ScreenLocal>(), "AchievementsButton");
			var achievements = gui.TryGet<Rambo.Gui.Controllers.AchievementsDialog>();
			GameStart.TapTab(achievements, "Skins");
			Assert.Equal("SKINS", ((UnityEngine.UI.Text)GameStart.Field(achievements, "_title")).text);
			Assert.Equal(logic.Defs.baseSkins.Count, ((System.Collections.IList)GameStart.Field(GameStart.Field(achievements, "_skinsList"), "_items")).Count);
			// The rock the tutorial cleared counts for the desert skin.
			Assert.Equal(1, logic.Data.self.baseSkin.skinsProgress["desert"]);

			// The stone skin, which the rock unlocked, applied by its card's button and the dialog's yes: the base
			// reloads in its location, the dialog back on its skins tab with the stone's card active; the desert,
			// still locked, offers no apply button. Neither the reload nor the dialog's close button, which closes it,
			// logs an exception.
			var thrown = new System.Collections.Generic.List<string>();
			Application.LogCallback log = (condition, stack, type) =>
			{
				if (type == LogType.Exception)
					thrown.Add(condition);
			};
			Application.logMessageReceived += log;
			Assert.False(Skin(achievements, "desert").transform.Find("ApplySkinButton").gameObject.activeSelf);
			// The stone's preview button shows the base in the skin's location on the skin preview screen, whose home
			// button brings the player home to the dialog's skins tab.
			GameStart.Tap(Skin(achievements, "stone"), "PreviewButton");
			GameStart.RunUntil(() => gui.TryGet<Rambo.Gui.Controllers.PreviewScreens.ScreenBaseSkinPreview>() != null, "the stone skin's preview", 60);
			var preview = gui.TryGet<Rambo.Gui.Controllers.PreviewScreens.ScreenBaseSkinPreview>();
			Assert.Equal(GameState.MapPreview, GameStateManager.GameState);
			Assert.Null(gui.TryGet<Rambo.Gui.Controllers.AchievementsDialog>());
			Assert.Equal("STONE BASE", GameStart.Field<UnityEngine.UI.Text>(preview, "_skinName").text);
			GameStart.Field<Rambo.Gui.Controllers.PreviewScreens.LocalScreenBackButton>(preview, "_homeButton").onClick.Invoke();
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location && gui.TryGet<Rambo.Gui.Controllers.AchievementsDialog>() != null, "home from the preview", 60);
			HeadlessPlayer.RunFrames(1);
			achievements = gui.TryGet<Rambo.Gui.Controllers.AchievementsDialog>();
			Assert.Equal("base", logic.Data.self.primaryLocation);
			GameStart.Tap(Skin(achievements, "stone"), "ApplySkinButton");
			Assert.Equal("Change your base's skin to Stone base?", GameStart.Field<UnityEngine.UI.Text>(GameStart.Field(gui.TryGet<Rambo.Gui.Controllers.SimpleDialog>(), "_commonBlock"), "_label").text);
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.SimpleDialog>(), "CommonBlock/YesButton");
			GameStart.RunUntil(() => logic.Data.self.primaryLocation == "stone" && GameStateManager.GameState == GameState.Location
				&& gui.TryGet<Rambo.Gui.Controllers.AchievementsDialog>() != null, "the stone skin's base", 60);
			HeadlessPlayer.RunFrames(1);
			achievements = gui.TryGet<Rambo.Gui.Controllers.AchievementsDialog>();
			Assert.True(((UnityEngine.UI.Text)GameStart.Field(Skin(achievements, "stone"), "_skinIsActiveText")).gameObject.activeSelf);
			Assert.False(Skin(achievements, "stone").transform.Find("ApplySkinButton").gameObject.activeSelf);
			Assert.False(Skin(achievements, "desert").transform.Find("ApplySkinButton").gameObject.activeSelf);
			GameStart.Tap(achievements, "Close");
			HeadlessPlayer.RunFrames(2);
			Application.logMessageReceived -= log;
			Assert.Null(gui.TryGet<Rambo.Gui.Controllers.AchievementsDialog>());
			Assert.Empty(thrown);
		}

		/// <summary>The skins list's card of the skin.</summary>
		private static Rambo.Gui.Controllers.Elements.SkinItem Skin(Rambo.Gui.Controllers.AchievementsDialog dialog, string skinId)
		{
			return ((System.Collections.Generic.List<Rambo.Gui.Controllers.Elements.SkinItem>)GameStart.Field(GameStart.Field(dialog, "_skinsList"), "_items")).Single(i => (string)GameStart.Field(i, "_baseSkinId") == skinId);
		}

		/// <summary>
		/// With the dock, the deploy transport and the airport built, each in its slot (the airport's opened by the
		/// headquarters' second level, whose upgrade is sped up for gems), the layouts dialog's save button saves the base's
		/// layout, at once the current one; a machine gun bought since, the dialog's load button, with its yes, applies it.
		/// </summary>
		[Fact]
		public void ALayoutSavedWithTheSlotItemsBuiltApplies()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Logic;
			var gui = GameStart.Container.Use<IGuiManager>();
			var hq = UnityEngine.Object.FindObjectOfType<Rambo.Views.HeadquartersView>();
			GameStart.TapMenuButton(hq, Rambo.Views.Behaviours.CanvasButtonType.Upgrade);
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.Upgrade.UpgradeDialog>(), "UpgradeButton");
			HeadlessPlayer.RunFrames(3);
			GameStart.TapMenuButton(hq, Rambo.Views.Behaviours.CanvasButtonType.SpeedUp);
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.SimpleDialog>(), "ResourcesBlock/OkButton");
			GameStart.RunUntil(() => logic.Data.map.items.Values.Single(i => i.defId == "headquarters").level == 1, "the headquarters' second level");
			foreach (var defId in new[] { "deployTransport", "airport" })
			{
				GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.ScreenLocal>(), "ShopButton");
				GameStart.TapTab(gui.TryGet(ClientType("ScreenPlayerMarket")), "Support");
				GameStart.TapMarketItem(defId);
				GameStart.RunUntil(() => logic.Data.map.items.Values.Any(i => i.defId == defId && i.state.stateId == "idle"), "the " + defId + " built", 60);
			}
			Assert.Equal(new[] { "airport", "deployTransport", "dock" }, logic.Data.map.items.Values.Where(i => i.slotId != null).Select(i => i.slotId).OrderBy(id => id));

			// The first slot, empty, offers no load; saved, the dialog shows it as the current layout, no alert of a lack of space.
			var layouts = OpenTheLayouts(gui);
			Assert.False(layouts.transform.Find("LoadButton").gameObject.activeSelf);
			GameStart.Tap(layouts, "SaveButton");
			GameStart.RunUntil(() => !logic.MapLayoutQuerires.isSlotEmpty(0) && _host.Server.CommandNames.Contains("saveLayout"), "the layout saved");
			HeadlessPlayer.RunFrames(2);
			Assert.False(GameStart.Field<bool>(layouts, "invalidLayout"));
			Assert.True(GameStart.Field<GameObject>(layouts, "alreadyUsed").activeSelf);
			Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.ScreenMessage>(), m => ((UnityEngine.UI.Text)GameStart.Field(m, "_messageText")).text == Elravan.Locale.LocalizedStringExtensions.Localize("mapLayouts_lack_of_space").ToString());
			GameStart.Tap(layouts, "CloseButton");

			// A machine gun bought on the Defense tab; the dialog, opened again, offers the slot's load, whose yes applies it.
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.ScreenLocal>(), "ShopButton");
			GameStart.TapTab(gui.TryGet(ClientType("ScreenPlayerMarket")), "Defense");
			GameStart.TapMarketItem("machineGun");
			HeadlessPlayer.RunFrames(5);
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Tools.BuyTool>().Single(), Rambo.Views.Behaviours.CanvasButtonType.Accept);
			GameStart.RunUntil(() => logic.Data.map.items.Values.Any(i => i.defId == "machineGun"), "the machine gun bought");
			layouts = OpenTheLayouts(gui);
			GameStart.Tap(layouts, "LoadButton");
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.SimpleDialog>(), "CommonBlock/YesButton");
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("loadLayout") && gui.TryGet<Rambo.Gui.Controllers.MapLayouts.MapLayoutsDialog>() == null, "the layout applied");
			// The stand-in keeps the slot's layout, the headquarters in it, the slot items standing in their slots out of it.
			var kept = _host.Server.StateOf(logic.Data.self.userId)["self"]["mapLayouts"];
			Assert.Equal("0", (string)kept["current"]);
			var layoutItems = kept["layouts"]["0"]["items"].AsObject();
			Assert.Contains(logic.Data.map.items.Single(p => p.Value.defId == "headquarters").Key.ToString(), layoutItems.Select(p => p.Key));
			Assert.DoesNotContain(logic.Data.map.items.Where(p => p.Value.slotId != null).Select(p => p.Key.ToString()), layoutItems.Select(p => p.Key).Contains);
		}

		/// <summary>The layouts dialog, opened by the headquarters' menu button.</summary>
		private static Rambo.Gui.Controllers.MapLayouts.MapLayoutsDialog OpenTheLayouts(IGuiManager gui)
		{
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectOfType<Rambo.Views.HeadquartersView>(), Rambo.Views.Behaviours.CanvasButtonType.MapLayouts);
			return gui.TryGet<Rambo.Gui.Controllers.MapLayouts.MapLayoutsDialog>();
		}

		/// <summary>
		/// The clearing mission continues from its queue's dialog; the tutorial's first stage, done on the
		/// way to the home base, does not start again.
		/// </summary>
		[Fact]
		public void TheMissionContinuesAndADoneTutorialStageDoesNotStartAgain()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Container.Use<ISharedLogic>();
			Assert.True(logic.Data.self.missions.currentMissions.ContainsKey("clearing"));
			GameStart.Container.Use<IDataCenter>().Missions.TryContinueMission("clearing");

			logic.Commands.StartTutorialStage("clearRock", true, null);
			HeadlessPlayer.RunFrames(5);
			Assert.Null(logic.Data.self.tutorialStage);
			Assert.False(GameStart.Container.Use<IDataCenter>().Tutorial.IsTutorActive);
		}

		/// <summary>
		/// The dock the tutorial built takes its slot (none is left for a second) and stands there on the map,
		/// beside the airport's slot; the airport, which the first headquarters level does not allow, is refused.
		/// </summary>
		[Fact]
		public void TheDockTakesItsSlotAndTheAirportWaitsForTheHeadquarters()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Container.Use<ISharedLogic>();
			Assert.Equal("dock", logic.Data.map.items.Values.Single(i => i.defId == "dock").slotId);
			Assert.True(((Component)Rambo.Tutorial.Helpers.MapHelper.FindItemView(GameStart.Container.Use<IDataCenter>(), "dock")).gameObject.activeSelf);
			Assert.True(UnityEngine.Object.FindObjectsOfType<Rambo.Views.Common.MapSlotView>().Single(v => ((Rambo.Models.MapSlotModel)GameStart.Field(v, "_model")).Id == "airport").gameObject.activeSelf);
			Assert.Null(GameStart.Container.Use<IDataCenter>().MapModel.GetAvailableSlot("dock"));
			Assert.Equal(0, logic.Queries.GetMapItemLimit("airport"));
		}

		/// <summary>
		/// The deploy transport, bought on the market's Support tab, takes its slot; its menu's troops manager button
		/// opens the troops templates dialog, where a load before any template is saved is refused with an alert, and
		/// the player's squads are saved as a template in the first slot.
		/// </summary>
		[Fact]
		public void TheDeployTransportsTroopsManagerSavesATemplate()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			var logic = GameStart.Logic;
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.ScreenLocal>(), "ShopButton");
			GameStart.TapTab(gui.TryGet(ClientType("ScreenPlayerMarket")), "Support");
			GameStart.TapMarketItem("deployTransport");
			GameStart.RunUntil(() => logic.Data.map.items.Values.Any(i => i.defId == "deployTransport" && i.state.stateId == "idle"), "the deploy transport built", 60);
			Assert.Equal("deployTransport", logic.Data.map.items.Values.Single(i => i.defId == "deployTransport").slotId);
			var view = (Rambo.Views.Common.MapItemBase)Rambo.Tutorial.Helpers.MapHelper.FindItemView(GameStart.Container.Use<IDataCenter>(), "deployTransport");
			GameStart.TapMenuButton(view, Rambo.Views.Behaviours.CanvasButtonType.TroopsManager);
			var dialog = gui.TryGet<Rambo.Gui.Controllers.TroopsTemplates.TroopsTemplatesDialog>();
			var squad = dialog.ViewModel.SquadBufferViewModels.Single();
			Assert.Equal("rifleman", squad.UnitDefId);

			// No template saved yet: the load is refused with its alert.
			((UnityEngine.UI.Button)GameStart.Field(dialog, "_loadTemplateButton")).onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			Assert.Equal("No template saved yet.", ((UnityEngine.UI.Text)GameStart.Field(UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.ScreenMessage>().Single(), "_messageText")).text);

			// The squad's hero card: the hero screen, where the sniper's tap picks it and reopens the dialog.
			int sniper = logic.Data.self.heroes.Keys.Single();
			((UnityEngine.UI.Button)GameStart.Field(dialog.GetComponentInChildren<Rambo.Gui.Controllers.TroopsTemplates.SquadBufferView>(), "_selectHeroButton")).onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			GameStart.Tap(((Component)gui.TryGet(ClientType("Rambo.Gui.Controllers.Heroes.Select.ScreenHeroSelect"))).GetComponentsInChildren<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Single(i => i.HeroId == sniper), "MainButton");
			dialog = gui.TryGet<Rambo.Gui.Controllers.TroopsTemplates.TroopsTemplatesDialog>();
			Assert.Equal(sniper, dialog.ViewModel.SquadBufferViewModels.Single().HeroId);
			// Its card's skill back, the common hero's.
			Assert.Equal("common_skill_back", GameStart.Field<UnityEngine.UI.Image>(GameStart.Field(dialog.GetComponentInChildren<Rambo.Gui.Controllers.TroopsTemplates.SquadBufferView>(), "_heroCard"), "_skillsBackImage").sprite?.name);

			// The save button's slot selector: the first slot's tap saves the squad's units and hero as its template.
			((Component)GameStart.Field(dialog, "_saveTemplateTooltipButton")).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			var selector = (Component)UnityEngine.Object.FindObjectsOfType(ClientType("Rambo.Gui.Tooltips.TroopSlotSelector")).Single();
			var slots = (System.Collections.IList)GameStart.Field(selector, "_slotButtons");
			Assert.Equal(2, slots.Count);
			((UnityEngine.UI.Button)GameStart.Field(slots[0], "_button")).onClick.Invoke();
			GameStart.RunUntil(() => logic.Data.self.troopsTemplates != null && logic.Data.self.troopsTemplates.ContainsKey("first"), "the template saved");
			var saved = logic.Data.self.troopsTemplates["first"].squads.Values.Single();
			Assert.Equal("rifleman", saved.unitDefId);
			Assert.Equal(sniper, saved.heroId);
			Assert.True(dialog.ViewModel.CanLoadTemplate);
		}

		/// <summary>
		/// A new player's workshop opens from its craft button on its craft tab, which lists the medal's blueprint with
		/// its price (50 bucks, in colour, the bucks' icon), and switches to its abilities tab; the medal is crafted from a blueprint and the tutorial's ability
		/// cards carry their effects.
		/// </summary>
		[Fact]
		public void TheWorkshopOpensWithItsBlueprints()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Container.Use<ISharedLogic>();
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Views.WorkshopView>().Single(), Rambo.Views.Behaviours.CanvasButtonType.Craft);
			var dialog = GameStart.Container.Use<IGuiManager>().TryGet<Rambo.Gui.Controllers.WorkshopDialog>();
			var craft = GameStart.Field(dialog, "_craftContent");
			Assert.Same(craft, GameStart.Field(dialog, "_currentContent"));
			Assert.True(((System.Collections.IDictionary)GameStart.Field(craft, "_items")).Contains("medalBlueprint"));
			// Each blueprint shows its craft's price: the medal's 50 bucks.
			var medal = ((System.Collections.IDictionary)GameStart.Field(craft, "_items"))["medalBlueprint"];
			Assert.Equal(("bucks", "50"), PriceShown(GameStart.Field<Rambo.Gui.Controllers.Elements.PriceElement>(medal, "_price")));
			GameStart.TapTab(dialog, "Abilities");
			Assert.Same(GameStart.Field(dialog, "_abilitiesContent"), GameStart.Field(dialog, "_currentContent"));
			Assert.True(logic.Queries.IsCraftable("medal"));
			Assert.False(logic.Queries.IsCraftable("lotteryToken"));
			Assert.Equal("critSmall", logic.Defs.heroAbilityCards["tutorialAttackCard"].levels[0].effects[0]);
		}

		/// <summary>
		/// The academy's research button opens its dialog on the units tab, the rifleman and the machine gunner;
		/// its actions tab lists the actions; the rifleman's next level, its price 50 bucks on its row and in its upgrade
		/// dialog, is researched in the academy by the dialog's upgrade button for that price, and the artillery's
		/// meanwhile is refused.
		/// </summary>
		[Fact]
		public void TheAcademyResearchesUnitsAndActions()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Container.Use<ISharedLogic>();
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Views.AcademyView>().Single(), Rambo.Views.Behaviours.CanvasButtonType.Research);
			var dialog = GameStart.Container.Use<IGuiManager>().TryGet<Rambo.Gui.Controllers.ResearchDialog>();
			Func<string[]> rows = () => ((System.Collections.Generic.List<Rambo.Gui.Controllers.Elements.Upgrade.ResearchElementView>)GameStart.Field(dialog, "_upgradeItems")).Select(r => r.ViewModel.DefId).ToArray();
			Assert.Equal(new[] { "rifleman", "machineGunner" }, rows());
			GameStart.TapTab(dialog, "Actions");
			Assert.Contains("artillery", rows());

			// The rifleman's research asks 50 bucks on its row and in its upgrade dialog, the price its upgrade button takes.
			GameStart.TapTab(dialog, "Units");
			var row = ((System.Collections.Generic.List<Rambo.Gui.Controllers.Elements.Upgrade.ResearchElementView>)GameStart.Field(dialog, "_upgradeItems")).Single(r => r.ViewModel.DefId == "rifleman");
			var price = GameStart.Field<UnityEngine.UI.Text>(row, "_price");
			Assert.Equal("50", price.text);
			Assert.True(price.color.a > 0, "the research's price shown");
			GameStart.Tap(row, "_upgradeButton");
			var upgrade = GameStart.Container.Use<IGuiManager>().TryGet<Rambo.Gui.Controllers.ResearchItemUpgradeDialog>();
			Assert.Equal(("bucks", "50"), PriceShown(GameStart.Field<Rambo.Gui.Controllers.Elements.PriceElement>(upgrade, "_goldPrice")));
			var resources = logic.Data.self.player.resources;
			int bucks = resources["bucks"], iron = resources["iron"];
			GameStart.Tap(upgrade, "UpgradeButton");
			HeadlessPlayer.RunFrames(3);
			Assert.Equal("researching", logic.Data.map.items[2].state.stateId);
			Assert.Equal(bucks - 50, resources["bucks"]);
			Assert.Equal(iron, resources["iron"]);
			logic.Commands.StartActionUpgrade("artillery", false, false, null);
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(bucks - 50, resources["bucks"]);
		}

		/// <summary>
		/// A new player's first session starts a resource sale of the wood it lacks most: its dialog shows
		/// 500 wood for 5 gems less 20%, and its buy gives the wood for 4 gems; a second purchase, the sale
		/// bought, gives nothing.
		/// </summary>
		[Fact]
		public void AResourceSaleShowsAndIsBought()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			// Not forced on the player during the tutorial: its indicator's tap opens it.
			var indicator = UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Indicators.ResourceSaleIndicatorView>().Single();
			((Rambo.Tutorial.SpecialButton)GameStart.Field(indicator, "_button")).onClick.Invoke();
			var dialog = gui.TryGet<Rambo.Gui.Controllers.ResourceSaleDialog>();
			Assert.Equal("500", ((UnityEngine.UI.Text)GameStart.Field(dialog, "_resAmount")).text);
			Assert.Equal("4", ((UnityEngine.UI.Text)GameStart.Field(dialog, "_discountedPrice")).text);
			Assert.Equal("wood", ((UnityEngine.UI.Image)GameStart.Field(dialog, "_smallIcon")).sprite?.name);

			var self = GameStart.Logic.Data.self;
			int wood = self.player.resources["wood"], real = self.player.resources["real"];
			GameStart.Tap(dialog, "BuyButton");
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.SimpleDialog>(), "ResourcesBlock/OkButton");
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(wood + 500, self.player.resources["wood"]);
			Assert.Equal(real - 4, self.player.resources["real"]);
			Assert.Null(self.resourceSale);
			GameStart.Logic.Commands.PurchaseResourceSale(null);
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(wood + 500, self.player.resources["wood"]);
			Assert.Equal(real - 4, self.player.resources["real"]);
		}

		/// <summary>
		/// The defs' global offer, which the server gives at the start, shows its badge on the home screen: its tap
		/// opens the offer dialog with the 500 gems and 50 more it gives, which billing, unpaid, does not buy. A deep
		/// link campaign's offer has a badge of its own which opens the dialog on its product. After the tutorial, the
		/// next start opens the global offer's dialog on its own, where the purchase granted gives the 550 gems and the
		/// offer goes, its dialog and badge with it. Neither the dialog's close nor the restart logs an error.
		/// </summary>
		[Fact]
		public void TheGlobalOfferShowsItsBadgeWhichOpensItsDialog()
		{
			GameStart.ToHomeBase(_host);
			var logged = new System.Collections.Generic.List<string>();
			Application.LogCallback log = (condition, stack, type) =>
			{
				if (type == LogType.Error || type == LogType.Exception)
					logged.Add(condition);
			};
			Application.logMessageReceived += log;
			var badge = UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Indicators.GlobalOfferIndicatorView>().Single();
			((Rambo.Tutorial.SpecialButton)GameStart.Field(badge, "_button")).onClick.Invoke();
			var dialog = GameStart.Container.Use<IGuiManager>().TryGet<Rambo.Gui.Controllers.OfferDialog>();
			Assert.Equal("500", ((UnityEngine.UI.Text)GameStart.Field(dialog, "_realRewardText")).text);
			Assert.Equal("50", ((UnityEngine.UI.Text)GameStart.Field(dialog, "_realBonusText")).text);

			var self = GameStart.Logic.Data.self;
			int real = self.player.resources["real"];
			((UnityEngine.UI.Button)GameStart.Field(GameStart.Field(dialog, "_purcahseView"), "_purchaseButton")).onClick.Invoke();
			HeadlessPlayer.RunFrames(10);
			Assert.Equal(real, self.player.resources["real"]);
			GameStart.Tap(dialog, "Close");

			// A deep link's campaign (spring) gives its springPack offer: its own badge opens the dialog on its product,
			// the 200 gems of its price tier and the 10 more the offer gives.
			bool applied = false;
			GameStart.Logic.Commands.ApplyDeepLinkCampaign("spring", r => applied = r);
			GameStart.RunUntil(() => applied && UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Indicators.LocalOfferIndicatorView>().Any(), "the campaign offer's badge");
			HeadlessPlayer.RunFrames(1);
			((Rambo.Tutorial.SpecialButton)GameStart.Field(UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Indicators.LocalOfferIndicatorView>().Single(), "_button")).onClick.Invoke();
			dialog = GameStart.Container.Use<IGuiManager>().TryGet<Rambo.Gui.Controllers.OfferDialog>();
			Assert.Equal("200", ((UnityEngine.UI.Text)GameStart.Field(dialog, "_realRewardText")).text);
			Assert.Equal("10", ((UnityEngine.UI.Text)GameStart.Field(dialog, "_realBonusText")).text);
			GameStart.Tap(dialog, "Close");

			GameStart.Restart();
			GameStart.RunUntil(() => GameStart.Container.Use<IGuiManager>().TryGet<Rambo.Gui.Controllers.OfferDialog>() != null, "the offer dialog at the start");

			// Granted, the purchase gives the product's 500 gems and the offer's 50, the offer goes: its dialog closes, its badge with it.
			dialog = GameStart.Container.Use<IGuiManager>().TryGet<Rambo.Gui.Controllers.OfferDialog>();
			self = GameStart.Logic.Data.self;
			real = self.player.resources["real"];
			Prime31.GoogleIAB.GrantPurchaseForTest("rambo.offer.global");
			((UnityEngine.UI.Button)GameStart.Field(GameStart.Field(dialog, "_purcahseView"), "_purchaseButton")).onClick.Invoke();
			GameStart.RunUntil(() => self.player.resources["real"] == real + 550, "the offer's 550 gems: " + self.player.resources["real"]);
			GameStart.RunUntil(() => GameStart.Container.Use<IGuiManager>().TryGet<Rambo.Gui.Controllers.OfferDialog>() == null, "the offer dialog closed");
			Assert.Empty(self.offers.current["globalOffer"].Keys);
			Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.Indicators.GlobalOfferIndicatorView>(), b => b.gameObject.activeInHierarchy);
			Application.logMessageReceived -= log;
			Assert.Empty(logged);
		}

		/// <summary>
		/// A new player's first start gives no gift; a start three days later gives the welcome gift, whose
		/// dialog shows and whose collect gives 100 bucks; a start four days after that gives none again.
		/// </summary>
		[Fact]
		public void TheWelcomeGiftComesOnceAtAStartThreeDaysLater()
		{
			GameStart.ToHomeBase(_host);
			Assert.Empty(GameStart.Logic.Data.self.gifts?.Keys ?? Enumerable.Empty<string>());
			try
			{
				_host.Server.ClockAheadForTest = TimeSpan.FromDays(3);
				GameStart.Restart();
				var gui = GameStart.Container.Use<IGuiManager>();
				GameStart.RunUntil(() => gui.TryGet<Rambo.Gui.Controllers.GiftDialog>() != null, "the gift dialog");
				var dialog = gui.TryGet<Rambo.Gui.Controllers.GiftDialog>();
				Assert.Equal("Welcome", ((UnityEngine.UI.Text)GameStart.Field(dialog, "_title")).text);
				var self = GameStart.Logic.Data.self;
				int bucks = self.player.resources["bucks"];
				((UnityEngine.UI.Button)GameStart.Field(dialog, "_okButton")).onClick.Invoke();
				GameStart.RunUntil(() => self.player.resources["bucks"] == bucks + 100, "100 bucks: " + self.player.resources["bucks"]);
				Assert.Empty(self.gifts.Keys);

				_host.Server.ClockAheadForTest = TimeSpan.FromDays(7);
				GameStart.Restart();
				Assert.Empty(GameStart.Logic.Data.self.gifts.Keys);
				Assert.Null(GameStart.Container.Use<IGuiManager>().TryGet<Rambo.Gui.Controllers.GiftDialog>());
			}
			finally
			{
				_host.Server.ClockAheadForTest = TimeSpan.Zero;
			}
		}
	}
}
