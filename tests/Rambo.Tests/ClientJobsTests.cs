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

		private static void Call(object target, string method, params object[] args)
		{
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
		}

		private static T Field<T>(object target, string name)
		{
			var type = target.GetType();
			while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
				type = type.BaseType;
			return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		/// <summary>The units tab of the research dialog tapped; its frame lets the rows take their taps.</summary>
		private static ResearchElementView ResearchRow(string defId)
		{
			var research = Find<ResearchDialog>();
			GameStart.TapTab(research, "Units");
			return Field<List<ResearchElementView>>(research, "_upgradeItems").Single(i => i.ViewModel.DefId == defId);
		}

		[Fact]
		public void TheLaboratoryResearchesTwoUnitsAndLocksTheRunningOne()
		{
			GameStart.ToHomeBase(_host);

			// The academy's research button, the rifleman's upgrade button, then the upgrade dialog's.
			GameStart.TapMenuButton(Find<AcademyView>(), Rambo.Views.Behaviours.CanvasButtonType.Research);
			Field<Button>(ResearchRow("rifleman"), "_upgradeButton").onClick.Invoke();
			var upgrade = Find<ResearchItemUpgradeDialog>();
			var logic = upgrade.ViewModel.Logic;
			var resources = logic.Data.self.player.resources;
			int iron = resources["iron"];
			upgrade.OnUpgradeClicked(false);

			Assert.Equal("upgrade", logic.Data.self.units["rifleman"].stateId);
			Assert.Equal(iron - 50, resources["iron"]);

			// Back in the research dialog the running research's row is locked: its tap opens no upgrade dialog.
			HeadlessPlayer.RunFrames(1);
			var row = ResearchRow("rifleman");
			Assert.True(row.ViewModel.IsDisabled);
			Field<Button>(row, "_upgradeButton").onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			Assert.Null(Find<ResearchItemUpgradeDialog>());

			// The machine gunner's research meanwhile, instantly, at the real price the dialog shows.
			Field<Button>(ResearchRow("machineGunner"), "_upgradeButton").onClick.Invoke();
			upgrade = Find<ResearchItemUpgradeDialog>();
			int price = int.Parse(Field<Text>(upgrade, "_instantUpgradePrice").text);
			int real = resources["real"];
			upgrade.OnInstantUpgradeClicked();
			Find<SimpleDialog>().OnOk();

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
			var perks = Field<List<LaboratoryPerk>>(laboratory, "_perks");
			Assert.Equal(new[] { "Fortified headquarters", "Sharp machine guns" }, perks.Select(p => Field<Text>(p, "_title").text));

			// Without a clan a perk's tap researches nothing (the join sent after it has come back by then).
			Field<Button>(perks[0], "_button").onClick.Invoke();
			GameStart.Container.Use<IDataCenter>().ClanManager.JoinClan("c1", "", null);
			GameStart.RunUntil(() => GameStart.Logic.Clan != null, "joined Iron Wolves");
			Assert.DoesNotContain("researchPerkPackNextGrade", _host.Server.CommandNames);

			// In the clan the tap asks the server for the pack's next grade.
			Field<Button>(perks[0], "_button").onClick.Invoke();
			GameStart.RunUntil(() => _host.Server.CommandNames.Contains("researchPerkPackNextGrade"), "the research sent");
		}

		/// <summary>
		/// What the hero boost dialog's tabs send (their hero cards do not build on the placeholder prefabs yet):
		/// the boost tab's boost with the new player's two medals raises the sniper a level; a second hero from the
		/// hero chest, sacrificed on the skill slots tab, opens the sniper's skill slot; the fuse tab's fuse, which
		/// needs the headquarters' second level, is refused.
		/// </summary>
		[Fact]
		public void TheSniperIsBoostedGetsASkillSlotForASecondHeroAndItsFuseIsRefused()
		{
			GameStart.ToHomeBase(_host);
			var logic = GameStart.Logic;
			var sniper = logic.Data.self.heroes.Values.Single();

			logic.Commands.BoostHero(sniper.heroId, new Dictionary<string, int> { { "medal", 2 } }, new int[0], false, null);
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(1, sniper.level);
			Assert.Equal(0, logic.Data.self.heroBoostConsumables.GetValueOrDefault("medal"));

			// The hero chest's buy and open, as the chest dialog does them.
			logic.Commands.BuyChest("heroChest", () =>
			{
				var open = new OpenChestTask(logic, GameStart.Container.Use<IGuiManager>(), GameStart.Container.Use<IDataCenter>());
				open.InitOpenChest("heroChest");
				GameStart.Container.Use<IOpenChestSequence>().Start(new List<OpenChestTask> { open });
			});
			GameStart.RunUntil(() => logic.Data.self.heroes.Count == 2, "a second hero from the chest");
			int second = logic.Data.self.heroes.Keys.Single(id => id != sniper.heroId);
			logic.Commands.SacrificeHeroesForSkillSlot(sniper.heroId, new[] { second }, false, null);
			HeadlessPlayer.RunFrames(3);
			Assert.False(logic.Data.self.heroes.ContainsKey(second));
			// The skill the slot drew, set into the first slot.
			string skill = sniper.notAppliedSlotSkill.skillId;
			logic.Commands.SetSkillIntoSlot(sniper.heroId, 0, null);
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(skill, sniper.skillSlots.Single().skillId);

			logic.Commands.FuseHero(sniper.heroId, false, null);
			HeadlessPlayer.RunFrames(3);
			Assert.Equal(0, sniper.fusionCounter);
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
			// A tenth of the outpost's 94 bucks, shown in the dialog's safe while the player looks at it.
			Assert.NotNull(Find<PiggyBankSafeView>());
			Assert.Equal(9, bank.GetResourceValue("bucks"));
			HeadlessPlayer.RunFrames(5);
			GameStart.HomeFromTheBattle();

			var indicator = Find<ScreenMain>().GetComponentInChildren<PiggyBankIndicatorView>(true);
			Assert.True(indicator.gameObject.activeSelf);
			Field<SpecialButton>(indicator, "_button").onClick.Invoke();
			HeadlessPlayer.RunFrames(1);
			var view = gui.TryGet<PiggyBankView>();
			Assert.Equal("Win battles to open its locks", Field<Text>(view, "_stateText").text);
			// Locked, the view shows the subscription's open button: its tap offers the subscription, the bank stays shut.
			Field<SpecialButton>(view, "_vipOpenButton").onClick.Invoke();
			HeadlessPlayer.RunFrames(3);
			Assert.NotNull(Object.FindObjectOfType(typeof(SubscriptionTierTabView).Assembly.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionWindowView")));
			Assert.Equal(9, bank.GetResourceValue("bucks"));
			Assert.DoesNotContain("openPiggyBank", _host.Server.CommandNames);
		}

		[Fact]
		public void ThePromotionsButtonOpensTheSubscriptionWindowWithItsTierTab()
		{
			GameStart.ToHomeBase(_host);

			// The subscription promotion the start shows, then its subscription button.
			GameStart.RunUntil(() => Find<SubscriptionPromotionWindow>() != null, "the subscription promotion shown");
			Field<Button>(Find<SubscriptionPromotionWindow>(), "subscriptionButton").onClick.Invoke();
			HeadlessPlayer.RunFrames(1);

			var windowType = typeof(SubscriptionTierTabView).Assembly.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionWindowView");
			var window = (Component)Object.FindObjectOfType(windowType);
			var tab = window.GetComponentInChildren<SubscriptionTierTabView>(true);
			Assert.Equal("narcosClub", tab.ViewModel.IconName);
			// The tier's body lists its one feature, the piggy bank, on its feature rows.
			var feature = (Component)Object.FindObjectOfType(windowType.Assembly.GetType("Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionFeatureView"));
			Assert.True(feature.gameObject.activeInHierarchy);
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
			gui.TryGet<ScreenLocal>().OpenHeroButton();
			HeadlessPlayer.RunFrames(2);
			Object.FindObjectsOfType<Rambo.Gui.Controllers.Elements.HeroSelectItem>().Single(i => i.HeroId == GameStart.Logic.Data.self.heroes.Keys.Single()).ShowInfo();
			HeadlessPlayer.RunFrames(2);
			var slots = Field<Rambo.Gui.Controllers.Heroes.Info.HeroAbilitiesSlotsController>(gui.TryGet<InfoHeroDialog>(), "_abilitiesController").GetSlots();
			Assert.Equal(new[] { "attack", "defend" }, slots.Take(2).Select(slot => slot.SlotType.ToString().ToLowerInvariant()));
			Assert.Equal(3, slots.Count);
			Assert.All(slots, slot => Assert.Equal(Rambo.Gui.Controllers.Elements.AbilitiesSlot.SlotState.Blocked, slot.State));
		}
	}
}
