/*
 * Runs a four-tab hero dialog for level-up boost, fuse, skill slots and rare skill, all sharing
 * one hero card and prev/next hero navigation. Init does its work only on the primary owned map in
 * a location state. Anywhere else it offers to return home, then reopens itself there with the
 * same arguments. Every tab click goes through InitTab to UpdateXContent, which re-checks the
 * hero, refreshes the active content and rebuilds the sorted hero list that the cycle counter
 * walks. Content controllers call back through NeedUpdate, and ActivatedFeaturesChanged events
 * trigger the same refresh.
 */
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.SharedLogic;
using Elravan.Utils;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Controllers.MapLayouts;
using Rambo.Gui.Data.Heroes;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
  [Resource("Gui/Heroes/BoostHeroDialog")]
  public class BoostHeroDialog : HeroSelectionDialog
  {
    [SerializeField]
    private HeroBoostController _boostContent;
    [SerializeField]
    private HeroFuseController _fuseContent;
    [SerializeField]
    private HeroSkillSlotsController _skillSlotsContent;
    [SerializeField]
    private RareSkillController _rareSkillContent;
    [SerializeField]
    private DialogTabsManager _tabsManager;
    [SerializeField]
    private GameObject _heroSkillDiscountTag;
    [SerializeField]
    private Text _newTalent;
    /// <summary>
    /// Hero ids in HeroItemsComparer order, rebuilt by UpdateSortedHeroesList on each refresh; on
    /// the RareSkill tab it holds only heroes whose HeroRareType is "rare".
    /// </summary>
    private List<int> _sortedHeroes;
    /// <summary>
    /// Holds the four content objects so InitTab can show exactly the active one.
    /// </summary>
    private GameObjectsGroup _group;
    /// <summary>
    /// Content of the selected tab, assigned only in InitTab; UpdateXContent and
    /// OnChangeHeroClicked read it.
    /// </summary>
    private HeroBoostDialogContent _content;
    /// <summary>
    /// Ordering handed out by GetVictimHeroSorter; a tutorial can supply its own, otherwise a
    /// SacrificeHeroItemsComparer is used.
    /// </summary>
    private MetaComparer<int> _sacrifaceHeroesSorter;
    /// <summary>
    /// Position of HeroId inside _sortedHeroes for prev/next; a new counter is created with every
    /// list rebuild so its size matches the list.
    /// </summary>
    private CycleCounter _currentHeroIdKeeper;

    /// <summary>
    /// A null or -1 heroId means no hero was requested. The tab may be overridden when a hero has a
    /// pending skill or is unavailable.
    /// </summary>
    public void Init(int? heroId, BoostHeroDialog.DialogTab tabIndx = BoostHeroDialog.DialogTab.Boost, MetaComparer<int> tutorialSacrifaceHeroesSorter = null)
    {
      if (!(this._dataCenter.MapModel.IsPrimaryOwnedMap() && GameStateTools.IsLocation(GameStateManager.GameState)))
      {
        this.RequestGoHome(heroId, tabIndx, tutorialSacrifaceHeroesSorter);
        this.Close();
      }
      else
      {
        // A tutorial-supplied sorter wins over the default comparer.
        this._sacrifaceHeroesSorter = tutorialSacrifaceHeroesSorter ?? new SacrificeHeroItemsComparer(this._dataCenter);
        if (!this._dataCenter.Tutorial.IsTutorActive)
        {
          // With no requested hero and no tutorial running, a hero with an unapplied slot skill is
          // chosen first, and the SkillSlots tab with it; an unapplied rare skill is checked only
          // if none is found.
          if (!heroId.HasValue || heroId.Value == -1)
          {
            int heroWithNotAppliedSlotSkill = this.GetHeroWithNotAppliedSlotSkill();
            if (heroWithNotAppliedSlotSkill != -1)
            {
              heroId = heroWithNotAppliedSlotSkill;
              tabIndx = BoostHeroDialog.DialogTab.SkillSlots;
            }
            else
            {
              int heroWithNotAppliedRareSkill = this.GetHeroWithNotAppliedRareSkill();
              if (heroWithNotAppliedRareSkill != -1)
              {
                heroId = heroWithNotAppliedRareSkill;
                tabIndx = BoostHeroDialog.DialogTab.RareSkill;
              }
            }
          }
        }
        if (heroId.HasValue && heroId.Value != -1)
        {
          // An unavailable hero can only be shown on SkillSlots, which matches the tab locking in
          // UpdateTabsState.
          if (!this._dataCenter.HeroesModel.GetHero(heroId).IsAvailable)
            tabIndx = BoostHeroDialog.DialogTab.SkillSlots;
          this.SetHero(heroId.Value);
        }
        else
          this.UpdatePrevNextButtons();
        // Built after SetHero, so each content below receives the HeroId that is current at this
        // point.
        this._group = new GameObjectsGroup(this._boostContent.gameObject, this._fuseContent.gameObject, this._skillSlotsContent.gameObject, this._rareSkillContent.gameObject);
        this._boostContent.SetEnv(this.HeroId, this._guiManager, this._dataCenter, this._logic, this);
        this._boostContent.NeedUpdate += () => this.UpdateXContent(this._boostContent);
        this._boostContent.IncreaseChanged += new Action<int, int>(this.OnIncreaseChanged);
        this._fuseContent.SetEnv(this.HeroId, this._guiManager, this._dataCenter, this._logic, this);
        this._fuseContent.NeedUpdate += () => this.UpdateXContent(this._fuseContent);
        this._fuseContent.Init();
        this._skillSlotsContent.SetEnv(this.HeroId, this._guiManager, this._dataCenter, this._logic, this);
        this._skillSlotsContent.NeedUpdate += () => this.UpdateXContent(this._skillSlotsContent);
        this._rareSkillContent.SetEnv(this.HeroId, this._guiManager, this._dataCenter, this._logic, this);
        this._rareSkillContent.NeedUpdate += () => this.UpdateXContent(this._rareSkillContent);
        // The discount tag is visible only while GetActiveSkillRerandomSale returns a sale.
        this._heroSkillDiscountTag.gameObject.SetActive(this._dataCenter.SalesModel.GetActiveSkillRerandomSale() != null);
        // The enum value is the tab index, e.g. RareSkill selects tab 3.
        this._tabsManager.SelectTab((int) tabIndx);
        // The shown level is one above the defined maximum, e.g. maxRandomSkillLevel 4 formats as
        // 5.
        this._newTalent.text = string.Format((string) "new_talent_max_level".Localize(), this._logic.Defs.commonVariables.maxRandomSkillLevel + 1);
      }
    }

    /// <summary>
    /// An unavailable selected hero locks the dialog to SkillSlots; with no hero (negative id) or
    /// an available one, every tab is enabled.
    /// </summary>
    private void UpdateTabsState()
    {
      if (this.HeroId >= 0 && !this._dataCenter.HeroesModel.GetHero(this.HeroId).IsAvailable)
      {
        this.DisableAllTabsExcept(BoostHeroDialog.DialogTab.SkillSlots);
      }
      else
      {
        this.EnableAllTabs();
      }
    }

    /// <summary>
    /// Negative ids fail. An unavailable hero passes only while SkillSlots is selected and it is
    /// the first hero found with an unapplied slot skill.
    /// </summary>
    private bool ValidateHero(int heroId)
    {
      if (heroId < 0)
        return false;
      if (this._dataCenter.HeroesModel.GetHero(heroId).IsAvailable)
        return true;
      BoostHeroDialog.DialogTab selectedTab = (BoostHeroDialog.DialogTab) this._tabsManager.SelectedTab;
      if (selectedTab != BoostHeroDialog.DialogTab.SkillSlots)
        return false;
      return this.GetHeroWithNotAppliedSlotSkill() == heroId;
    }

    /// <summary>
    /// Keeps the tab enable state in step with every hero change.
    /// </summary>
    protected override void SetHero(int heroId)
    {
      base.SetHero(heroId);
      this.UpdateTabsState();
    }

    private bool TrySetHero(int heroId)
    {
      if (!this.ValidateHero(heroId))
        return false;
      this.SetHero(heroId);
      return true;
    }

    /// <summary>
    /// Relies on each DialogTab value equalling its index in Tabs.
    /// </summary>
    private void DisableAllTabsExcept(BoostHeroDialog.DialogTab activeTab)
    {
      BoostHeroDialog.DialogTab[] values = (BoostHeroDialog.DialogTab[]) Enum.GetValues(typeof (BoostHeroDialog.DialogTab));
      for (int index = 0; index < values.Length; ++index)
      {
        BoostHeroDialog.DialogTab dialogTab = values[index];
        if (dialogTab != activeTab)
          this._tabsManager.Tabs[(int) dialogTab].Disable();
      }
    }

    private void EnableAllTabs()
    {
      foreach (Rambo.Gui.Controllers.Elements.DialogTab tab in this._tabsManager.Tabs)
        tab.Enable();
    }

    public override void LockScroll(bool value)
    {
      this._boostContent.SetScrollLock(value);
      this._skillSlotsContent.SetScrollLock(value);
      this._rareSkillContent.SetScrollLock(value);
    }

    public void ScrollToSacrificeButton(string buttonId)
    {
      this._skillSlotsContent.ScrollToSacrificeButton(buttonId);
    }

    public MetaComparer<int> GetVictimHeroSorter()
    {
      return this._sacrifaceHeroesSorter;
    }

    /// <summary>
    /// Returns false when MercenaryCenterLevel is 0 or more. Otherwise it shows a yes/no prompt and
    /// returns true. On yes the market opens directly if the player was on the primary map when the
    /// prompt was built, or after ReturnHome otherwise.
    /// </summary>
    public static bool GotoUnavailableMercCenter(IDataCenter dataCenter, IGuiManager guiManager)
    {
      if (dataCenter.PlayerModel.MercenaryCenterLevel >= 0)
        return false;
      Action gotoMercCenter = () => guiManager.TryGetOrCreate<ScreenPlayerMarket>(Elravan.Gui.DisplayMode.Screen, true).Init(MarketType.Support, "mercenaryCenter");
      bool onPrimaryMap = dataCenter.MapModel.IsPrimaryOwnedMap() && GameStateTools.IsLocation(GameStateManager.GameState);
      SimpleDialog simpleDialog = guiManager.ShowDialog<SimpleDialog>(true, false);
      simpleDialog.InitYesNoDialog("boost_hero_dialog_title".Localize(), "boost_hero_dialog_required_merc_center".Localize(), "goto_button".Localize(), "cancel_button".Localize());
      simpleDialog.OnYesCallback += () =>
      {
        if (onPrimaryMap)
          gotoMercCenter();
        else
          GameStateManager.ReturnHome(gotoMercCenter);
      };
      return true;
    }

    /// <summary>
    /// Returns null when the mercenary center prompt was shown instead of the dialog.
    /// </summary>
    public static BoostHeroDialog TryCreate(IDataCenter dataCenter, IGuiManager guiManager, bool closeOtherDialogs = false)
    {
      if (BoostHeroDialog.GotoUnavailableMercCenter(dataCenter, guiManager))
        return null;
      return guiManager.ShowDialog<BoostHeroDialog>(true, closeOtherDialogs);
    }

    /// <summary>
    /// Releases the subscription made in OnContainerSet and detaches the handlers attached in Init.
    /// </summary>
    protected override void OnDispose()
    {
      this.Use<IEventDispatcher>().Release(this);
      if (this._sortedHeroes != null)
      {
        this._sortedHeroes.Clear();
        this._sortedHeroes = null;
      }
      this._boostContent.IncreaseChanged -= new Action<int, int>(this.OnIncreaseChanged);
      this._boostContent.UnsubscribeAll();
      this._fuseContent.UnsubscribeAll();
      this._skillSlotsContent.UnsubscribeAll();
      this._rareSkillContent.UnsubscribeAll();
      base.OnDispose();
    }

    /// <summary>
    /// Stops at the first hero whose def passes CheckRareHero.
    /// </summary>
    private bool PlayerHasRareHeroes()
    {
      bool hasRareHero = false;
      foreach (KeyValuePair<int, HeroModel> hero in this._dataCenter.HeroesModel.Heroes)
      {
        if (this._logic.Queries.Heroes.CheckRareHero(hero.Value.Data.defId, false))
        {
          hasRareHero = true;
          break;
        }
      }
      return hasRareHero;
    }

    /// <summary>
    /// On yes this dialog closes before the rare hero def selection screen opens.
    /// </summary>
    private void CreateRareHeroSuggestion()
    {
      SimpleDialog simpleDialog = this._guiManager.ShowDialog<SimpleDialog>(true, false);
      simpleDialog.InitYesNoDialog("rare_hero_needed".Localize(), "create_rare_hero_question".Localize(), "goto_button".Localize(), "cancel_button".Localize());
      simpleDialog.OnYesCallback += () =>
      {
        this.Close();
        GuiManagerTools.ShowRareHeroDefSelectionScreen(this._guiManager, this._dataCenter);
      };
    }

    /// <summary>
    /// On the RareSkill tab only heroes whose HeroDef has a rareReceipt count; every other tab
    /// counts all owned heroes.
    /// </summary>
    private HashSet<int> GetAvailableHeroes(BoostHeroDialog.DialogTab type)
    {
      HashSet<int> intSet = new HashSet<int>();
      DispatchingDictionary<int, Hero, Hero> heroes = this._logic.Data.self.heroes;
      Dictionary<string, HeroDef> heroes1 = this._logic.Defs.heroes;
      if (type == BoostHeroDialog.DialogTab.RareSkill)
      {
        foreach (KeyValuePair<int, Hero> keyValuePair in (Dictionary<int, Hero>) heroes)
        {
          if (heroes1[keyValuePair.Value.defId].rareReceipt != null)
            intSet.Add(keyValuePair.Key);
        }
      }
      else
        heroes.Keys.ForEach(z => intSet.Add(z));
      return intSet;
    }

    /// <summary>
    /// Warns instead of switching when the current hero is the only eligible one. Otherwise it
    /// closes this dialog and opens the hero selection screen.
    /// </summary>
    public override void OnChangeHeroClicked()
    {
      HashSet<int> availableHeroes = this.GetAvailableHeroes((BoostHeroDialog.DialogTab) this._tabsManager.SelectedTab);
      // Example: on RareSkill with one rareReceipt hero that is already selected, the count is 1
      // and it contains HeroId, so the warning shows.
      if (this.HeroCard != null && this.HeroCard.Hero != null && availableHeroes.Count > 0 && (availableHeroes.Count == 1 && availableHeroes.Contains(this.HeroId) || availableHeroes.Count < 1))
      {
        this._guiManager.ShowWarning((BoostHeroDialog.DialogTab) this._tabsManager.SelectedTab == BoostHeroDialog.DialogTab.RareSkill ? "boostherodialog_no_more_rare_hero_available".Localize() : "boostherodialog_no_more_hero_available".Localize());
      }
      else
      {
        // Outside the tutorial, a pending slot or rare skill blocks switching on its tab, and the
        // RareSkill tab offers to create a rare hero when none is owned.
        if (!this._dataCenter.Tutorial.IsTutorActive)
        {
          if ((BoostHeroDialog.DialogTab) this._tabsManager.SelectedTab == BoostHeroDialog.DialogTab.SkillSlots)
          {
            if (this.GetHeroWithNotAppliedSlotSkill() != -1)
            {
              this._guiManager.ShowAlert("select_skill_slot".Localize());
              return;
            }
          }
          else if ((BoostHeroDialog.DialogTab) this._tabsManager.SelectedTab == BoostHeroDialog.DialogTab.RareSkill)
          {
            if (this.GetHeroWithNotAppliedRareSkill() != -1)
            {
              this._guiManager.ShowAlert("select_rare_skill".Localize());
              return;
            }
            if (!this.PlayerHasRareHeroes())
            {
              this.CreateRareHeroSuggestion();
              return;
            }
          }
        }
        // The filter hides the current hero and, on RareSkill, any hero failing CheckRareHero.
        this.Close();
        ScreenHeroSelect dialog = this._guiManager.TryGetOrCreate<ScreenHeroSelect>(Elravan.Gui.DisplayMode.Screen, true);
        dialog.Init(new HeroActionData()
        {
          Type = HeroActionType.Select,
          ShowChests = false,
          ShowAddHero = false,
          ShowHeroBoostConsumables = false,
          HeroFilter = entry =>
          {
            HeroData heroData = entry as HeroData;
            bool selectable = heroData != null && heroData.HeroId != this.HeroId;
            if (selectable && (BoostHeroDialog.DialogTab) this._tabsManager.SelectedTab == BoostHeroDialog.DialogTab.RareSkill)
            {
              Hero hero = this._logic.Data.self.heroes[heroData.HeroId];
              selectable = this._logic.Queries.Heroes.CheckRareHero(hero.defId, false);
            }
            return selectable;
          },
          HeroComparer = this._content.GetHeroComparer(),
          HeroSelectText = "boost_hero_dialog_choose_hero"
        }, true, null, false, this._content.GetHeroDisabler().GetOldfasionDisabler(), null, 0, true);
        // The closed instance's selected tab is reused. A new dialog opens only if no
        // BoostHeroDialog exists any more.
        dialog.HeroSelect += heroId =>
        {
          dialog.Close();
          if (!(this._guiManager.TryGet<BoostHeroDialog>() == null))
            return;
          this._guiManager.ShowDialog<BoostHeroDialog>(true, false).Init(heroId, (BoostHeroDialog.DialogTab) this._tabsManager.SelectedTab, null);
        };
      }
    }

    /// <summary>
    /// Chooses between two localized texts by the maxLevel flag of the query result.
    /// </summary>
    public static LocalizedString GetMaxHeroLevelReason(lanvetor.rambo.client.queries.ReturnType_getMaxHeroLevel maxLevelData)
    {
      return (maxLevelData.maxLevel ? "boost_hero_dialog_boost_max_level_reached" : "boost_hero_dialog_boost_max_level_reached_rarity").Localize();
    }

    /// <summary>
    /// After returning home, the dialog reopens with the same hero, tab and sorter.
    /// </summary>
    private void RequestGoHome(int? heroId, BoostHeroDialog.DialogTab tabIndx = BoostHeroDialog.DialogTab.Boost, MetaComparer<int> tutorialSacrifaceHeroesSorter = null)
    {
      SimpleDialog simpleDialog = this._guiManager.ShowDialog<SimpleDialog>(true, false);
      simpleDialog.InitYesNoDialog("boost_hero_dialog_title".Localize(), "goto_base_question".Localize(), "goto_button".Localize(), "cancel_button".Localize());
      simpleDialog.OnYesCallback += () => GameStateManager.ReturnHome(() => this._guiManager.ShowDialog<BoostHeroDialog>(true, false).Init(heroId, tabIndx, tutorialSacrifaceHeroesSorter));
    }

    /// <summary>
    /// Returns the first match in the Heroes dictionary's enumeration order, or -1 when no hero has
    /// one.
    /// </summary>
    private int GetHeroWithNotAppliedSlotSkill()
    {
      int heroId = -1;
      foreach (KeyValuePair<int, HeroModel> hero in this._dataCenter.HeroesModel.Heroes)
      {
        if (hero.Value.Data.notAppliedSlotSkill != null)
        {
          heroId = hero.Key;
          break;
        }
      }
      return heroId;
    }

    /// <summary>
    /// Same search as GetHeroWithNotAppliedSlotSkill, for unapplied rare skills.
    /// </summary>
    private int GetHeroWithNotAppliedRareSkill()
    {
      int heroId = -1;
      foreach (KeyValuePair<int, HeroModel> hero in this._dataCenter.HeroesModel.Heroes)
      {
        if (hero.Value.Data.notAppliedRareSkill != null)
        {
          heroId = hero.Key;
          break;
        }
      }
      return heroId;
    }

    private bool HasHeroWithNotAppliedSkills()
    {
      if (this.GetHeroWithNotAppliedSlotSkill() <= -1)
        return this.GetHeroWithNotAppliedRareSkill() > -1;
      return true;
    }

    /// <summary>
    /// Rebuilds the id list for the current tab, sorts it and points the counter at HeroId's sorted
    /// position.
    /// </summary>
    private void UpdateSortedHeroesList()
    {
      if (this._sortedHeroes != null)
      {
        this._sortedHeroes.Clear();
        this._sortedHeroes = null;
      }
      // The ToDictionary step only filters; the resulting keys are the rare hero ids.
      if ((BoostHeroDialog.DialogTab) this._tabsManager.SelectedTab == BoostHeroDialog.DialogTab.RareSkill)
        this._sortedHeroes = new List<int>(this._dataCenter.HeroesModel.Heroes.Where<KeyValuePair<int, HeroModel>>(x => x.Value.HeroRareType == "rare").ToDictionary<KeyValuePair<int, HeroModel>, int, HeroModel>(y => y.Key, y => y.Value).Keys);
      else
        this._sortedHeroes = new List<int>(this._dataCenter.HeroesModel.Heroes.Keys);
      // The counter is built before sorting, and Set afterwards uses the sorted index, so the
      // position refers to the final order.
      this._currentHeroIdKeeper = new CycleCounter(this._sortedHeroes.Count, 0);
      if (this._sortedHeroes.Count > 1)
        this._sortedHeroes.Sort(new HeroItemsComparer(this._dataCenter));
      if (this.HeroId > -1)
        this._currentHeroIdKeeper.Set(this._sortedHeroes.IndexOf(this.HeroId));
      this.UpdatePrevNextButtons();
    }

    /// <summary>
    /// Both buttons hide when there are fewer than two heroes, any hero has a pending skill, or no
    /// hero is selected.
    /// </summary>
    private void UpdatePrevNextButtons()
    {
      bool skills = this.HasHeroWithNotAppliedSkills();
      bool hideButtons = this._sortedHeroes == null || this._sortedHeroes.Count < 2 || skills || this.HeroId == -1;
      this._nextButton.gameObject.SetActive(!hideButtons);
      this._prevButton.gameObject.SetActive(!hideButtons);
    }

    public override void NextHeroClicked()
    {
      this.SetHero(this.GetNextAvailableHeroId());
      this._tabsManager.SelectTab(this._tabsManager.SelectedTab);
    }

    /// <summary>
    /// Steps forward at least once, then keeps stepping past heroes whose IsAvailable is false.
    /// Example: list [5, 8, 2] at index 0 with hero 8 unavailable moves to index 1, skips it and
    /// returns 2.
    /// </summary>
    private int GetNextAvailableHeroId()
    {
      this._currentHeroIdKeeper.Next();
      int key = this._sortedHeroes[this._currentHeroIdKeeper.Current()];
      for (; !this._dataCenter.HeroesModel.GetHero(key).IsAvailable; key = this._sortedHeroes[this._currentHeroIdKeeper.Current()])
        this._currentHeroIdKeeper.Next();
      return key;
    }

    public override void PrevHeroClicked()
    {
      this.SetHero(this.GetPrevAvailableHeroId());
      this._tabsManager.SelectTab(this._tabsManager.SelectedTab);
    }

    /// <summary>
    /// Mirror of GetNextAvailableHeroId, stepping backwards.
    /// </summary>
    private int GetPrevAvailableHeroId()
    {
      this._currentHeroIdKeeper.Prev();
      int key = this._sortedHeroes[this._currentHeroIdKeeper.Current()];
      for (; !this._dataCenter.HeroesModel.GetHero(key).IsAvailable; key = this._sortedHeroes[this._currentHeroIdKeeper.Current()])
        this._currentHeroIdKeeper.Prev();
      return key;
    }

    /// <summary>
    /// Passes the health and damage increase reported by the boost content to the hero card.
    /// </summary>
    private void OnIncreaseChanged(int health, int damage)
    {
      this._heroCard.SetIncrease(health, damage);
    }

    /// <summary>
    /// Central refresh. Outside the tutorial a hero with a pending skill for the selected tab is
    /// forced first. The hero is then validated, and the card is marked disabled or replaced by a
    /// hint. Last, the active content and the sorted list are rebuilt, which also updates the
    /// prev/next buttons.
    /// </summary>
    private void UpdateXContent(HeroBoostDialogContent content)
    {
      if (!this._dataCenter.Tutorial.IsTutorActive)
      {
        if ((BoostHeroDialog.DialogTab) this._tabsManager.SelectedTab == BoostHeroDialog.DialogTab.SkillSlots)
        {
          int heroWithNotAppliedSlotSkill = this.GetHeroWithNotAppliedSlotSkill();
          if (heroWithNotAppliedSlotSkill != -1)
            this.SetHero(heroWithNotAppliedSlotSkill);
        }
        else if ((BoostHeroDialog.DialogTab) this._tabsManager.SelectedTab == BoostHeroDialog.DialogTab.RareSkill)
        {
          int heroWithNotAppliedRareSkill = this.GetHeroWithNotAppliedRareSkill();
          if (heroWithNotAppliedRareSkill != -1)
            this.SetHero(heroWithNotAppliedRareSkill);
        }
      }
      this._heroCard.GlowRareSkill(false);
      // If validation fails, for instance for a negative id, the card shows a choose-hero hint
      // instead.
      if (this.TrySetHero(this.HeroId))
      {
        // The disabler comes from the content passed in, while InitContent below uses _content.
        HeroDisabler heroDisabler = content.GetHeroDisabler();
        if (heroDisabler.IsDisabled(this.HeroId))
          this._heroCard.SetDisabledParams(DisabledHeroCardParams.Default);
      }
      else
        this.ShowNoHeroHint();
      this._content.InitContent(this.HeroId);
      this.UpdateSortedHeroesList();
    }

    /// <summary>
    /// Clears the card to no hero; on RareSkill the short title is uppercased.
    /// </summary>
    private void ShowNoHeroHint()
    {
      bool rare = (BoostHeroDialog.DialogTab) this._tabsManager.SelectedTab == BoostHeroDialog.DialogTab.RareSkill;
      this._heroCard.Init(this._dataCenter, this._logic, null, this._guiManager, true, false, rare, true);
      this._heroCard.ShowHint((string) (rare ? "choose_rare_hero_short".Localize().ToUpperInvariant() : "choose_hero".Localize()), (string) (rare ? "boost_hero_dialog_choose_rare_hero".Localize() : "boost_hero_dialog_choose_hero".Localize()));
    }

    [EventHandler]
    private void OnBoostTabClicked()
    {
      this.InitTab((string) "hero_boost_dialog_level_up_title".Localize(), this._boostContent);
    }

    [EventHandler]
    private void OnFuseTabClicked()
    {
      this.InitTab((string) "hero_boost_dialog_fuse_title".Localize(), this._fuseContent);
    }

    [EventHandler]
    private void OnSkillSlotsTabClicked()
    {
      this.InitTab((string) "hero_skill_slots_tab_title".Localize(), this._skillSlotsContent);
    }

    [EventHandler]
    private void OnRareSkillTabClicked()
    {
      this.InitTab((string) "rare_skill_tab_title".Localize(), this._rareSkillContent);
    }

    /// <summary>
    /// _content must be set before the group toggle and UpdateXContent, because both read it.
    /// </summary>
    private void InitTab(string titleText, HeroBoostDialogContent content)
    {
      this._titleText.text = titleText.ToUpperInvariant();
      this._content = content;
      this._group.SetActive(go => go == this._content.gameObject);
      this.UpdateXContent(content);
    }

    /// <summary>
    /// Released in OnDispose through IEventDispatcher.Release.
    /// </summary>
    public override void OnContainerSet()
    {
      base.OnContainerSet();
      this.Use<IEventDispatcher>().Subscribe<ActivatedFeaturesChanged>(this, new Action<ActivatedFeaturesChanged>(this.OnActivatedFeaturesChanged));
    }

    /// <summary>
    /// Feature changes redraw whichever tab is currently active.
    /// </summary>
    private void OnActivatedFeaturesChanged(ActivatedFeaturesChanged parameters)
    {
      this.UpdateXContent(this._content);
    }

    /// <summary>
    /// The integer values 0 to 3 are the tab indices: SelectedTab is read as one, and they index Tabs.
    /// </summary>
    public enum DialogTab
    {
      Boost,
      Fuse,
      SkillSlots,
      RareSkill,
    }
  }
}
