using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Rambo.Audio;
using Elravan.Audio;
using Elravan.Locale;
using Rambo.Auth;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Chat;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Upgrade;
using Rambo.Services.ViewServices;
using Rambo.Views;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// The screens of the home base, opened from the start as the client opens them, under the engine stand-in:
	/// the placeholders of their prefabs hold what the screens read, so each opens and acts headless.
	/// </summary>
	[Collection("Engine")]
	public class ScreenTests : IClassFixture<GameServerHost>
	{
		private readonly GameServerHost _host;

		public ScreenTests(GameServerHost host)
		{
			_host = host;
		}

		[Fact]
		public void TheHomeBaseScreensOpenAndActFromTheStart()
		{
			GameStart.ToHomeBase(_host);
			var thrown = new List<string>();
			Application.LogCallback log = (condition, stack, type) =>
			{
				if (type == LogType.Exception)
					thrown.Add(condition + "\n" + stack);
			};
			Application.logMessageReceived += log;
			try
			{
				var services = new Services();
				GameStateManager.ShareContainer(services);
				var gui = services.Use<IGuiManager>();

				// The options dialog: a tap on the sound toggle mutes the sound.
				GameStart.Tap(gui.TryGet<ScreenLocal>(), "OptionsButton");
				var options = gui.TryGet<OptionsDialog>();
				var sound = (Toggle)GameStart.Field(options, "_soundToggle");
				Assert.True(sound.isOn);
				sound.isOn = false;
				Assert.True(AudioSystem.Instance.IsMuteByTags(AudioTags.Sound));

				// The name dialog refuses a blank name (its done button off) and takes a new one once confirmed.
				var dialog = gui.ShowDialog<NameDialog>();
				dialog.InitRename(null);
				var field = (InputField)GameStart.Field(dialog, "_nameField");
				field.text = "   ";
				Assert.False(((Button)GameStart.Field(dialog, "_doneButton")).interactable);
				Assert.Null(gui.TryGet<SimpleDialog>());
				field.text = "Ramboo";
				GameStart.Tap(dialog, "DoneButton");
				GameStart.Tap(gui.TryGet<SimpleDialog>(), "CommonBlock/YesButton");
				var player = services.Use<Rambo.Services.ModelServices.IDataCenter>().PlayerModel;
				GameStart.RunUntil(() => player.Name == "Ramboo", "the player takes the new name");

				// A progress conflict shows both records, each with its platform's label.
				gui.ShowDialog<ChooseProgressDialog>().Init(new ConflictResolverPlayerData(), new ConflictResolverPlayerData());
				HeadlessPlayer.RunFrames(10);

				// The task list's advice: its toggle shows the advice in full, the list's close hides it; its replace
				// button asks the rules again, which give the same advice while it is due: it stays.
				var screen = gui.TryGet<ScreenMain>();
				GameStart.Tap(screen, "Tasks/TasksButton");
				var advice = screen.TaskList.transform.Find("Advice").GetComponent<AdviceMediator>();
				var tooltip = (AdviceTooltip)GameStart.Field(advice, "_adviceTooltip");
				Assert.Equal("Build a Black market.", ((Text)GameStart.Field(advice, "_adviceText")).text);
				Assert.False(tooltip.gameObject.activeSelf);
				Switch(screen.TaskList, "Advice/Toggle");
				Assert.True(tooltip.gameObject.activeSelf);
				Assert.Equal("Build a Black market.", ((Text)GameStart.Field(tooltip, "_text")).text);
				GameStart.Tap(screen.TaskList, "Advice/ReplaceButton");
				Assert.Equal("Build a Black market.", ((Text)GameStart.Field(advice, "_adviceText")).text);
				GameStart.Tap(screen, "Tasks/TasksButton");
				Assert.False(tooltip.gameObject.activeSelf);

				// The sawmill bought on the market's Economy tab and built: the advice moves on. An hour later (the
				// stand-in's clock, at a restart) its bubble shows and a tap on it collects the hour's wood; tapped
				// again, with nothing produced, its Collect menu button is off.
				GameStart.Tap(gui.TryGet<ScreenLocal>(), "ShopButton");
				GameStart.TapTab(gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket")), "Economy");
				GameStart.TapMarketItem("resGenerator");
				GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Tools.BuyTool>().Single(), CanvasButtonType.Accept);
				var logic = GameStart.Logic;
				logic.TimeProvider.Sync(logic.TimeProvider.GetTime() + 11000);
				GameStart.RunUntil(() => logic.Data.map.items.Values.Single(i => i.defId == "resGenerator").state.stateId == "idle", "the sawmill built");
				logic.SendBatchForce();
				var userId = logic.Data.self.userId;
				GameStart.RunUntil(() => _host.Server.StateOf(userId)["map"]["items"].AsObject().Any(i => (string)i.Value["defId"] == "resGenerator" && (string)i.Value["state"]["stateId"] == "idle"),
					"the stand-in keeps the sawmill built");
				try
				{
					_host.Server.ClockAheadForTest = TimeSpan.FromHours(1);
					GameStart.Restart();
				}
				finally
				{
					_host.Server.ClockAheadForTest = TimeSpan.Zero;
				}
				var sawmill = UnityEngine.Object.FindObjectsOfType<ResGeneratorView>().Single();
				var effects = GameStart.Container.Use<Rambo.Services.ModelServices.IDataCenter>().MapView.GetEffectsController();
				GameStart.RunUntil(() => effects.HasEffect(sawmill.GetParent(Rambo.Fx.EffectType.Resource), Rambo.Fx.EffectType.Resource), "the sawmill's bubble");
				var resources = GameStart.Logic.Data.self.player.resources;
				int wood = resources["wood"];
				sawmill.SetSelected();
				HeadlessPlayer.RunFrames(1);
				Assert.InRange(resources["wood"] - wood, 59, 60);
				Assert.False(effects.HasEffect(sawmill.GetParent(Rambo.Fx.EffectType.Resource), Rambo.Fx.EffectType.Resource));
				wood = resources["wood"];
				sawmill.SetSelected();
				HeadlessPlayer.RunFrames(1);
				var buttons = (System.Collections.IDictionary)GameStart.Field(GameStart.Field(sawmill, "_menuManager"), "_buttons");
				Assert.False(((Button)GameStart.Field(buttons[CanvasButtonType.CollectWood], "_button")).interactable);
				Assert.Equal(wood, resources["wood"]);
			}
			finally
			{
				Application.logMessageReceived -= log;
			}
			Assert.Empty(thrown);
		}

		/// <summary>
		/// The shop button of the home screen opens the market on its Premium tab (the chests, the shield with its icon); a tap on each tab's
		/// button lists its items: Economy the producer, Defense the tower, Support the dock; a tap on the tab shown
		/// changes nothing.
		/// </summary>
		[Fact]
		public void TheMarketOpensFromTheShopButtonAndSwitchesTabsByTheirButtons()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "ShopButton");
			var market = gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket"));
			Func<IEnumerable<string>> listed = () => ((IEnumerable)GameStart.Field(GameStart.Field(market, "_curContent"), "_entries")).Cast<object>()
				.Select(e => (string)e.GetType().GetField("DefId").GetValue(e)).ToList();
			Assert.Equal("Premium", GameStart.Field(market, "_curTabType").ToString());
			Assert.Contains("heroChest", listed());
			// The shield's card shows its icon.
			var premiumType = typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.Elements.Market.PremiumElement");
			var shield = (Component)UnityEngine.Object.FindObjectsOfType(premiumType).Single(e => ((Rambo.Gui.Data.MarketElementData)premiumType.GetProperty("Data").GetValue(e))?.DefId == "shield");
			var shieldIcon = GameStart.Field<Image>(shield, "_itemIcon");
			Assert.True(shieldIcon.enabled && shieldIcon.sprite != null, "the shield's icon shown");
			Assert.Equal("shield", shieldIcon.sprite.name);

			GameStart.TapTab(market, "Economy");
			Assert.Equal("Economy", GameStart.Field(market, "_curTabType").ToString());
			Assert.Contains("resGenerator", listed());
			GameStart.TapTab(market, "Defense");
			Assert.Contains("machineGun", listed());
			GameStart.TapTab(market, "Support");
			Assert.Contains("dock", listed());
			var shown = GameStart.Field(market, "_curContent");
			GameStart.TapTab(market, "Support");
			Assert.Same(shown, GameStart.Field(market, "_curContent"));
			Assert.Equal("Support", GameStart.Field(market, "_curTabType").ToString());
		}

		/// <summary>
		/// The hero button opens the hero screen in place of the home screen, on its Heroes tab with the sniper's card; its
		/// HeroPart and Consumable tabs switch by their buttons, the latter listing each item once (the expertise card the free
		/// points make, the steel, the medals, the ability card). Without a mercenary center its boost and fuse button asks to build
		/// one: the prompt's yes opens the market over the hero screen on its Support tab, whose mercenary center's card starts its
		/// build tool, accepted and sent. With it built, the button opens the boost dialog on its Boost tab; its hero card's add button picks the sniper
		/// on the hero screen (the card then shows the sniper, not its "Choose a hero"), and the sniper's two medals, tapped,
		/// and the boost button, tapped twice while a batch is on its way, raise it a level for the price it shows; the second boost, its medals spent
		/// by the first, is refused and leaves the rules' exp as the first left it. The medals spent, the tab lists nothing to
		/// sacrifice and offers no boost: its disabled button's tooltip tells why, and its button opens the market's Premium
		/// tab. The sniper's info dialog (its card's info button): its
		/// expertise card button's tooltip spends the two cards the free points make, one a tap, to the level its rank allows,
		/// then offers no spend but its go to button, which opens the boost dialog on the fuse tab, its price shown; the fuse, blocked for want
		/// of medals, tells why on its tooltip, whose button opens the market's Premium tab, where the medal chest, bought,
		/// opens and gives its medals. One of them, on the boost dialog, gives the sniper 150 exp, on the client and the stand-in.
		/// </summary>
		[Fact]
		public void TheHeroScreenOpensFromItsButtonAndTheBoostDialogBoostsAHero()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			var sniper = GameStart.Logic.Data.self.heroes.Values.Single();
			var screenType = typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.Heroes.Select.ScreenHeroSelect");
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "HeroesButton");
			var screen = gui.TryGet(screenType);
			Assert.Null(gui.TryGet<ScreenLocal>());
			Assert.Equal("HeroContent", GameStart.Field(screen, "_content").GetType().Name);
			Assert.Contains(((Component)screen).GetComponentsInChildren<HeroSelectItem>(), i => i.HeroId == sniper.heroId);
			// The sniper's card on the back of his kind, a common hero's.
			Assert.Equal("common", GameStart.Field<Image>(((Component)screen).GetComponentsInChildren<HeroSelectItem>().Single(i => i.HeroId == sniper.heroId), "_back").sprite?.name);
			Assert.Equal(new[] { ("attack", "attack_back", 1f) }, GameStart.Field<RectTransform>(GameStart.Field(screen, "_heroesCounter"), "_heroCounterContainer").GetComponentsInChildren<RewardElement>()
				.Select(c => (c.RewardIcon.sprite?.name, GameStart.Field<Image>(c, "_background").sprite?.name, c.RewardIcon.transform.localScale.x)));
			GameStart.TapTab(screen, "HeroPart");
			Assert.Equal("HeroPartContent", GameStart.Field(screen, "_content").GetType().Name);
			GameStart.TapTab(screen, "Consumable");
			Assert.Equal("ConsumableContent", GameStart.Field(screen, "_content").GetType().Name);
			Assert.Equal(new[] { "critCard", "expertiseCard", "medal", "steel" }, ((Component)screen).GetComponentsInChildren<HeroBoostConsumableElement>()
				.Where(e => e.Data != null).Select(e => e.Data.DefId).OrderBy(id => id));
			GameStart.Tap((Component)screen, "Close");

			GameStart.Tap(gui.TryGet<ScreenLocal>(), "HeroesButton");
			GameStart.Tap((Component)gui.TryGet(screenType), "BoostAndFuseButton");
			Assert.Null(gui.TryGet<BoostHeroDialog>());
			GameStart.Tap(gui.TryGet<SimpleDialog>(), "CommonBlock/YesButton");
			HeadlessPlayer.RunFrames(1);
			var market = gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket"));
			Assert.Equal("Support", GameStart.Field(market, "_curTabType").ToString());
			GameStart.TapMarketItem("mercenaryCenter");
			HeadlessPlayer.RunFrames(1);
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Tools.BuyTool>().Single(), CanvasButtonType.Accept);
			GameStart.RunUntil(() => GameStart.Logic.Data.map.items.Values.Any(i => i.defId == "mercenaryCenter" && i.state.stateId == "idle"), "the mercenary center built", 60);
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("buyMapItem"), "the mercenary center's purchase sent");

			GameStart.Tap(gui.TryGet<ScreenLocal>(), "HeroesButton");
			GameStart.Tap((Component)gui.TryGet(screenType), "BoostAndFuseButton");
			var dialog = gui.TryGet<BoostHeroDialog>();
			Assert.Equal(-1, dialog.HeroId);
			GameStart.Tap(dialog.HeroCard, "NoHero/AddHeroButton");
			GameStart.Tap(((Component)gui.TryGet(screenType)).GetComponentsInChildren<HeroSelectItem>().Single(i => i.HeroId == sniper.heroId), "MainButton");
			HeadlessPlayer.RunFrames(3);
			dialog = gui.TryGet<BoostHeroDialog>();
			Assert.Equal(sniper.heroId, dialog.HeroId);
			var emptyText = GameStart.Field<Text>(dialog.HeroCard, "_emptyText");
			Assert.Equal("Choose a hero", emptyText.text);
			Assert.False(emptyText.gameObject.activeInHierarchy);
			var medals = UnityEngine.Object.FindObjectsOfType<BoostHeroDialogSacrificeElement>().Where(m => m.Data != null).ToArray();
			Assert.Equal(new[] { "medal-0", "medal-1" }, medals.Select(m => m.Data.ButtonId).OrderBy(id => id));
			foreach (var medal in medals)
				GameStart.Tap(medal, "SelectButton");
			var boost = (HeroBoostController)GameStart.Field(dialog, "_boostContent");
			Assert.True(((GameObject)GameStart.Field(boost, "_boostButton")).activeSelf);
			// The boost's price in bucks, shown in colour, is what the boost takes.
			var boostPrice = DataJobsTests.PriceShown(GameStart.Field<PriceElement>(boost, "_priceElement")).Item2;
			Assert.Equal("bucks", GameStart.Field<PriceElement>(boost, "_priceElement").transform.Find("Icon").GetComponent<Image>().sprite?.name);
			int bucks = GameStart.Logic.Data.self.player.resources["bucks"];
			// The boost button tapped twice while a batch is on its way: both boosts wait behind it, and the second, the
			// medals spent by the first, is refused and leaves the exp in the rules where the first put it.
			var queue = (Elravan.Server.ProcessingQueue)GameStart.Field(GameStart.Logic, "_processingQueue");
			GameStart.RunUntil(() => queue.GetRunningTasks().Any(t => t is Elravan.Server.SendBatchTask), "a batch on its way", 15);
			var boostButton = dialog.transform.Find("BoostContent/BoostButton").GetComponent<Button>();
			boostButton.onClick.Invoke();
			Assert.True(boostButton.gameObject.activeInHierarchy && boostButton.interactable);
			boostButton.onClick.Invoke();
			GameStart.RunUntil(() => sniper.level == 1, "the boost");
			HeadlessPlayer.RunFrames(2);
			Assert.Equal(boostPrice, Rambo.Utils.Formatter.SplitNumber(bucks - GameStart.Logic.Data.self.player.resources["bucks"]));
			var rules = (evtedor.Context)GameStart.Field(GameStart.Logic, "_context");
			Assert.Equal(100, Convert.ToInt32(rules.storage._get(new haxe.root.Array(new object[] { "self", "heroes", sniper.heroId.ToString(), "exp" }))));
			Assert.Equal(0, GameStart.Logic.Data.self.heroBoostConsumables.GetValueOrDefault("medal"));
			Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<BoostHeroDialogSacrificeElement>(), m => m.Data != null);
			Assert.False(((GameObject)GameStart.Field(boost, "_boostButton")).activeSelf);
			Assert.True(((GameObject)GameStart.Field(boost, "_boostDisabledButton")).activeSelf);
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("boostHero"), "the boost sent");

			// The disabled boost button tells why on its tooltip, whose button opens the market's Premium tab.
			GameStart.Tap(dialog, "BoostContent/BoostDisabledButton");
			var noMedals = UnityEngine.Object.FindObjectOfType<BoostHeroNotAvailableTooltip>();
			Assert.Equal("No medals to boost with", ((Text)GameStart.Field(noMedals, "_text")).text);
			GameStart.Tap(noMedals, "Button");
			HeadlessPlayer.RunFrames(2);
			Assert.Null(gui.TryGet<BoostHeroDialog>());
			var premium = (Component)gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket"));
			Assert.Equal("Premium", GameStart.Field(premium, "_curTabType").ToString());
			GameStart.Tap(premium, "Close");
			HeadlessPlayer.RunFrames(2);
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "HeroesButton");
			GameStart.Tap(((Component)gui.TryGet(screenType)).GetComponentsInChildren<HeroSelectItem>().Single(i => i.HeroId == sniper.heroId), "InfoButton");
			HeadlessPlayer.RunFrames(2);
			// The hero's info: its stat rows' icons (the recommendation's none), its lock's icon, whose tap locks the hero (client and stand-in); its
			// level button opens the boost dialog on the hero, whose close leads back to the info.
			var info = gui.TryGet<InfoHeroDialog>();
			Assert.Equal(new[] { "level", "attack", "health", "speed", "range", null }, GameStart.Field<GridLayoutGroup>(info, "_grid")
				.GetComponentsInChildren<Rambo.Gui.Data.InfoDetailsElement>().Select(row => GameStart.Field<Image>(row, "_icon").sprite?.name));
			Assert.Equal("unlocked", GameStart.Field<Image>(info, "_lockIcon").sprite?.name);
			GameStart.Tap(info, "LockButton");
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("setHeroLocked"), "the lock sent");
			GameStart.RunUntil(() => gui.TryGet<BlockingOverlay>() == null, "the lock answered");
			Assert.Equal("locked", GameStart.Field<Image>(info, "_lockIcon").sprite?.name);
			Assert.True((bool)_host.Server.StateOf(GameStart.Logic.Data.self.userId)["self"]["heroes"][sniper.heroId.ToString()]["locked"]);
			GameStart.Tap(info, "LevelButton");
			HeadlessPlayer.RunFrames(2);
			Assert.Null(gui.TryGet<InfoHeroDialog>());
			Assert.Equal(sniper.heroId, gui.TryGet<BoostHeroDialog>().HeroId);
			GameStart.Tap(gui.TryGet<BoostHeroDialog>(), "Close");
			HeadlessPlayer.RunFrames(2);
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "HeroesButton");
			GameStart.Tap(((Component)gui.TryGet(screenType)).GetComponentsInChildren<HeroSelectItem>().Single(i => i.HeroId == sniper.heroId), "InfoButton");
			HeadlessPlayer.RunFrames(2);
			GameStart.Tap(gui.TryGet<InfoHeroDialog>(), "Expertise/SpendCardButton");
			var cards = UnityEngine.Object.FindObjectOfType<SpendExpertiseCardTooltip>();
			GameStart.Tap(cards, "Button");
			GameStart.Tap(cards, "Button");
			HeadlessPlayer.RunFrames(2);
			Assert.Equal(10, sniper.expertisePoints);
			Assert.Equal(1, sniper.expertiseLevel);
			Assert.False(cards.transform.Find("Button").gameObject.activeSelf);
			GameStart.Tap(cards, "GoToButton");
			HeadlessPlayer.RunFrames(2);
			dialog = gui.TryGet<BoostHeroDialog>();
			Assert.Equal(sniper.heroId, dialog.HeroId);
			// The fuse's price, the defs' 1 000 bucks, shown in colour.
			Assert.Equal(Rambo.Utils.Formatter.SplitNumber(1000), DataJobsTests.PriceShown(GameStart.Field<PriceElement>(GameStart.Field(dialog, "_fuseContent"), "_fusePriceElement")).Item2);
			Assert.Equal("bucks", GameStart.Field<PriceElement>(GameStart.Field(dialog, "_fuseContent"), "_fusePriceElement").transform.Find("Icon").GetComponent<Image>().sprite?.name);
			GameStart.Tap(dialog, "FuseContent/FuseDisabledButton");
			var blocked = UnityEngine.Object.FindObjectOfType<BoostHeroNotAvailableTooltip>();
			Assert.Equal("hero_boost_dialog_not_enought_materials_for_fuse".Localize().ToString(), ((Text)GameStart.Field(blocked, "_text")).text);
			GameStart.Tap(blocked, "Button");
			HeadlessPlayer.RunFrames(2);
			Assert.Null(gui.TryGet<BoostHeroDialog>());
			Assert.Equal("Premium", GameStart.Field(gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket")), "_curTabType").ToString());
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("spendExpertiseCards"), "the cards sent");

			// There the medal chest: its dialog's buy button (the price's OK) buys it for its 10 gems, and its opening gives
			// its 5 medals.
			var elementType = typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.Elements.Market.PremiumElement");
			var medalChest = UnityEngine.Object.FindObjectsOfType(elementType)
				.Single(e => ((Rambo.Gui.Data.MarketElementData)elementType.GetProperty("Data").GetValue(e))?.DefId == "medalChest");
			GameStart.Tap((Component)medalChest, "MainButton");
			int real = GameStart.Logic.Data.self.player.resources["real"];
			GameStart.BuyOneChest(gui.TryGet<Rambo.Gui.Controllers.ChestInfo.ChestInfoDialog>());
			GameStart.RunUntil(() => gui.TryGet<UiEffectModal>() != null, "the medal chest opened");
			GameStart.RunUntil(() => GameStart.Logic.Data.self.heroBoostConsumables.GetValueOrDefault("medal") == 5, "the chest's medals");
			Assert.Equal(real - 10, GameStart.Logic.Data.self.player.resources["real"]);
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("openChest"), "the chest's opening sent");

			// A medal of them boosts the sniper by its 50 exp, on the client and on the stand-in alike.
			var modal = gui.TryGet<UiEffectModal>();
			GameStart.Field<Button>(modal, "_clickArea").onClick.Invoke();
			GameStart.Field<Button>(modal, "_clickArea").onClick.Invoke();
			GameStart.RunUntil(() => gui.TryGet<UiEffectModal>() == null, "the chest's opening closed");
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.ChestInfo.ChestInfoDialog>(), "Close");
			GameStart.Tap((Component)gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket")), "Close");
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "HeroesButton");
			GameStart.Tap((Component)gui.TryGet(screenType), "BoostAndFuseButton");
			GameStart.Tap(gui.TryGet<BoostHeroDialog>().HeroCard, "NoHero/AddHeroButton");
			GameStart.Tap(((Component)gui.TryGet(screenType)).GetComponentsInChildren<HeroSelectItem>().Single(i => i.HeroId == sniper.heroId), "MainButton");
			HeadlessPlayer.RunFrames(3);
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<BoostHeroDialogSacrificeElement>().First(m => m.Data != null), "SelectButton");
			GameStart.Tap(gui.TryGet<BoostHeroDialog>(), "BoostContent/BoostButton");
			GameStart.RunUntil(() => (int)_host.Server.StateOf(GameStart.Logic.Data.self.userId)["self"]["heroes"][sniper.heroId.ToString()]["exp"] == 150, "the boost kept by the stand-in");
			Assert.Equal(150, sniper.exp);
		}

		/// <summary>
		/// The upgrade dialog, from the upgrade button of an item's menu: the academy's and the workshop's ask
		/// for the second headquarters level and offer no upgrade, their Go button the headquarters'; the headquarters' dialog shows its price (each resource's
		/// amount in colour, its icon) and what its next level opens, and its upgrade starts for that price. The builders' base's
		/// instant upgrade, while its builder builds, is refused (its add-builders market, closed, brings the dialog back), and the speed-up it offers instead ends the headquarters'
		/// upgrade and gives the base its second level. A sawmill's instant upgrade charges the gems its dialog asks, on both
		/// sides, and the upgraded sawmill shows its bubble once its wood is made, whose tap collects it. Short of gems, the
		/// command post's upgrade offers the market, whose Close shows its upgrade dialog again.
		/// </summary>
		[Fact]
		public void TheUpgradeDialogOpensForTheOwnedItemsAndTheHeadquartersUpgrades()
		{
			GameStart.ToHomeBase(_host);
			var resources = GameStart.Logic.Data.self.player.resources;
			int wood = resources["wood"], bucks = resources["bucks"];

			foreach (var tap in new Func<UpgradeDialog>[] { TapUpgrade<AcademyView>, TapUpgrade<WorkshopView> })
			{
				var dialog = tap();
				Assert.True(((Text)GameStart.Field(dialog, "_headquartersRestriction")).gameObject.activeSelf);
				Assert.False(((Button)GameStart.Field(dialog, "_upgradeButton")).gameObject.activeSelf);
				// Its Go button shows the headquarters' upgrade there: its price slots, its upgrade button.
				GameStart.Tap(dialog, "GotoHeadquartersButton");
				Assert.Same(GameStart.Container.Use<Rambo.Services.ModelServices.IDataCenter>().MapModel.HeadquartersModel, GameStart.Field(dialog, "_model"));
				Assert.Equal(new[] { ("stone", "200"), ("wood", "200") }, GameStart.Field<RectTransform>(dialog, "_priceContainer")
					.GetComponentsInChildren<PriceElement>().Select(DataJobsTests.PriceShown).OrderBy(p => p.Item1));
				Assert.True(((Button)GameStart.Field(dialog, "_upgradeButton")).gameObject.activeSelf);
				GameStart.Tap(dialog, "Close");
				HeadlessPlayer.RunFrames(3);
			}

			// The headquarters' price, 200 wood and 200 stone, shown by its price slots (an amount in colour, the resource's
			// icon), is what its upgrade takes.
			int stone = resources["stone"];
			var headquarters = TapUpgrade<HeadquartersView>();
			Assert.Equal(new[] { ("stone", "200"), ("wood", "200") }, GameStart.Field<RectTransform>(headquarters, "_priceContainer")
				.GetComponentsInChildren<PriceElement>().Select(DataJobsTests.PriceShown).OrderBy(p => p.Item1));
			// What its next level opens, a tile each, its icon and label in colour.
			var opens = GameStart.Field<RectTransform>(GameStart.Field(headquarters, "_newItemsBlock"), "_container").GetComponentsInChildren<UpgradeNewElement>();
			Assert.All(opens, tile => Assert.True(GameStart.Field<Text>(tile, "_numberField").color.a > 0 && GameStart.Field<Image>(tile, "_icon").color.a > 0, "the tile " + GameStart.Field<Image>(tile, "_icon").sprite?.name + " shown"));
			Assert.Equal(new[] { "airport", "layouts", "machineGun", "resGenerator", "trainingGround", "troopsTemplates" }, opens.Select(tile => GameStart.Field<Image>(tile, "_icon").sprite?.name).OrderBy(id => id));
			GameStart.Tap(headquarters, "UpgradeButton");
			HeadlessPlayer.RunFrames(3);
			Assert.Equal("upgrade", GameStart.Logic.Data.map.items.Values.Single(i => i.defId == "headquarters").state.stateId);
			Assert.Equal(wood - 200, resources["wood"]);
			Assert.Equal(stone - 200, resources["stone"]);
			Assert.Equal(bucks, resources["bucks"]);
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("startMapItemUpgrade"), "the upgrade sent");

			// The builders' base, upgraded by its instant button alone: while its one builder builds the headquarters,
			// the price's OK is refused (the builders busy, the speed-up offered), nothing upgraded or paid; that
			// offer's OK speeds the headquarters up and gives the base its second level.
			var gui = GameStart.Container.Use<IGuiManager>();
			int real = resources["real"];
			var bases = TapUpgrade<BuildersBaseView>();
			Assert.False(((Button)GameStart.Field(bases, "_upgradeButton")).gameObject.activeSelf);
			GameStart.Tap(bases, "InstantUpgradeButton");
			var price = gui.TryGet<SimpleDialog>();
			GameStart.Tap(price, "ResourcesBlock/OkButton");
			HeadlessPlayer.RunFrames(3);
			var busy = UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single(d => d != price);
			Assert.Equal("BUILDERS ARE BUSY", GameStart.Field<Text>(busy, "_title").text);
			Assert.Equal(0, GameStart.Logic.Data.map.items.Values.Single(i => i.defId == "buildersBase").level);
			Assert.Equal(real, resources["real"]);
			// Its add-builders button opens the market, whose Close shows the base's upgrade dialog again, to be asked once more.
			var baseModel = GameStart.Field(bases, "_model");
			GameStart.Tap(busy, "ResourcesBlock/OptionalButton");
			GameStart.Tap((Component)gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket")), "Close");
			bases = gui.TryGet<UpgradeDialog>();
			Assert.Same(baseModel, GameStart.Field(bases, "_model"));
			GameStart.Tap(bases, "InstantUpgradeButton");
			price = gui.TryGet<SimpleDialog>();
			GameStart.Tap(price, "ResourcesBlock/OkButton");
			HeadlessPlayer.RunFrames(3);
			busy = UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single(d => d != price);
			GameStart.Tap(busy, "ResourcesBlock/OkButton");
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(1, GameStart.Logic.Data.map.items.Values.Single(i => i.defId == "headquarters").level);
			Assert.Equal(1, GameStart.Logic.Data.map.items.Values.Single(i => i.defId == "buildersBase").level);
			Assert.True(resources["real"] < real - 30);
			var baseId = GameStart.Logic.Data.map.items.Single(i => i.Value.defId == "buildersBase").Key.ToString();
			GameStart.Logic.SendBatchForce();
			GameStart.RunUntil(() => (int?)_host.Server.StateOf(GameStart.Logic.Data.self.userId)["map"]["items"][baseId]["level"] == 1, "the stand-in upgraded the base");

			// A sawmill bought and built, upgraded by its instant button: the price its dialog asks is the price charged,
			// by the client and by the stand-in. An hour later (the stand-in's clock, at a restart) the upgraded sawmill,
			// a resGenerator_2, shows its bubble and a tap on it collects the hour's wood at the second level's rate.
			GameStart.Tap(GameStart.Container.Use<IGuiManager>().TryGet<ScreenLocal>(), "ShopButton");
			GameStart.TapTab(gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket")), "Economy");
			GameStart.TapMarketItem("resGenerator");
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectsOfType<Rambo.Tools.BuyTool>().Single(), CanvasButtonType.Accept);
			var logic = GameStart.Logic;
			logic.TimeProvider.Sync(logic.TimeProvider.GetTime() + 11000);
			GameStart.RunUntil(() => logic.Data.map.items.Values.Single(i => i.defId == "resGenerator").state.stateId == "idle", "the sawmill built");
			var mill = TapUpgrade<ResGeneratorView>();
			int asked = int.Parse(GameStart.Field<Text>(mill, "_instantUpgradePrice").text);
			real = resources["real"];
			GameStart.Tap(mill, "InstantUpgradeButton");
			GameStart.Tap(gui.TryGet<SimpleDialog>(), "ResourcesBlock/OkButton");
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(1, logic.Data.map.items.Values.Single(i => i.defId == "resGenerator").level);
			Assert.Equal(real - asked, resources["real"]);
			logic.SendBatchForce();
			var userId = logic.Data.self.userId;
			GameStart.RunUntil(() => _host.Server.StateOf(userId)["map"]["items"].AsObject().Any(i => (string)i.Value["defId"] == "resGenerator" && (int)i.Value["level"] == 1),
				"the stand-in upgraded the sawmill");
			Assert.Equal(real - asked, (int)_host.Server.StateOf(userId)["self"]["player"]["resources"]["real"]);
			try
			{
				_host.Server.ClockAheadForTest = TimeSpan.FromHours(1);
				GameStart.Restart();
			}
			finally
			{
				_host.Server.ClockAheadForTest = TimeSpan.Zero;
			}
			var sawmill = UnityEngine.Object.FindObjectsOfType<ResGeneratorView>().Single();
			var effects = GameStart.Container.Use<Rambo.Services.ModelServices.IDataCenter>().MapView.GetEffectsController();
			GameStart.RunUntil(() => effects.HasEffect(sawmill.GetParent(Rambo.Fx.EffectType.Resource), Rambo.Fx.EffectType.Resource), "the upgraded sawmill's bubble");
			resources = GameStart.Logic.Data.self.player.resources;
			wood = resources["wood"];
			sawmill.SetSelected();
			HeadlessPlayer.RunFrames(1);
			Assert.InRange(resources["wood"] - wood, 119, 120);
			Assert.False(effects.HasEffect(sawmill.GetParent(Rambo.Fx.EffectType.Resource), Rambo.Fx.EffectType.Resource));

			// With 15 of its 16 gems spent on a hero chest, the command post's upgrade lacks 150 bucks, 2 gems: its price's OK asks
			// for gems, whose Shop button opens the market; the market's Close shows the command post's upgrade dialog again.
			GameStart.BuyOneChest(GameStart.OpenTheChestDialog("heroChest"));
			GameStart.RevealedHero();
			GameStart.CloseTheReveal();
			gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<Rambo.Gui.Controllers.ChestInfo.ChestInfoDialog>(), "Close");
			GameStart.Tap((Component)gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket")), "Close");
			var post = TapUpgrade<CommandPostView>();
			var postModel = GameStart.Field(post, "_model");
			GameStart.Tap(post, "UpgradeButton");
			var useGems = gui.TryGet<SimpleDialog>();
			GameStart.Tap(useGems, "ResourcesBlock/OkButton");
			GameStart.Tap(UnityEngine.Object.FindObjectsOfType<SimpleDialog>().Single(d => d != useGems), "CommonBlock/OkButton");
			GameStart.Tap((Component)gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket")), "Close");
			Assert.Same(postModel, GameStart.Field(gui.TryGet<UpgradeDialog>(), "_model"));
		}

		/// <summary>
		/// The options dialog's language list offers the languages of the status answer: the current one
		/// asks nothing, Arabic is confirmed and the game reloads in it, right to left, with its texts; the FAQ button opens
		/// the help desk in the current language.
		/// </summary>
		[Fact]
		public void TheOptionsDialogSwitchesToArabicAndTheFaqFollowsTheLanguage()
		{
			GameStart.ToHomeBase(_host);
			var urls = new List<string>();
			Application.LogCallback log = (condition, stack, type) =>
			{
				if (condition.StartsWith("Application.OpenURL: "))
					urls.Add(condition.Substring("Application.OpenURL: ".Length));
			};
			Application.logMessageReceived += log;
			try
			{
				var options = OpenOptions();
				GameStart.Tap(options, "MainBlock/FaqButton");
				GameStart.Tap(options, "MainBlock/LanguageButton");
				var items = (List<LanguageItem>)GameStart.Field(options, "_languageItems");
				Assert.Equal(new[] { "English", "العربية" }, items.Select(i => ((Text)GameStart.Field(i, "_nameText")).text));
				GameStart.Tap(items[0], "");
				Assert.Null(GameStart.Container.Use<IGuiManager>().TryGet<SimpleDialog>());
				GameStart.Tap(options, "MainBlock/LanguageButton");
				GameStart.Tap(items[1], "");
				GameStart.Tap(GameStart.Container.Use<IGuiManager>().TryGet<SimpleDialog>(), "CommonBlock/YesButton");
				GameStart.RunUntil(() => GameStateManager.GameState != GameState.Location, "the game reloads");
				GameStart.RunUntil(() => GameStateManager.GameState == GameState.Location, "the game is back", 120);

				Assert.True(Locale.Current.RTL);
				Assert.Equal("موافق", "ok_button".TryGet());
				Assert.Equal("بلا درع", ((Text)GameStart.Field(GameStart.Container.Use<IGuiManager>().TryGet<ScreenMain>(), "_shieldStatusText")).text);
				var upgrade = TapUpgrade<HeadquartersView>();
				Assert.Equal("قلب قاعدتك.", ((Text)GameStart.Field(upgrade, "_description")).text);
				Assert.Equal("1د 0ث", ((Text)GameStart.Field(upgrade, "_upgradeDuration")).text);
				GameStart.Tap(upgrade, "Close");
				HeadlessPlayer.RunFrames(3);
				options = OpenOptions();
				Assert.Equal("العربية", ((Text)GameStart.Field(options, "_curLanguageText")).text);
				GameStart.Tap(options, "MainBlock/FaqButton");
				Assert.Equal(new[] { "http://127.0.0.1:3000/faq/en-us", "http://127.0.0.1:3000/faq/ar" }, urls);
			}
			finally
			{
				Application.logMessageReceived -= log;
			}
		}

		/// <summary>
		/// The chat panel of the home screen: a message typed over the length the defs allow is cut to it,
		/// not emptied, and goes out as cut; a blank one is not sent. Its clan channel, opened with no clan, shows the
		/// announcement of the clan then made.
		/// </summary>
		[Fact]
		public void AChatMessageOverTheLengthIsCutToItAndSent()
		{
			GameStart.ToHomeBase(_host);
			var chat = GameStart.Container.Use<Rambo.Services.ModelServices.IDataCenter>().Chat;
			GameStart.Logic.Commands.SetPlayerName("Alpha");
			GameStart.RunUntil(() => chat.IsAuthorized, "the chat authorizes once the player has a name");
			GameStart.Tap(GameStart.Container.Use<IGuiManager>().TryGet<ScreenLocal>(), "ChatButton");
			HeadlessPlayer.RunFrames(3);
			Assert.True(GameStart.Logic.Data.self.tutorialStagesDone.ContainsKey(evtedor.ReservedTutorId.Clan3Chat), "opening the chat ends its tutorial stage");
			// The country channel's tab shows its icon.
			Assert.Contains("country", UnityEngine.Object.FindObjectsOfType<ChatTabView>().Select(tab => GameStart.Field<Image>(tab, "_icon").sprite?.name));
			var view = UnityEngine.Object.FindObjectOfType<ChatView>();
			var input = (InputField)GameStart.Field(view, "_input");
			var send = (Button)GameStart.Field(view, "_sendButton");

			input.text = "   ";
			send.onClick.Invoke();
			input.text = new string('a', 250);
			Assert.Equal(new string('a', 200), input.text);
			send.onClick.Invoke();
			Func<IEnumerable<string>> posted = () => chat.GetFilteredMessages(Rambo.Chat.ChatChannel.Country).Where(m => m.Name == "Alpha").Select(m => m.Text);
			GameStart.RunUntil(() => posted().Any(), "the message reaches the chat");
			Assert.Equal(new[] { new string('a', 200) }, posted());

			// The clan channel of a player with no clan, then his clan made with its announcement: the channel shows it.
			var clanTab = UnityEngine.Object.FindObjectsOfType<ChatTabView>().Single(tab => GameStart.Field<Image>(tab, "_icon").sprite?.name == "clan");
			GameStart.Field<Button>(clanTab, "_button").onClick.Invoke();
			HeadlessPlayer.RunFrames(3);
			var clanChannel = UnityEngine.Object.FindObjectOfType<ClanChatChannelView>();
			Assert.False(GameStart.Field<GameObject>(clanChannel, "_announcementContainer").activeSelf);
			GameStart.Container.Use<Rambo.Services.ModelServices.IDataCenter>().ClanManager.CreateClan("Alpha", "", "Welcome", true, 0, 0, 1, true, null, null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "the clan made");
			Assert.True(GameStart.Field<GameObject>(clanChannel, "_announcementContainer").activeSelf, "the clan's announcement shown");
			Assert.Equal("Welcome", GameStart.Field<Text>(clanChannel, "_announcementText").text);
		}

		/// <summary>
		/// The Fight button's global map: the raid chain's cell opens the chain list, whose raid's button sets its one
		/// difficulty and opens the chain's map; there the rewards button opens the rewards dialog on its milestones
		/// (200 bucks at 10 points, 100 iron at 30), its Top tab gives the iron to places 1-2 of the top's two (the player
		/// last, none matched yet), its Streak tab the 200 bucks of a first win. With no squad hired the map offers no
		/// start, and the rules refuse one. With a troop hired, the chains' model unlocks the chain and calls its caller back.
		/// </summary>
		[Fact]
		public void TheNpcChainsMapOpensItsRewardsDialogWhoseTabsSwitchByTheirTaps()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "FightButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.GlobalMap, "the global map");
			GameObject.Find("chain1").GetComponent<Rambo.GlobalMap.NpcChainView>().OnPointerClick(null);
			var raid = UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.NpcChain.NpcChainSelectScreenElement>().Single(e => e.Data != null);
			GameStart.Tap(raid, "Available/Preview/GoButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.NpcChainGlobalMap, "the chain's map");
			Assert.Equal("normal", GameStart.Logic.Data.self.npcChains["raidChain"].difficulty);

			GameStart.Tap(gui.TryGet<ScreenNpcChain>(), "RewardsInfoButton");
			var dialog = gui.TryGet<Rambo.Gui.Controllers.NpcChain.NpcChainRewardDialog>();
			Func<string, Component[]> items = content => ((Component)GameStart.Field(GameStart.Field(dialog, content), "_itemsContainer")).GetComponentsInChildren<Component>()
				.Where(c => c is Rambo.Gui.Controllers.NpcChain.MilestoneItem || c is Rambo.Gui.Controllers.NpcChain.TopRewardItem || c is Rambo.Gui.Controllers.NpcChain.StreakItem).ToArray();
			Assert.Equal("MILESTONE REWARDS", ((Text)GameStart.Field(dialog, "_title")).text);
			Assert.Equal(2, items("_milestoneRewardsContent").Length);
			Assert.Equal(new[] { "bucks", "iron" }, items("_milestoneRewardsContent").Select(i => GameStart.Field<RectTransform>(i, "_resourcesContainer").GetComponentInChildren<Rambo.Gui.Controllers.Elements.RewardElement>().RewardIcon.sprite?.name));
			GameStart.TapTab(dialog, "Top");
			Assert.Equal("TOP REWARDS", ((Text)GameStart.Field(dialog, "_title")).text);
			Assert.False(((Component)GameStart.Field(dialog, "_milestoneRewardsContent")).gameObject.activeSelf);
			Assert.Equal("PLACES 1-2", ((Text)GameStart.Field(items("_topRewardsContent").Single(), "_placeLabel")).text);
			GameStart.TapTab(dialog, "Streak");
			Assert.Equal("STREAK REWARDS", ((Text)GameStart.Field(dialog, "_title")).text);
			Assert.Single(items("_streakRewardsContent"));

			GameStart.Tap(dialog, "Close");
			HeadlessPlayer.RunFrames(3);

			// No squad hired, the map offers the hire button in place of the start button; a start is refused by the rules
			// all the same, the chain stays unstarted.
			var block = (Rambo.Gui.Controllers.NpcChain.NpcChainHireAndStartBlock)GameStart.Field(GameStart.Field(gui.TryGet<ScreenNpcChain>(), "_npcButtonsController"), "_hireAndStart");
			Assert.True(block.GetHireButton().gameObject.activeInHierarchy);
			Assert.False(block.GetStartButton().gameObject.activeSelf);
			string refused = null;
			GameStart.Logic.CommandFailed += message => refused = message;
			GameStart.Logic.Commands.StartChainEvent("raidChain");
			GameStart.RunUntil(() => refused != null, "the start refused");
			Assert.Equal(0, GameStart.Logic.Data.self.npcChains["raidChain"].state);

			// The sniper and three riflemen hired for the chain; the chains' model unlocks the chain and tells its caller when
			// the command is done.
			var dataCenter = GameStart.Container.Use<Rambo.Services.ModelServices.IDataCenter>();
			var troop = GameStart.Container.Use<Rambo.Services.ModelServices.ITroopBufferProvider>().GetNpcChainBuffer("raidChain");
			troop.Single().SetHero(1);
			troop.Single().SetUnits("rifleman", 3);
			var hired = false;
			dataCenter.NpcChainsModel.HireTroop("raidChain", troop, false, () => hired = true);
			GameStart.RunUntil(() => hired, "the troop hired");
			var unlocked = false;
			dataCenter.NpcChainsModel.UnlockChain("raidChain", () => unlocked = true);
			GameStart.RunUntil(() => unlocked, "the chain unlocked");
			Assert.Equal(1, GameStart.Logic.Data.self.npcChains["raidChain"].state);
		}

		/// <summary>
		/// The chain's map's streak timer, bound to the last opened chain's event; the event replaced by a new one from the
		/// data (as a server change brings it) and the timer bound again: the old event's streak changes no longer reach it.
		/// </summary>
		[Fact]
		public void TheStreakTimerBoundAgainLeavesTheReplacedChainEvent()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "FightButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.GlobalMap, "the global map");
			GameObject.Find("chain1").GetComponent<Rambo.GlobalMap.NpcChainView>().OnPointerClick(null);
			var raid = UnityEngine.Object.FindObjectsOfType<Rambo.Gui.Controllers.NpcChain.NpcChainSelectScreenElement>().Single(e => e.Data != null);
			GameStart.Tap(raid, "Available/Preview/GoButton");
			GameStart.RunUntil(() => GameStateManager.GameState == GameState.NpcChainGlobalMap, "the chain's map");

			var dataCenter = GameStart.Container.Use<Rambo.Services.ModelServices.IDataCenter>();
			var chains = dataCenter.NpcChainsModel;
			var eventId = chains.LastOpenedNpcChainEventId;
			var timer = GameStart.Field<Rambo.NpcChain.ScreenNpcChainStreakTimer>(gui.TryGet<ScreenNpcChain>(), "_npcChainStreakTimer");
			// A streak running for an hour on the event, the timer bound to it.
			var expires = GameStart.Logic.TimeProvider.GetTime() + 3600000;
			var replaced = chains.ChainData[eventId];
			replaced.Dispatch(new Stack<string>(new[] { "streakExpires" }), (double)expires);
			timer.Init(dataCenter, GameStart.Logic);
			var chain = _host.Server.StateOf(GameStart.Logic.Data.self.userId)["self"]["npcChains"][eventId].AsObject();
			chain["streakExpires"] = expires;
			var path = new Stack<string>(new[] { eventId, "npcChains", "self" });
			Assert.True(GameStart.Logic.Data.Dispatch(path, haxe.Json.parse(chain.ToJsonString())));
			Assert.NotSame(replaced, chains.ChainData[eventId]);
			timer.Init(dataCenter, GameStart.Logic);
			var header = GameStart.Field<Text>(timer, "_headerValue").text;

			replaced.Dispatch(new Stack<string>(new[] { "streakCount" }), 7);
			Assert.Equal(header, GameStart.Field<Text>(timer, "_headerValue").text);
		}

		/// <summary>The options button of the home screen; the dialog it opens.</summary>
		private static OptionsDialog OpenOptions()
		{
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "OptionsButton");
			return gui.TryGet<OptionsDialog>();
		}

		/// <summary>A tap on the Upgrade button of the menu the item's view gives; the dialog it opens.</summary>
		private static UpgradeDialog TapUpgrade<T>() where T : Rambo.Views.Common.MapItemBase
		{
			GameStart.TapMenuButton(UnityEngine.Object.FindObjectOfType<T>(), CanvasButtonType.Upgrade);
			return GameStart.Container.Use<IGuiManager>().TryGet<UpgradeDialog>();
		}

		/// <summary>A tap on the toggle at the path under the view, as the player taps it: shown, interactable, switched.</summary>
		private static void Switch(Component view, string path)
		{
			var child = view.transform.Find(path);
			Assert.True(child != null && child.gameObject.activeInHierarchy, "the " + path + " toggle shown");
			var toggle = child.GetComponent<Toggle>();
			Assert.True(toggle.interactable, "the " + path + " toggle can be tapped");
			toggle.isOn = !toggle.isOn;
			HeadlessPlayer.RunFrames(1);
		}

		/// <summary>Takes the game's service container, as the client's own objects do.</summary>
		private sealed class Services : ContainerDependent
		{
			public new T Use<T>() where T : Elravan.Common.IServiceBase
			{
				return base.Use<T>();
			}
		}
	}
}
