/*
 * Builds the hero boost tab: for a chosen hero it works out the experience needed for each level,
 * decides whether boosting is possible, and fills a horizontal carousel with sacrifice entries.
 * Those entries are medal consumables, one entry per unit owned, plus the player's other heroes
 * that are not rentable. Clicks on carousel elements reach OnSelectionChanged, which calls
 * UpdateBoostResult. UpdateBoostResult asks the shared logic for the projected level, exp and
 * cost, then updates the progress bar, price, buttons and which items stay clickable. Boost asks
 * for confirmation when heroes are selected. DoBoost then spends bucks, runs the boost command,
 * sends statistics in its callback and resets the view through state kept in the fields below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.SharedLogic;
using evtedor;
using Rambo.SharedLogic;
using lanvetor.rambo.client.queries;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Extension;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Statistic;
using Rambo.Gui.Data;
using Rambo.Gui.Data.Heroes;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Carousel;
using Elravan.Gui;
using Rambo.Statistic.Events;
using Rambo.Tools;
using Rambo.Utils.GuiEffect;
using Rambo.Utils;
using lanvetor.rambo.modules.heroes.heroBoostModule;
using Elravan.Locale;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The controller is its own carousel factory, so every element the carousel creates passes
    /// through Create, is wired to OnSelectionChanged and is tracked in _sacrificeElements.
    /// </summary>
    public class HeroBoostController : HeroBoostDialogContent, ICarouselFactory<SacrificeEntry>
    {
        /// <summary>
        /// View states passed to UpdateBoostResult. Each one sets whether the result panel and the
        /// boost button show and whether unselected items stay clickable.
        /// </summary>
        private enum State
        {
            NoHero,//dialog opened not from hero card
            InvalidHero,//max level reached
            NoSelection,//nothing selected
            HasSelection,//something selected
        }

        #region signals
        
        /// <summary>
        /// Raised with the health and DPS of the hero at the projected level when something is
        /// selected, and with (0, 0) for NoSelection and InvalidHero. NoHero raises nothing.
        /// </summary>
        public event Action<int, int> IncreaseChanged;

        #endregion

        #region Fields

        [SerializeField] private GameObject _sacrificeHeroPrefab = null;
        [SerializeField] private PriceElement _priceElement = null;
        [SerializeField] private BoostHeroDialogProgressBar _expProgress = null;
        [SerializeField] private Text _maxLevelLabel = null;
	    [SerializeField] private Text _currentExpLabel = null;
        [SerializeField] private Text _currentLevelText = null;
        [SerializeField] private Text _nextLevelText = null;
        [SerializeField] private GameObject _boostResult = null;
        [SerializeField] private GameObject _boostButton = null;
        [SerializeField] private GameObject _boostDisabledButton = null;
        [SerializeField] private Carousel.CarouselHorizontalScroller _scrollRect = null;
        [SerializeField] private ButtonHelpTooltip _disabledTooltip = null;

        /// <summary>
        /// Bucks price from the last HasSelection calculation. DoBoost spends exactly this value,
        /// so it only means something once a selection has been calculated.
        /// </summary>
        private int _calculatedBoostBucksCost;
        /// <summary>
        /// Level the progress display last showed. It starts at the hero's current level, and
        /// SetLevelExp updates it so the next animation starts from there.
        /// </summary>
        private int _calculatedBoostLevel;
        /// <summary>
        /// Last selection sent to CalculateHeroBoost. Value is the array of hero ids that Boost
        /// checks and DoBoost reports as spent; Key is the string-keyed part.
        /// </summary>
        private Pair<Dictionary<string, int>, int[]> _selectedSacrifices;

        private Carousel<SacrificeEntry> _carousel;
        /// <summary>
        /// Holds every element made by Create. InitSacrificeElements destroys and clears them
        /// before the carousel is rebuilt.
        /// </summary>
        private readonly List<BoostHeroDialogSacrificeElement> _sacrificeElements = new List<BoostHeroDialogSacrificeElement>();
        private List<SacrificeEntry> _sacrificeData = new List<SacrificeEntry>();

        /// <summary>
        /// Header key and click action for the disabled-button tooltip. UpdateBoostContent sets
        /// them and OnTooltipCreated reads them.
        /// </summary>
        private string _disabledButtonTooltipHeaderLocaleKey;
        private Action _disabledButtonClickedAction;

        /// <summary>
        /// Set inside the spend callback in DoBoost so the next SetLevelExp jumps the bar straight
        /// to its final value instead of animating. SetLevelExp then clears it.
        /// </summary>
        private bool _boostApplied;
        /// <summary>
        /// When false, only items that are already selected stay interactive. This blocks new picks
        /// once the projected level reaches max, or when there is no valid hero.
        /// </summary>
        private bool _enableAdditionalSacrifices;
        private MetaComparer<int> _heroItemsComparer;
        #endregion //Fields

        #region methods

        public override void InitContent(int HeroId)
        {
            _disabledTooltip.OnTooltipCreated += OnTooltipCreated;
            // The victim sorter from the owning boost dialog decides the order of heroes in the
            // sacrifice list.
            UpdateBoostContent(HeroId,((BoostHeroDialog)_heroSelectionDialog).GetVictimHeroSorter());
        }

        private HeroDisabler _heroDisabler;
        public override void SetEnv(int heroId, IGuiManager guiManager, IDataCenter data, ISharedLogic logic, HeroSelectionDialog heroSelectionDialog)
        {
            // The boost tab gets its own disabler. GetHeroDisabler returns it, and GetHeroComparer
            // relies on it.
            _heroDisabler = new BoostTabHeroDisabler(data, logic);
            base.SetEnv(heroId, guiManager, data, logic, heroSelectionDialog);
        }

        public override HeroDisabler GetHeroDisabler()
        {
            return _heroDisabler;
        }

        public void SetScrollLock(bool value)
        {
            // Turning the scroller component off stops user scrolling while the lock is on.
            _scrollRect.enabled = !value;
        }

        public  void UpdateBoostContent(int heroId,MetaComparer<int> heroItemsComparer)
        {
            _heroId = heroId;
            _heroItemsComparer = heroItemsComparer;
                
            if (IsHeroDefined)//проверка нужна в случае открытия DialogBoostHero не с карточки героя
            {
                Hero hero = _logic.Data.self.heroes[_heroId];
                HeroBoostDef[] heroBoostLevels = _logic.Defs.heroBoostLevels;
            
                ReturnType_getMaxHeroLevel maxLevelData = _logic.Queries.GetMaxHeroLevel(_heroId);
                // One threshold per level from 0 up to max level inclusive, so a max level of 9
                // reads heroBoostLevels[0..9] into 10 slots. For rare heroes each threshold is
                // multiplied by boostCoef and truncated, e.g. 1000 with a coefficient of 1.5
                // becomes 1500.
                int[] requiredExpByLevel = new int[maxLevelData.level + 1];
                for (int i = 0; i < maxLevelData.level + 1; i++)
                {
                    requiredExpByLevel[i] = heroBoostLevels[i].requiredExp;
                    if (_logic.Queries.Heroes.CheckRareHero(hero.defId))
                    {
                        requiredExpByLevel[i] = (int)(requiredExpByLevel[i] * _logic.Defs.rareHeroesSettings.rareHeroCoefs.boostCoef);
                    }
                }
                _expProgress.Init(requiredExpByLevel, false);
            
                // Starting the shown level at the hero's real level makes the first animated
                // update begin from the current state.
                _calculatedBoostLevel = hero.level;

                if (hero.level >= maxLevelData.level)//max level reached
                {
		            //выбор типа тултипа, который при нажатии открывает соответствующую вкладку
                    if (hero.fusionCounter == _logic.Defs.heroFuses.Length - 1)//max rank
                    {
                        _disabledButtonTooltipHeaderLocaleKey = "max_fuse_reached_description";
                        _disabledButtonClickedAction = null;
                    }
                    else
                    {
                        _disabledButtonTooltipHeaderLocaleKey = "boost_hero_dialog_boost_max_level_reached";
                        _disabledButtonClickedAction = GoToNotAvailableMaxLevel;
                    }

                    // A maxed hero gets the not-available panel, no sacrifice list rebuild and the
                    // InvalidHero state, which hides the boost button and locks unselected items.
                    ShowNotAvailable(_disabledButtonTooltipHeaderLocaleKey);
                    UpdateBoostResult(State.InvalidHero,false);
                }
                else//max level isn't reached
                {
                    // Below max level, the disabled button's tooltip leads to the market. The
                    // not-available panel only appears if InitSacrificeElements finds no entries.
                    _disabledButtonTooltipHeaderLocaleKey = "boost_hero_dialog_no_consumables";
                    _disabledButtonClickedAction = GoToNotAvailable;
                    InitSacrificeElements();
                    UpdateBoostResult(State.NoSelection,false);
                }

                //основная информация о герое
                string heroLevel = (hero.level + 1).ToString();
                // Levels are stored zero-based and shown one-based, so a stored level of 4
                // displays as 5.
                _currentLevelText.text = "boost_hero_dialog_progress_level".Localize(heroLevel);
            }
            else
            {
                // Without a hero, the list is still built so items can be seen, but NoHero hides
                // the result panel and leaves only selected items clickable.
                InitSacrificeElements();
                UpdateBoostResult(State.NoHero,false);
            }
        }

        private void GoToNotAvailableMaxLevel()
        {
            // Reopens the boost dialog on the Fuse tab for the same hero. This action is used when
            // max level is reached but the rank can still go up.
            _guiManager.TryGet<BoostHeroDialog>((dialog) =>
            {
                dialog.Init(_heroId, BoostHeroDialog.DialogTab.Fuse);
            });
        }

        private void GoToNotAvailable()
        {
	        _guiManager.TryGet<BoostHeroDialog>(dialog =>
	        {
		        dialog.Close();
	        });
	        // Closes the boost dialog, then opens the premium market screen on the "medalChest"
	        // entry.
	        _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen).Init(MarketType.Premium, "medalChest");
        }
        
        private void InitSacrificeElements()
        {
            // Old elements are detached and destroyed because the new Carousel below creates fresh
            // ones through Create.
            foreach (BoostHeroDialogSacrificeElement element in _sacrificeElements)
            {
                element.transform.SetParent(null);
                UnityEngine.Object.Destroy(element.gameObject);
            }
            _sacrificeElements.Clear();

            List<SacrificeEntry> entries = new List<SacrificeEntry>();
            // consumables
            if (_logic.Data.self.heroBoostConsumables!=null)
            {
                // Sorting and then reversing lists consumable ids in descending string order.
                List<string> consumables = new List<string>(_logic.Data.self.heroBoostConsumables.Keys);
                consumables.Sort();
                consumables.Reverse();
                // During the Boost1 tutorial stage, "boosthero1" is moved to the front so it
                // appears first in the carousel.
                if (_logic.Data.self.tutorialStage == ReservedTutorId.Boost1)
                {
                    consumables.Remove("boosthero1");
                    consumables.Insert(0, "boosthero1");
                }

                foreach (string consumableId in consumables)
                {
                    // Consumables whose def is not a medal are left out of the list.
                    if (!_logic.Defs.heroBoostConsumables[consumableId].IsMedal())
                        continue;

                    int count = _logic.Data.self.heroBoostConsumables[consumableId];
                    // Each owned unit becomes its own entry, with its index as a suffix so
                    // ButtonIds stay unique. Three units of "x" give "x-0", "x-1" and "x-2".
                    for (int i = 0; i < count; ++i)
                    {
                        entries.Add(new SacrificeEntryConsmable
                        {
                            ButtonId = consumableId + "-" + i,
                            ConsumableId = consumableId,
                            AcceptorId = _heroId
                        });
                    }
                }
            }

            // heroes
            List<int> heroesIdList = new List<int>(_logic.Data.self.heroes.Keys);
            // Heroes follow the comparer passed to UpdateBoostContent. The hero being boosted and
            // rentable heroes are skipped.
            heroesIdList.Sort(_heroItemsComparer);
            foreach (int otherHeroId in heroesIdList)
            {
                if(_heroId==otherHeroId)
                    continue;
                if (_dataCenter.HeroesModel.Heroes[otherHeroId].RentData.IsRentable)
                    continue;

                entries.Add(new SacrificeEntryHero
                {
                    ButtonId = "hero-" + otherHeroId,
                    HeroId = otherHeroId,
                    AcceptorId = _heroId,
                    ShowFuseData = false
                });
            }

            _sacrificeData = entries;
            // A new carousel is made on every rebuild and reset before Init. Each swapUpdate
            // reapplies the interactable state to the visible elements.
            _carousel = new Carousel<SacrificeEntry>(_scrollRect, this);
            _carousel.ResetScroller();
            _carousel.swapUpdate += UpdateItemsState;
            _carousel.Init(_sacrificeData);

            // An empty list shows the no-consumables panel; any entry hides it.
            if (entries.Count > 0)
            {
                HideNotAvailable();
            }
            else
            {
                ShowNotAvailable("boost_hero_dialog_no_consumables");
            }
        }
        
        public void OnTooltipCreated(HelpTooltipContentBase tooltip)
        {
            // The key and action are read when the tooltip is created, so they reflect the latest
            // UpdateBoostContent call.
            LocalizedString title = _disabledButtonTooltipHeaderLocaleKey.Localize();
            (tooltip as BoostHeroNotAvailableTooltip).Init(title, _disabledButtonClickedAction);
        }

        private void UpdateItemsState()
        {
            // Locked elements keep whatever state they have. Others are all enabled while extra
            // picks are allowed; otherwise only selected ones stay active so they can still be
            // deselected.
            foreach (BoostHeroDialogSacrificeElement sacrifice in _sacrificeElements)
            {
                if (sacrifice.IsLocked)
                {
                    continue;
                }
                
                if (_enableAdditionalSacrifices)
                    SetItemActive(sacrifice, true);
                else 
                    SetItemActive(sacrifice, sacrifice.Data.Selected);
            }
        }

        private void SetItemActive(BoostHeroDialogSacrificeElement elm, bool val)
        {
            // An inactive item is made non-interactable and desaturated; an active one has its
            // visual effect reset.
            elm.GetComponent<Button>().interactable = val;
            if(val)
            {
                GuiEffect.Reset(elm.gameObject, this);
            }
            else
            {
                GuiEffect.Desaturate(elm.gameObject, this);
            }
        }

        private void UpdateBoostResult(State state,bool animate)
        {
            // Defaults are result visible, boost button visible and extra picks allowed; each case
            // below narrows them.
            _enableAdditionalSacrifices = true;
            bool boostResultVisible = true;
            bool boostButtonVisible = true;
            switch (state)
            {
                case State.NoHero:
                    boostResultVisible = false;
                    _enableAdditionalSacrifices = false;
                    break;
                case State.InvalidHero:
                    IncreaseChanged?.Invoke(0, 0);
                    _enableAdditionalSacrifices = false;
                    boostButtonVisible = false;
                    SetLevelExp(null, animate);
                    break;
                case State.NoSelection:
                    IncreaseChanged?.Invoke(0, 0);
                    boostButtonVisible = false;
                    SetLevelExp(null, animate);
                    break;
                case State.HasSelection:
                    // Recalculates from all entries and stores the cost. The price is flagged when
                    // the player's bucks are below it, e.g. a cost of 120 with 100 bucks.
                    _selectedSacrifices = GetSelectedSacrifices(_sacrificeData);
                    ReturnType_calculateHeroBoost boostData = _logic.Queries.CalculateHeroBoost(_heroId, _selectedSacrifices.Key, _selectedSacrifices.Value);
                    _calculatedBoostBucksCost = boostData.cost;
                    _priceElement.Init(null, _calculatedBoostBucksCost, _dataCenter.PlayerModel.Resources["bucks"] < _calculatedBoostBucksCost);
                    bool maxLevelReached=SetLevelExp(boostData, animate);
                    // If the projected level reaches max, unselected items become unclickable so
                    // no more sacrifices can be added.
                    _enableAdditionalSacrifices = !maxLevelReached;
                    break;
            }

            _boostResult.SetActive(boostResultVisible);
            UpdateItemsState();

            _boostButton.SetActive(boostButtonVisible);
            // Exactly one of the two buttons is visible at any time.
            _boostDisabledButton.SetActive(!boostButtonVisible);
        }

        /// <summary>
        /// Shows the hero's own level and exp when boost is null, or the projected ones otherwise.
        /// Returns whether the target level is at or above the max level.
        /// </summary>
        private bool SetLevelExp(ReturnType_calculateHeroBoost boost,bool animated)
        {
            Hero hero = _logic.Data.self.heroes[_heroId];
            HeroDef heroDef = _logic.Defs.heroes[hero.defId];
            int fusionCounter = hero.fusionCounter;
            // A hero with no expertise level is passed to the stats query as -1.
            int expertise = hero.expertiseLevel.HasValue ? hero.expertiseLevel.Value : -1;
            int heroLevel = hero.level;
            int heroExp = hero.exp;
            
            if (boost != null)//если есть данные расчета награды за усиление
            {
                heroLevel = boost.newLevel;
                heroExp = boost.newExp;

                ReturnType_calculateHeroStats stats = _logic.Queries.CalculateHeroStats(hero.defId, boost.newLevel, fusionCounter, expertise);
                IncreaseChanged?.Invoke(stats.health,DefTools.CalculateDPS(heroDef,stats.damage));
            }
            
            ReturnType_getMaxHeroLevel maxLevelData = _logic.Queries.GetMaxHeroLevel(_heroId);
            
            bool maxLevelReached = false;
            // Updates the next-level label and the max/exp labels for a given level. It runs once
            // directly and, when animated, again for each level the bar passes.
            Action<int> updateAnimatedLevel = animatedLevel =>
            {
                // The next-level label only appears when the level differs from the hero's current
                // one, and it is shown one-based.
                if (animatedLevel != hero.level)
                {
                    _nextLevelText.gameObject.SetActive(true);
                    _nextLevelText.text = (animatedLevel+1).ToString();

                }
                else
                {
                    _nextLevelText.gameObject.SetActive(false);
                }
                
                maxLevelReached = animatedLevel >= maxLevelData.level;
            
                _maxLevelLabel.gameObject.SetActive(maxLevelReached);
                _currentExpLabel.gameObject.SetActive(!maxLevelReached);
            };
            
            // Animated updates start at the level shown before and then follow the bar.
            // Non-animated updates jump to the target and clear the callback so an earlier
            // animation's handler stops firing.
            if (animated)
            {
                updateAnimatedLevel.Invoke(_calculatedBoostLevel);
                _expProgress.OnLevelChanged = (idx) =>
                {
                    updateAnimatedLevel.Invoke(idx);
                };
            }
            else
            {
                _expProgress.OnLevelChanged = null;
                updateAnimatedLevel.Invoke(heroLevel);
            }

            // If the previous display was at max and the new target is lower, for example max 9
            // shown and now 7 after a deselect, the bar is shown again and the max label hidden.
            if (_calculatedBoostLevel >= maxLevelData.level && heroLevel < _calculatedBoostLevel)
            {
                _expProgress.gameObject.SetActive(true);
                _maxLevelLabel.gameObject.SetActive(false);
            }
            // Stored so the next animated call starts from this target.
            _calculatedBoostLevel = heroLevel;
            
            if (!_boostApplied)
            {
                // Animates from the hero's real exp to the projected exp; the last argument is
                // passed as 1.
                if(animated)
                    _expProgress.SetValueAnimated(hero.exp,heroExp, 1);
                else
                    _expProgress.SetValue(heroExp, heroExp);
            }
            else
            {
                // Right after a boost the bar jumps to the result without animating, and the flag
                // is cleared.
                _expProgress.SetValue(heroExp,heroExp);
                _boostApplied = false;
            }
            // Uses the target level, not the level the animation is currently on.
            return heroLevel >= maxLevelData.level;
        }

        private void OnSelectionChanged(BoostHeroDialogSacrificeElement element)
        {
            // Locked elements and elements used in an NPC chain only show an alert and leave the
            // current calculation as it is.
            if (element.IsLocked)
            {
                _guiManager.ShowAlert("unlock_hero_for_sacrifice".Localize());
                return;
            }
            
            if (element.IsNpcChainUsed)
            {
                _guiManager.ShowAlert("hero_used_in_npc_chain".Localize());
                return;
            }
            
            // A single selected entry is enough to recalculate with animation. Otherwise the view
            // falls back to NoSelection, or to NoHero when no hero is set.
            foreach (SacrificeEntry entry in _sacrificeData)
            {
                if (entry.Selected)
                {
                    UpdateBoostResult(State.HasSelection, true);
                    return;
                }
            }
            UpdateBoostResult(IsHeroDefined ? State.NoSelection : State.NoHero, true);
        }

        public void Boost()
        {
            // Only selections that include heroes go through the war-hero check and the
            // confirmation dialog; a true result from the check aborts the boost.
            if (_selectedSacrifices.Value.Length > 0)
            {
                if (HasWarHeroesInSelectedSacrifices(_dataCenter, _guiManager, _selectedSacrifices.Value))
                {
                    return;
                }

                // ask dialog
                SimpleDialog d = _guiManager.ShowDialog<SimpleDialog>();
                var hero = _logic.Data.self.heroes[_heroId];
                // The warning text puts in the boosted hero's localized name, using its def name
                // with the "_genitive" suffix.
                d.InitYesNoDialog("boost_hero_dialog_title".Localize(), "boost_hero_dialog_warning_heroes_selected".Localize((_logic.Defs.heroes[hero.defId].name + "_genitive").Localize()), "ok_button".Localize(), "cancel_button".Localize());
                // The boost only continues if the player confirms.
                d.OnYesCallback += DoBoost;
                return;
            }

            // no heroes
            DoBoost();
        }

        private void DoBoost()
        {
            // The price holds only bucks at the calculated cost. The spend tool calls back with an
            // enough flag, which reaches BoostHero negated. CloseAllDialogs is passed as the last
            // argument.
            PlayerResources priceResources = new PlayerResources();
            priceResources.SetResource("bucks", _calculatedBoostBucksCost);
            ResourceSpendTool.Process(priceResources, _guiManager, _dataCenter.PlayerModel.GetResourcesCost , _dataCenter.PlayerModel.Resources,
                (enough, builders)=>
                {
                    _boostApplied = true;
                    Hero hero = _logic.Data.self.heroes[_heroId];
                    // Label built before the command from the def id, one-based level and rank,
                    // e.g. def "x", level 4, rank 2 gives "x_lvl_5_rank_2".
                    string boostBefore = $"{hero.defId}_lvl_{hero.level+1}_rank_{hero.fusionCounter}";

                    List<HeroSpentEvent> stats = new List<HeroSpentEvent>();
                    // Spent-hero events are filled while the sacrificed heroes are still in the
                    // data. They are sent only in the command callback.
                    foreach (int heroId in _selectedSacrifices.Value)
                    {
                        Hero otherHero = _logic.Data.self.heroes[heroId];
                        if (StatisticSystem.TryCreateEvent(out HeroSpentEvent evt, false))
                        {
                            evt.ReasonType = "Boost";
                            evt.ReasonSubType = boostBefore;
                            evt.HeroId = otherHero.defId;
                            evt.HeroLevel = otherHero.level + 1;
                            evt.HeroRank = otherHero.fusionCounter;
                            stats.Add(evt);
                        }
                    }

                    HeroUpgradeEvent upgradeEvent = null;
                    if (StatisticSystem.TryCreateEvent(out upgradeEvent, false))
                    {
                        upgradeEvent.ReasonType = "Boost";
                        upgradeEvent.ReasonSubType = (hero.level + 1).ToString();
                    }

                    // Expertise before the boost, counted one-based with none as 0: missing gives
                    // 0 and a stored 2 gives 3. It is passed on to CheckSendExpertiseEvent
                    // afterwards.
                    int prevExpertiseLevel = hero.expertiseLevel.GetValueOrDefault(-1) + 1;
                    _logic.Commands.BoostHero(_heroId, _selectedSacrifices.Key, _selectedSacrifices.Value, !enough, (boostResult) =>
                    {
                        foreach (HeroSpentEvent heroSpentEvent in stats)
                        {
                            StatisticSystem.SendEvent(heroSpentEvent);
                        }

                        if (upgradeEvent != null)
                        {
                            upgradeEvent.SetData(hero);
                            StatisticSystem.SendEvent(upgradeEvent);
                        }

                        CheckSendExpertiseEvent(prevExpertiseLevel);

                        // Statistics are sent even if the controller was destroyed during the
                        // command, but the UI is left alone in that case.
                        if (_destroyed)
                        {
                            return;
                        }
                        
                        // After a boost the selection view resets to NoSelection without animation
                        // before the content refresh.
                        UpdateBoostResult(State.NoSelection, false);
                        UpdateContent();
                    });
                },
                _guiManager.CloseAllDialogs);
        }

        #region ICarouselFactory<SacrificeEntry> implementation

        public ICarouselItem<SacrificeEntry> Create(RectTransform parent)
        {
            // Each element is made from the prefab under the carousel's parent, given the data
            // center and the selection callback, and tracked for later destruction.
            var element=_sacrificeHeroPrefab.InstantiateInParent<BoostHeroDialogSacrificeElement>(parent, false);
            element.SetEnvironment(_dataCenter, OnSelectionChanged);
            _sacrificeElements.Add(element);
            return element;
        }
        
        public override IComparer<ScreenHeroSelectData> GetHeroComparer()
        {
            // The comparer gets a predicate that is true only for ids that have a value and that
            // the boost disabler marks as disabled.
            return new BoostHeroComparer(id => id.HasValue && GetHeroDisabler().IsDisabled(id));
        }

        #endregion
        #endregion //methods
    }
}
