using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.ChestInfo;
using Rambo.Gui.Controllers.Elements.Upgrade;
using Rambo.Gui.Controllers.Indicators;
using Rambo.Gui.Controllers.PiggyBank;
using Rambo.Gui.Controllers.SubscriptionWindow;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Tutorial;
using Rambo.Views;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// The client's jobs driven from the start: a fresh player reaches the home base against the server stand-in,
	/// then opens a screen as the client opens it and taps it through its handlers.
	/// </summary>
	[Collection("Engine")]
	public class ClientJobsTests : IClassFixture<GameServerHost>, System.IDisposable
	{
		private readonly GameServerHost _host;

		public ClientJobsTests(GameServerHost host)
		{
			_host = host;
		}

		/// <summary>The game stops with the test: the next test of the collection runs frames of its own only.</summary>
		public void Dispose()
		{
			HeadlessPlayer.Reset();
		}

		private static T Find<T>() where T : Object
		{
			return Object.FindObjectsOfType<T>().FirstOrDefault();
		}

		/// <summary>The units tab of the research dialog tapped; its frame lets the rows take their taps.</summary>
		private static ResearchElementView ResearchRow(string defId)
		{
			var research = Find<ResearchDialog>();
			GameStart.TapTab(research, "Units");
			return GameStart.Field<List<ResearchElementView>>(research, "_upgradeItems").Single(i => i.ViewModel.DefId == defId);
		}

		[Fact]
		public void TheLaboratoryResearchesTwoUnitsAndLocksTheRunningOne()
		{
			GameStart.ToHomeBase(_host);

			// The academy's research button, the rifleman's upgrade button, then the upgrade dialog's.
			GameStart.TapMenuButton(Find<AcademyView>(), Rambo.Views.Behaviours.CanvasButtonType.Research);
			GameStart.Field<Button>(ResearchRow("rifleman"), "_upgradeButton").onClick.Invoke();
			var upgrade = Find<ResearchItemUpgradeDialog>();
			var logic = upgrade.ViewModel.Logic;
			var resources = logic.Data.self.player.resources;
			int bucks = resources["bucks"];
			GameStart.Tap(upgrade, "UpgradeButton");

			Assert.Equal("upgrade", logic.Data.self.units["rifleman"].stateId);
			Assert.Equal(bucks - 50, resources["bucks"]);
			// The academy's menu (hidden under the dialog), the research running: its buttons' icons, its speed-up's gem price beside the gem icon.
			var menu = GameStart.Field<Dictionary<Rambo.Views.Behaviours.CanvasButtonType, Rambo.Views.Behaviours.MapItemMenuButton>>(
				GameStart.Field<Rambo.Views.Behaviours.LocationMapItemMenuManager>(Find<AcademyView>(), "_menuManager"), "_buttons");
			var gem = GameStart.Field<GameObject>(menu[Rambo.Views.Behaviours.CanvasButtonType.SpeedUp], "_currencyIcon");
			Assert.Equal(new[] { "Research", "SpeedUp", "real" }, new[] { GameStart.Field<Image>(menu[Rambo.Views.Behaviours.CanvasButtonType.Research], "_icon").sprite?.name,
				GameStart.Field<Image>(menu[Rambo.Views.Behaviours.CanvasButtonType.SpeedUp], "_icon").sprite?.name, gem.activeSelf ? gem.GetComponent<Image>().sprite?.name : null });

			// Back in the research dialog the running research's row is locked: its tap opens no upgrade dialog.
			HeadlessPlayer.RunFrames(1);
			var row = ResearchRow("rifleman");
			Assert.True(row.ViewModel.IsDisabled);
			GameStart.Field<Button>(row, "_upgradeButton").onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			Assert.Null(Find<ResearchItemUpgradeDialog>());

			// The machine gunner's research meanwhile, instantly, at the real price the dialog shows.
			GameStart.Field<Button>(ResearchRow("machineGunner"), "_upgradeButton").onClick.Invoke();
			upgrade = Find<ResearchItemUpgradeDialog>();
			int price = int.Parse(GameStart.Field<Text>(upgrade, "_instantUpgradePrice").text);
			int real = resources["real"];
			GameStart.Tap(upgrade, "InstantUpgradeButton");
			GameStart.Tap(Find<SimpleDialog>(), "ResourcesBlock/OkButton");

			Assert.Equal(1, logic.Data.self.units["machineGunner"].level);
			Assert.Equal(real - price, resources["real"]);
			// Both go to the server in a batch.
			GameStart.RunUntil(() => _host.Server.CommandNames.Count(n => n == "startUnitUpgrade") == 2, "the researches sent");
		}

		[Fact]
		public void TheClanLaboratoryListsItsTwoPerksAndResearchesOneOnlyInAClan()
		{
			GameStart.ToHomeBase(_host);

			// What the clan club's research button opens.
			var laboratory = GameStart.Container.Use<IGuiManager>().ShowDialog<LaboratoryWindow>();
			laboratory.Init();
			var perks = GameStart.Field<List<LaboratoryPerk>>(laboratory, "_perks");
			Assert.Equal(new[] { "Fortified headquarters", "Sharp machine guns" }, perks.Select(p => GameStart.Field<Text>(p, "_title").text));

			// Without a clan a perk's tap researches nothing (the join sent after it has come back by then).
			GameStart.Field<Button>(perks[0], "_button").onClick.Invoke();
			GameStart.Container.Use<IDataCenter>().ClanManager.JoinClan("c1", "", null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "joined Iron Wolves");
			Assert.DoesNotContain("researchPerkPackNextGrade", _host.Server.CommandNames);

			// In the clan the tap asks the server for the pack's next grade.
			GameStart.Field<Button>(perks[0], "_button").onClick.Invoke();
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("researchPerkPackNextGrade"), "the research sent");
		}

		/// <summary>
		/// The wooden chest, the free one, tapped on the market's Premium tab: its info dialog shows the rewards a free
		/// chest holds, the commando's and the sniper's parts, each on its card by the hero's name. Its claim button opens it:
		/// the parts it gave shown (a tap skips to the end, the next closes it), the dialog closes; the chest's dialog then
		/// offers no second claim.
		/// </summary>
		[Fact]
		public void TheWoodenChestsInfoShowsItsHeroPartsOnTheirCards()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			var self = GameStart.Logic.Data.self;
			var chest = GameStart.OpenTheChestDialog("wooden");
			HeadlessPlayer.RunFrames(2);
			var cards = GameStart.Field<ChestInfoCarousel>(chest, "_content").VisibleItems
				.Select(item => GameStart.Field<Text>(item.View.GetComponent<Rambo.Gui.Controllers.Elements.HeroBoostConsumableElement>(), "_name").text);
			Assert.Equal(new[] { "Commando", "Sniper" }, cards);

			GameStart.Tap(chest, "ClaimButton");
			GameStart.RunUntil(() => gui.TryGet<Rambo.Gui.Controllers.Elements.UiEffectModal>() != null, "the free chest opened");
			var modal = gui.TryGet<Rambo.Gui.Controllers.Elements.UiEffectModal>();
			GameStart.RunUntil(() => GameStart.Field<Text>(modal, "_heroName").gameObject.activeSelf, "the parts shown");
			Assert.Equal("You got hero parts", GameStart.Field<Text>(modal, "_heroName").text);
			Assert.Equal(1, self.heroParts.Count);
			Assert.InRange(self.heroParts.Values.Single(), 1, 2);
			GameStart.Field<Button>(modal, "_clickArea").onClick.Invoke();
			GameStart.Field<Button>(modal, "_clickArea").onClick.Invoke();
			GameStart.RunUntil(() => gui.TryGet<ChestInfoDialog>() == null, "the chest's dialog closed");
			Assert.Null(gui.TryGet<Rambo.Gui.Controllers.Elements.UiEffectModal>());
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("claimFreeChest"), "the claim sent");

			// Claimed: the chest's dialog shows the time to the next free chest, and a claim before it is refused.
			var element = Object.FindObjectsOfType(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.Elements.Market.PremiumElement"))
				.Single(e => ((Rambo.Gui.Data.MarketElementData)e.GetType().GetProperty("Data").GetValue(e))?.DefId == "wooden");
			GameStart.Tap((Component)element, "MainButton");
			chest = gui.TryGet<ChestInfoDialog>();
			Assert.True(GameStart.Field<Component>(chest, "_timer").gameObject.activeSelf);
			var parts = self.heroParts.Values.Single();
			GameStart.Tap(chest, "ClaimButton");
			HeadlessPlayer.RunFrames(10);
			Assert.Null(gui.TryGet<Rambo.Gui.Controllers.Elements.UiEffectModal>());
			Assert.Equal(parts, self.heroParts.Values.Single());
			Assert.Equal(1, _host.Server.CommandNames.Count(n => n == "claimFreeChest"));
		}

		/// <summary>
		/// With a mercenary center built, the hero chest bought from its dialog gives a second hero (its reveal closed by its
		/// button); the hero screen's boost and fuse button opens the boost dialog, whose hero card picks the sniper; on
		/// the skill slots tab the second hero, tapped and sacrificed (the warning's yes, the missing bucks bought for a gem),
		/// opens the sniper's skill slot, whose drawn skill the first slot's choose button sets (its reveal closed by its
		/// button). The fuse tab's fuse, which needs the headquarters' second level, is refused by the rules.
		/// </summary>
		[Fact]
		public void TheSniperGetsASkillSlotForASecondHeroAndItsFuseIsRefused()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Logic;
			var gui = GameStart.Container.Use<IGuiManager>();
			var sniper = logic.Data.self.heroes.Values.Single();
			var client = typeof(ScreenLocal).Assembly;
			GameStart.BuildTheMercenaryCenter();

			var chest = GameStart.OpenTheChestDialog("heroChest");
			GameStart.BuyOneChest(chest);
			GameStart.RevealedHero();
			GameStart.CloseTheReveal();
			Assert.Equal(2, logic.Data.self.heroes.Count);
			int second = logic.Data.self.heroes.Keys.Single(id => id != sniper.heroId);
			GameStart.Tap(chest, "Close");
			GameStart.Tap((Component)gui.TryGet(client.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket")), "Close");

			GameStart.Tap(gui.TryGet<ScreenLocal>(), "HeroesButton");
			var heroScreen = client.GetType("Rambo.Gui.Controllers.Heroes.Select.ScreenHeroSelect");
			GameStart.Tap((Component)gui.TryGet(heroScreen), "BoostAndFuseButton");
			GameStart.Tap(gui.TryGet<BoostHeroDialog>().HeroCard, "NoHero/AddHeroButton");
			GameStart.Tap(((Component)gui.TryGet(heroScreen)).GetComponentsInChildren<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Single(i => i.HeroId == sniper.heroId), "MainButton");
			HeadlessPlayer.RunFrames(3);
			var dialog = gui.TryGet<BoostHeroDialog>();
			GameStart.TapTab(dialog, "SkillSlots");
			GameStart.Tap(Object.FindObjectsOfType<Rambo.Gui.Carousel.BoostHeroDialogSacrificeElement>().Single(e => e.Data?.ButtonId == "hero-" + second), "SelectButton");
			// The sacrifice's price in bucks, shown in colour by the bucks' icon.
			var sacrificePrice = GameStart.Field<Rambo.Gui.Controllers.Elements.PriceElement>(GameStart.Field(dialog, "_skillSlotsContent"), "_priceElement");
			DataJobsTests.PriceShown(sacrificePrice);
			Assert.Equal("bucks", sacrificePrice.transform.Find("Icon")?.GetComponent<Image>().sprite?.name);
			GameStart.Tap(dialog, "SkillSlotsContent/SacrificeButton");
			GameStart.Tap(Object.FindObjectsOfType<SimpleDialog>().Single(), "CommonBlock/YesButton");
			HeadlessPlayer.RunFrames(1);
			GameStart.Tap(Object.FindObjectsOfType<SimpleDialog>().Single(), "ResourcesBlock/OkButton");
			HeadlessPlayer.RunFrames(3);
			Assert.False(logic.Data.self.heroes.ContainsKey(second));
			// The skill the slot drew, set into the first slot by its choose button.
			string skill = sniper.notAppliedSlotSkill.skillId;
			// The drawn skill's tile, its counter's back.
			Assert.Equal("simpleCounter", GameStart.Field<Image>(GameStart.Field(GameStart.Field(dialog, "_skillSlotsContent"), "_newSlotSkill"), "_counterBack").sprite?.name);
			var slot = Object.FindObjectsOfType<HeroBoostDialogSkillSlotView>().OrderBy(v => v.transform.GetSiblingIndex()).First();
			// The first slot, empty, on its empty back.
			Assert.Equal("empty", GameStart.Field<Image>(slot, "_slotBackImage").sprite?.name);
			GameStart.Field<Button>(slot, "_chooseButton").onClick.Invoke();
			Assert.Equal("Sniper", GameStart.RevealedHero());
			GameStart.CloseTheReveal();
			Assert.Equal(skill, sniper.skillSlots.Single().skillId);

			string refused = null;
			logic.CommandFailed += message => refused = message;
			int real = logic.Data.self.player.resources["real"];
			GameStart.TapTab(dialog, "Fuse");
			GameStart.Tap(dialog, "FuseContent/FuseButton");
			GameStart.Tap(Object.FindObjectsOfType<SimpleDialog>().Single(), "ResourcesBlock/OkButton");
			GameStart.RunUntil(() => refused != null, "the fuse refused");
			Assert.Equal(0, sniper.fusionCounter);
			Assert.Equal(real, logic.Data.self.player.resources["real"]);
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("setSkillIntoSlot"), "the skill slot sent");
			Assert.DoesNotContain("fuseHero", _host.Server.CommandNames);
		}

		/// <summary>
		/// The piggy bank the rules keep for every player: a battle won on the outpost (the squad deployed on its far
		/// corner, out of its machine gun's range, takes the headquarters) puts a tenth of its bucks in, as the battle
		/// end dialog's safe shows; at home its indicator shows and its tap opens the bank, whose open is refused while
		/// its locks hold and the player has no subscription: the subscription window is offered instead.
		/// </summary>
		[Fact]
		public void AWonBattleFillsThePiggyBankWhichOpensFromItsIndicatorButNotWithoutASubscription()
		{
			GameStart.ToHomeBase(_host);
			var bank = GameStart.Container.Use<IDataCenter>().PiggyBankModel;
			var gui = GameStart.Container.Use<IGuiManager>();
			// Available, and empty: its indicator hides.
			Assert.True(bank.IsAvailable);
			Assert.False(Find<ScreenMain>().GetComponentInChildren<PiggyBankIndicatorView>(true).gameObject.activeSelf);

			GameStart.WinTheOutpostBattle();
			// A tenth of the outpost's bucks, shown in the dialog's safe while the player looks at it, by the bucks' icon.
			Assert.NotNull(Find<PiggyBankSafeView>());
			Assert.Equal("bucks", GameStart.Field<Image>(GameStart.Field(Find<PiggyBankSafeItemView>(), "_progressBar"), "_valueImage").sprite?.name);
			int tenth = haxe.lang.Runtime.toInt(haxe.root.Reflect.field(GameStart.Logic.Data.self.rewardedVideoData.lastBattleReward, "bucks")) / 10;
			Assert.Equal(tenth, bank.GetResourceValue("bucks"));
			HeadlessPlayer.RunFrames(5);
			GameStart.HomeFromTheBattle();

			var indicator = Find<ScreenMain>().GetComponentInChildren<PiggyBankIndicatorView>(true);
			Assert.True(indicator.gameObject.activeSelf);
			GameStart.Field<SpecialButton>(indicator, "_button").onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			var view = gui.TryGet<PiggyBankView>();
			Assert.Equal("Win battles to open its locks", GameStart.Field<Text>(view, "_stateText").text);
			// Locked, the view shows the subscription's open button: its tap offers the subscription, the bank stays shut.
			GameStart.Field<SpecialButton>(view, "_vipOpenButton").onClick.Invoke();
			HeadlessPlayer.RunFrames(3);
			Assert.NotNull(Object.FindObjectOfType(typeof(SubscriptionTierTabView).Assembly.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionWindowView")));
			Assert.Equal(tenth, bank.GetResourceValue("bucks"));
			Assert.DoesNotContain("openPiggyBank", _host.Server.CommandNames);
		}

		/// <summary>
		/// The task list's daily panel shows the first day's gems by their icon. The clearing mission from the task list: its row opens the mission's dialog, whose speech a tap on the
		/// screen ends; the choice's panels show the quest's reward, and the soldiers' one starts its stage; a
		/// collect before the quest is done is refused; a building's 100 bucks count the quest's 50, and the row's
		/// tap then collects its 100 wood and finishes the mission.
		/// </summary>
		[Fact]
		public void TheMissionOpensFromTheTaskListCountsItsQuestAndItsRewardIsCollected()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Logic;
			var screen = Find<ScreenMain>();
			GameStart.Tap(screen, "Tasks/TasksButton");
			// The task list's daily panel: the first day's tile shows its gems by their icon.
			var panel = GameStart.Field<Rambo.Gui.Controllers.Elements.FreeDailyPanel>(GameStart.Field<Rambo.Network.Commands.DailyRewardsMediator>(screen.TaskList, "_dailyRewards"), "_panel");
			var tile = GameStart.Field<List<Rambo.Gui.Controllers.NpcChain.DailyRewardItem>>(panel, "_dailyItems").Single(i => i.RewardDef != null);
			Assert.Equal("real", GameStart.Field<Image>(tile, "_itemImage").sprite?.name);
			var rows = GameStart.Field<Dictionary<string, Text>>(GameStart.Field<Rambo.Network.Commands.MissionsMediator>(screen.TaskList, "_missions"), "_rows");
			Assert.Equal("Clear the way", rows["clearing"].text);
			rows["clearing"].GetComponent<Button>().onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			var queue = GameStart.Field<List<System.Action>>(Elravan.Common.UpdateProvider.Instance, "_subscribers").Select(a => a.Target).OfType<Assets.Scripts.Rambo.Gui.QuestNpcDialogQueue>().Single();
			var dialog = GameStart.Field<TutorialDialog>(GameStart.Field<NpcDialogManager>(queue, "_dialogManager"), "_dialog");
			Assert.Equal("Our base needs work. Spend 50 bucks on it.", GameStart.Field<Text>(GameStart.Field<Elravan.Locale.SpeechBubble>(dialog, "_speechBubbleObject"), "_text").text);
			// A tap on the screen ends the speech; the choice shows each option's panel with its reward; the soldiers' panel tapped.
			HeadlessPlayer.Tap(new Vector2(960, 540));
			HeadlessPlayer.RunFrames(1);
			Assert.Equal("My soldiers.", GameStart.Field<Text>(dialog, "_reward1Text").text);
			Assert.Equal("Hired hands.", GameStart.Field<Text>(dialog, "_reward2Text").text);
			var force = GameStart.Field<List<TutorialDialog.NpcRewardSelectionLayout>>(dialog, "_npcRewards").Single(r => r.reputationType == "force");
			Assert.Equal("+100", GameStart.Field<Text>(force.selectionPanel.GetComponentInChildren<Rambo.Gui.Controllers.Elements.DailyQuestRewardElement>(), "_amount").text);
			// The reward's wood icon beside its amount.
			Assert.Equal("wood", GameStart.Field<Image>(force.selectionPanel.GetComponentInChildren<Rambo.Gui.Controllers.Elements.DailyQuestRewardElement>(), "_icon").sprite?.name);
			GameStart.Tap(dialog, "ForcePanel");
			HeadlessPlayer.RunFrames(3);
			var mission = logic.Data.self.missions.currentMissions["clearing"];
			Assert.Equal("force", mission.currentStageReputationType);

			string refused = null;
			logic.CommandFailed += message => refused = message;
			int wood = logic.Data.self.player.resources["wood"];
			logic.Commands.CollectMissionQuestReward("clearing", false, null);
			HeadlessPlayer.RunFrames(3);
			Assert.NotNull(refused);

			GameStart.Container.Use<IBuyToolService>().BuyMapItem("resGenerator", null);
			HeadlessPlayer.RunFrames(5);
			GameStart.TapMenuButton(Find<Rambo.Tools.BuyTool>(), Rambo.Views.Behaviours.CanvasButtonType.Accept);
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(50, mission.questStates[0]["force"].count);
			GameStart.Tap(screen, "Tasks/TasksButton");
			GameStart.Tap(screen, "Tasks/TasksButton");
			Assert.Equal("Clear the way 50/50", rows["clearing"].text);
			rows["clearing"].GetComponent<Button>().onClick.Invoke();
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(wood + 100, logic.Data.self.player.resources["wood"]);
			Assert.True(logic.Data.self.missions.currentMissions["clearing"].finished);
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("collectMissionQuestReward"), "the collect sent");
		}

		/// <summary>
		/// The rock the tutorial cleared reaches the clearer achievement's level: the local screen's achievements
		/// button opens the dialog, whose achievements tab, tapped, shows the row with the count and the claim; the
		/// claim gives its 5 real and goes, and a second collect is refused.
		/// </summary>
		[Fact]
		public void TheClearedRockReachesAnAchievementWhoseRewardIsClaimedOnce()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Logic;
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "AchievementsButton");
			var dialog = gui.TryGet<AchievementsDialog>();
			GameStart.TapTab(dialog, "Achievements");
			HeadlessPlayer.RunFrames(1);
			var item = GameStart.Field<List<AchievementItem>>(GameStart.Field<AchievementsList>(dialog, "_achievementsList"), "_items").Single(i => GameStart.Field<AchievementModel>(i, "_achievement").Id == "clearer");
			Assert.Equal("1/1", GameStart.Field<Text>(item, "_progressText").text);
			var claim = GameStart.Field<SpecialButton>(item, "_claimButton");
			Assert.True(claim.gameObject.activeSelf);

			int real = logic.Data.self.player.resources["real"];
			claim.onClick.Invoke();
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(real + 5, logic.Data.self.player.resources["real"]);
			Assert.False(claim.gameObject.activeSelf);
			string refused = null;
			logic.CommandFailed += message => refused = message;
			logic.Commands.CollectAchievementReward("clearer", null);
			HeadlessPlayer.RunFrames(3);
			Assert.NotNull(refused);
			Assert.Equal(real + 5, logic.Data.self.player.resources["real"]);
		}

		/// <summary>
		/// Back home from a won battle, the switch home replaces the player's state: the client's resources (what
		/// its bars and purchase checks read) follow the new state, and a sawmill bought then takes its 100 bucks
		/// from both alike; so do its heroes and researches: a hero bought (the mercenary center built, the hero
		/// chest's hero revealed) shows on the hero screen beside the sniper, and the rifleman's research started from
		/// the academy shows running, its row locked.
		/// </summary>
		[Fact]
		public void BackFromABattleTheClientsResourcesHeroesAndResearchesFollowTheRules()
		{
			GameStart.ToHomeBase(_host);
			GameStart.WinTheOutpostBattle();
			GameStart.HomeFromTheBattle();

			var gui = GameStart.Container.Use<IGuiManager>();
			var client = typeof(ScreenLocal).Assembly;
			GameStart.BuildTheMercenaryCenter();
			var chest = GameStart.OpenTheChestDialog("heroChest");
			GameStart.BuyOneChest(chest);
			GameStart.RevealedHero();
			GameStart.CloseTheReveal();
			GameStart.Tap(chest, "Close");
			GameStart.Tap((Component)gui.TryGet(client.GetType("Rambo.Gui.Controllers.ScreenPlayerMarket")), "Close");
			Assert.Equal(2, GameStart.Logic.Data.self.heroes.Count);
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "HeroesButton");
			var heroScreen = (Component)gui.TryGet(client.GetType("Rambo.Gui.Controllers.Heroes.Select.ScreenHeroSelect"));
			var shown = heroScreen.GetComponentsInChildren<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Select(i => i.HeroId).ToList();
			Assert.All(GameStart.Logic.Data.self.heroes.Keys, id => Assert.Contains(id, shown));
			GameStart.Tap(heroScreen, "Close");

			var player = GameStart.Container.Use<IDataCenter>().PlayerModel;
			var resources = GameStart.Logic.Data.self.player.resources;
			int bucks = resources["bucks"];
			GameStart.Container.Use<IBuyToolService>().BuyMapItem("resGenerator", null);
			HeadlessPlayer.RunFrames(5);
			GameStart.TapMenuButton(Find<Rambo.Tools.BuyTool>(), Rambo.Views.Behaviours.CanvasButtonType.Accept);
			HeadlessPlayer.RunFrames(5);
			Assert.Equal(bucks - 100, resources["bucks"]);
			Assert.All(resources.Keys, type => Assert.Equal(resources[type], player.GetResource(type)));

			GameStart.TapMenuButton(Find<AcademyView>(), Rambo.Views.Behaviours.CanvasButtonType.Research);
			GameStart.Field<Button>(ResearchRow("rifleman"), "_upgradeButton").onClick.Invoke();
			GameStart.Tap(Find<ResearchItemUpgradeDialog>(), "UpgradeButton");
			Assert.Equal("upgrade", GameStart.Logic.Data.self.units["rifleman"].stateId);
			HeadlessPlayer.RunFrames(1);
			Assert.True(ResearchRow("rifleman").ViewModel.IsDisabled);
		}

		[Fact]
		public void ThePromotionsButtonOpensTheSubscriptionWindowWithItsTierTab()
		{
			GameStart.ToHomeBase(_host);

			// The subscription promotion the start shows, then its subscription button.
			GameStart.RunUntil(() => Find<SubscriptionPromotionWindow>() != null, "the subscription promotion shown");
			GameStart.Field<Button>(Find<SubscriptionPromotionWindow>(), "subscriptionButton").onClick.Invoke();
			HeadlessPlayer.RunFrames(1);

			var windowType = typeof(SubscriptionTierTabView).Assembly.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionWindowView");
			var window = (Component)Object.FindObjectOfType(windowType);
			var tab = window.GetComponentInChildren<SubscriptionTierTabView>(true);
			Assert.Equal("narcosClub", tab.ViewModel.IconName);
			// The tier's body lists its features, the piggy bank and the rented hero, on its feature rows.
			var feature = (Component)Object.FindObjectOfType(windowType.Assembly.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionFeatureView"));
			Assert.True(feature.gameObject.activeInHierarchy);
			// The tier's purchase button shows its price.
			var purchase = (Component)Object.FindObjectOfType(windowType.Assembly.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionPurchaseButtonView"));
			Assert.True(GameStart.Field<Text>(purchase, "_priceText").color.a > 0, "the purchase button's price shown");
		}

		/// <summary>
		/// The hero screen's sniper card, its info button: the hero's info dialog lays its three ability slots on their
		/// places, the attack and defend ones of its def and the one more its expertise holds, each blocked until its
		/// expertise rises.
		/// </summary>
		[Fact]
		public void TheHeroCardsInfoButtonOpensTheHeroWithItsAbilitySlots()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "HeroesButton");
			HeadlessPlayer.RunFrames(2);
			GameStart.Tap(Object.FindObjectsOfType<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Single(i => i.HeroId == GameStart.Logic.Data.self.heroes.Keys.Single()), "InfoButton");
			HeadlessPlayer.RunFrames(2);
			var slots = GameStart.Field<Rambo.Gui.Controllers.Heroes.Info.HeroAbilitiesSlotsController>(gui.TryGet<InfoHeroDialog>(), "_abilitiesController").GetSlots();
			Assert.Equal(new[] { "attack", "defend" }, slots.Take(2).Select(slot => slot.SlotType.ToString().ToLowerInvariant()));
			Assert.Equal(3, slots.Count);
			Assert.All(slots, slot => Assert.Equal(Rambo.Gui.Controllers.Elements.AbilitiesSlot.SlotState.Blocked, slot.State));
			// Its place button asks the base for a hero place, which the defs give the home base none of: refused by its
			// dialog, no placing tool, the hero free.
			GameStart.Tap(gui.TryGet<InfoHeroDialog>(), "PlaceButton");
			Assert.NotNull(gui.TryGet<SimpleDialog>());
			Assert.Equal("NO ROOM FOR HEROES", GameStart.Field<Text>(gui.TryGet<SimpleDialog>(), "_title").text);
			Assert.Empty(Object.FindObjectsOfType<Rambo.Tools.HeroTool>());
			Assert.Equal(HeroActionType.Free, GameStart.Container.Use<IDataCenter>().HeroesModel.GetHeroAction(GameStart.Logic.Data.self.heroes.Keys.Single()).Type);
		}

		/// <summary>
		/// The hero screen, open from the local screen's heroes button, taken again and set up for picking another hero
		/// than the sniper, as the boost dialog's hero card does on its heroes tab: the list drops the sniper's card.
		/// </summary>
		[Fact]
		public void TheOpenHeroScreenSetUpAgainOnItsTabShowsTheNewList()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			int sniper = GameStart.Logic.Data.self.heroes.Keys.Single();
			GameStart.Tap(gui.TryGet<ScreenLocal>(), "HeroesButton");
			HeadlessPlayer.RunFrames(2);
			var heroScreen = (Component)gui.TryGet(typeof(ScreenLocal).Assembly.GetType("Rambo.Gui.Controllers.Heroes.Select.ScreenHeroSelect"));
			Assert.Contains(sniper, heroScreen.GetComponentsInChildren<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Select(i => i.HeroId));

			var data = new HeroActionData
			{
				Type = HeroActionType.Select,
				ShowChests = false,
				ShowAddHero = false,
				ShowHeroBoostConsumables = false,
				HeroFilter = entry => entry is Rambo.Gui.Data.Heroes.HeroData hero && hero.HeroId != sniper,
			};
			heroScreen.GetType().GetMethod("Init").Invoke(heroScreen, new object[] { data, true, null, true, GameStart.Container.Use<IDataCenter>().HeroesModel.HeroDisablers.CommonDisabler, null, 0, true });
			HeadlessPlayer.RunFrames(2);
			Assert.DoesNotContain(sniper, heroScreen.GetComponentsInChildren<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Select(i => i.HeroId));
		}

		/// <summary>
		/// With a mercenary center built, its rare hero button opens the rare heroes, whose ghost card opens the rare hero
		/// dialog on the ghost: its recipe asks for the sniper and the commando, each fused once; without them its create
		/// button is refused.
		/// </summary>
		[Fact]
		public void TheMercenaryCentersRareHeroButtonOpensTheGhostsRecipeWhichTheSniperDoesNotMeet()
		{
			GameStart.ToHomeBase(_host);
			var gui = GameStart.Container.Use<IGuiManager>();
			GameStart.BuildTheMercenaryCenter();
			GameStart.TapMenuButton(Find<MercenaryCenterView>(), Rambo.Views.Behaviours.CanvasButtonType.RareHero);
			GameStart.Tap(Object.FindObjectsOfType<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Single(i => i.DefId == "ghost"), "MainButton");
			var dialog = gui.TryGet<CreateRareHeroDialog>();
			Assert.Equal("ghost", dialog.DefId);
			var recipe = GameStart.Field<ReceiptHeroController>(dialog, "_receiptController").ReceiptElements.Select(e => (Rambo.Gui.Controllers.Heroes.SacrificeEntryHeroDef)e.Data);
			Assert.Equal(new[] { "sniper:1", "commando:1" }, recipe.Select(e => e.DefId + ":" + e.FusionCounter));
			Assert.False(GameStart.Field<GameObject>(dialog, "_createButton").activeSelf);
			GameStart.Tap(dialog, "CreateDisabledButton");
			Assert.Equal((string)Elravan.Locale.LocalizedStringExtensions.Localize("receipt_not_satisfied"), GameStart.Field<Text>(Find<ScreenMessage>(), "_messageText").text);
			Assert.Equal(1, GameStart.Logic.Data.self.heroes.Count);
		}
	}
}
