/*
 * Drives the hero selection screen: Init points the hero, part and consumable panels and the tab
 * bar at the data for one hero action, then selecting a tab makes one of those panels the current
 * content through InitContent. The tab click handlers share the _selectedTab guard, so a panel is
 * rebuilt only when the tab changes or when something resets that guard, as RefreshContent and
 * content Refresh events do. Hero and def picks are passed out through HeroSelect and DefSelect,
 * while a picked consumable opens a yes/no dialog whose text and action depend on its kind.
 * Closing shows the clan GUI again, runs the close callback and clears the content and its
 * subscribers.
 */
using Elravan.Auth;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Gui;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Controllers.Lottery;
using Rambo.Gui.Data.Heroes;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using Elravan.Utils;
using lanvetor.rambo.gameData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Heroes.Select
{
    /// <summary>
    /// Screen controller; scroll locking is forwarded to the current content and toggle locking to
    /// the tab bar.
    /// </summary>
    [Resource("Gui/ScreenHeroSelect")]
    class ScreenHeroSelect : GuiController, IScrollLockable, ITogglesLockable
    {
        /// <summary>
        /// Raised with the id of a hero picked in the heroes panel; Init and OnClose drop every
        /// subscriber, so callers subscribe after each Init.
        /// </summary>
        public event Action<int> HeroSelect;
        /// <summary>
        /// Raised with the def id the heroes panel reports; cleared on close but not by Init.
        /// </summary>
        public event Action<string> DefSelect;
        /// <summary>
        /// Must run before the screen is used: throws on null data, replaces the handler state of
        /// any earlier call, and ends with a tab selected and its content built. tabId is a
        /// HeroSelectType value; showInfoButton and showFilterButton only reach the heroes panel.
        /// </summary>
        public void Init(
            HeroActionData data, 
            bool showInfoButton, 
            Action closeCallback,
            bool onPrimaryMap,
            Func<HeroData, DisabledHeroCardParams> heroDisabler,
            Action<HeroSelectItem, HeroModel> clickDisabledHeroCallback = null, 
            int tabId = (int) HeroSelectType.Heroes,
            bool showFilterButton = true)
        {
            if (data == null) { throw new ArgumentNullException("data"); }

            // Drops listeners left from an earlier use of this instance so they are not notified
            // by the new session.
            HeroSelect = null;
            _clickDisabledHeroCallback = clickDisabledHeroCallback;
            // Unsubscribing before subscribing keeps one handler per event when Init runs again on
            // the same instance.
            _heroesContent.Select -= OnHeroSelect;
            _heroesContent.Select += OnHeroSelect;
            _heroesContent.SelectDef -= OnDefSelect;
            _heroesContent.SelectDef += OnDefSelect;
            // The disabled-card handler is only attached when a callback is given; one attached by
            // an earlier Init stays, but then finds the stored callback null and does nothing.
            if (clickDisabledHeroCallback != null) {
                _heroesContent.SelectDisabled -= OnSelectDisabled;
                _heroesContent.SelectDisabled += OnSelectDisabled;
            }
            _consumablesContent.Select -= OnConsumableSelect;
            _consumablesContent.Select += OnConsumableSelect;

            _heroDisabler = heroDisabler;
            _data = data;
            _closeCallback = closeCallback;
            _onPrimaryMap = onPrimaryMap;

            // Detaches from the heroes watched by a previous Init before the current hero set is
            // subscribed.
            ClearHeroesForChangeWatching();

            foreach (Hero hero in _logic.Data.self.heroes.Values)
            {
                _heroesForChangeWatching.Add(hero);
                // A hero moving to another map rebuilds the current tab's list.
                hero.mapIdChanged += RefreshContent;
                // Changes to a hero's new flag only recount the tab counters; the list is not
                // rebuilt.
                hero.isNewChanged += OnNewChanged;
            }

            _showInfoButton = showInfoButton;
            _showFilterButton = showFilterButton;

            // Hides the main screen's info panel buttons while this screen is in use; OnDispose
            // later asks the main screen to update its view.
            _guiManager.TryGet<ScreenMain>(mainScreen =>
            {
                mainScreen.HideInfoPanelsButtons();
            });

            _heroesCounter.Init(_dataCenter);
            foreach (HeroSelectTab tab in _tabsManager.Tabs)
            {
                tab.Init(data, _dataCenter);
            }
            // Tabs must be initialised with data before a tab is selected, since selecting raises
            // the tab click handler that builds content. The tab already shown is not raised
            // again, so its content is rebuilt with the new data here.
            bool tabShown = _selectedTab == tabId;
            _tabsManager.SelectTab(tabId);
            if (tabShown) { RefreshContent(null); }

            // Away from the primary map the part and consumable tabs are made non-interactive,
            // leaving the heroes tab.
            if (_onPrimaryMap == false)
            {
                LockTabs(new List<HeroSelectType>(){
                    HeroSelectType.HeroPart,
                    HeroSelectType.Consumable,
                });
            }

            // When the action shows hero defs, the tab bar and hero counter are hidden and only
            // the content panel remains.
            _tabsManager.gameObject.SetActive(!_data.ShowHeroDefs);
            _heroesCounter.gameObject.SetActive(!_data.ShowHeroDefs);
        }

        /// <summary>
        /// The event value is ignored; every tab counter is recounted.
        /// </summary>
        private void OnNewChanged(bool? isNew)
        {
            UpdateTabs();
        }

        /// <summary>
        /// Matches by comparing the enum name with the tab Id, so HeroSelectType.Consumable
        /// disables the tab whose Id is "Consumable". Such a tab stays disabled until
        /// LockToggles(false) re-enables all tabs.
        /// </summary>
        public void LockTabs(IEnumerable<HeroSelectType> tabTypes)
        {
            foreach (HeroSelectTab tab in _tabsManager.Tabs)
            {
                if (tabTypes.Any(t => t.ToString() == tab.Id))
                {
                    tab.SetInteractable(false);
                }
            }
        }

        /// <summary>
        /// Forwards clicks on disabled hero cards to the callback stored by Init.
        /// </summary>
        private void OnSelectDisabled(HeroSelectItem item, HeroModel hero)
        {
            if (_clickDisabledHeroCallback != null)
            {
                _clickDisabledHeroCallback(item, hero);
            }
        }

        /// <summary>
        /// param is not read; this method is also attached to each watched hero's mapIdChanged
        /// event.
        /// </summary>
        private void RefreshContent(string param)
        {
            // The tabs ignore a re-selection of the tab already shown, so its click handler is
            // called here, past its _selectedTab guard, to rebuild the list.
            _selectedTab = -1;
            // Any value other than HeroPart or Consumable, Heroes included, rebuilds the heroes
            // panel.
            switch ((HeroSelectType) _tabsManager.SelectedTab)
            {
                case HeroSelectType.HeroPart: OnHeroPartTabClicked(); break;
                case HeroSelectType.Consumable: OnConsumableClicked(); break;
                default: OnHeroTabClicked(); break;
            }
        }

        public void ShowItem(string element)
        {
            _content.ShowItem(element);
        }

        /// <summary>
        /// The cast only succeeds when the current content's type argument is exactly
        /// ScreenHeroSelectData; otherwise nothing scrolls and callback is not called.
        /// </summary>
        public void ShowHeroItemById(int id, bool higlight = true, Action callback = null)
        {
            var heroContent = _content as ScreenHeroSelectContent<ScreenHeroSelectData>;
            if (heroContent != null)
            {
                heroContent.ShowHeroItemById(id, higlight, callback);
            }
        }

        /// <summary>
        /// Sets every tab to the opposite of lockToggle, so unlocking also re-enables tabs that
        /// LockTabs disabled.
        /// </summary>
        public void LockToggles(bool lockToggle)
        {
            foreach (HeroSelectTab tab in _tabsManager.Tabs)
            {
                tab.SetInteractable(!lockToggle);
            }
        }

        /// <summary>
        /// Sets IsClosing on the current content before the base close animation runs; a content
        /// must already be set.
        /// </summary>
        public override void AnimateClose(Action done)
        {
            _content.IsClosing = true;
            base.AnimateClose(done);
        }

        /// <summary>
        /// Builds the heroes panel. The guard returns early when this tab's panel is already built;
        /// RefreshContent sets _selectedTab to -1 to get past it.
        /// </summary>
        [EventHandler]
        private void OnHeroTabClicked()
        {
            if (_selectedTab == _tabsManager.SelectedTab) { return; }
            _selectedTab = _tabsManager.SelectedTab;

            // The animator is the one list animator shared by all three panels, and ShareContainer
            // hands the panel the screen's container before its data is set and it is initialised.
            _heroesContent.SetAnimator(_animator);
            ShareContainer(_heroesContent);
            _heroesContent.SetHeroActionData(_data, _heroDisabler);
            _heroesContent.SetShowInfoButton(_showInfoButton);
            _heroesContent.SetShowFilter(_showFilterButton);
            InitContent(_heroesContent);
        }

        /// <summary>
        /// Same flow as the heroes tab, without the info and filter settings.
        /// </summary>
        [EventHandler]
        private void OnHeroPartTabClicked()
        {
            if (_selectedTab == _tabsManager.SelectedTab) { return; }
            _selectedTab = _tabsManager.SelectedTab;

            _heroPartsContent.SetAnimator(_animator);
            ShareContainer(_heroPartsContent);
            _heroPartsContent.SetHeroActionData(_data, _heroDisabler);
            InitContent(_heroPartsContent);
        }
        
        /// <summary>
        /// Same flow as the heroes tab for the consumables panel, whose Select event leads to the
        /// consumable dialog.
        /// </summary>
        [EventHandler]
        private void OnConsumableClicked()
        {
            if (_selectedTab == _tabsManager.SelectedTab) { return; }
            _selectedTab = _tabsManager.SelectedTab;

            _consumablesContent.SetAnimator(_animator);
            ShareContainer(_consumablesContent);
            _consumablesContent.SetHeroActionData(_data, _heroDisabler);
            InitContent(_consumablesContent);
        }

        /// <summary>
        /// Clears the previous content, which also drops its ReturnHome and Refresh subscribers,
        /// then initialises the new one and subscribes again, so each content carries one
        /// subscription per event. Passing the current content again, as OnRefreshContent does,
        /// clears and rebuilds it in place.
        /// </summary>
        protected void InitContent(IScreenHeroSelectContent content)
        {
            if (_content != null)
            {
                _content.Clear();
            }
            _content = content;
            _content.Init();
            _content.TryAnimate(IsDialogOpened);
            // A content's return-home request goes through the confirmation and then on to the
            // premium market.
            _content.ReturnHome += () => ConfirmReturningHome(GotoPremiumMarket);
            _content.Refresh += OnRefreshContent;
        }

        /// <summary>
        /// Once the screen has opened, the current content is asked to animate with the flag forced
        /// to true.
        /// </summary>
        protected override void OnOpened()
        {
            if (gameObject != null && _content != null)
            {
                _content.TryAnimate(true);
            }
        }

        /// <summary>
        /// Off the primary map this asks first; Yes closes the screen without animation and returns
        /// home, handing callback to ReturnHome, and No leaves everything as it is. On the primary
        /// map callback runs at once.
        /// </summary>
        private void ConfirmReturningHome(Action callback)
        {
            if (_onPrimaryMap == false)
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>();
                dialog.InitYesNoDialog(
                    LocalizedStringExtensions.Localize("goto_base_title"),
                    LocalizedStringExtensions.Localize("goto_base_question"),
                    LocalizedStringExtensions.Localize("goto_button"),
                    LocalizedStringExtensions.Localize("cancel_button"));

                dialog.OnYesCallback += () =>
                {
                    DisableAnimation();
                    Close();
                    GameStateManager.ReturnHome(callback);
                };
            }
            else
            {
                callback();
            }
        }

        /// <summary>
        /// Updates matching items in the current content, then recounts every tab.
        /// </summary>
        public void UpdateElement(string elementName)
        {
            _content.UpdateElement(elementName);
            UpdateTabs();
        }

        /// <summary>
        /// TryCreate can return null; in that case the screen stays open, otherwise it closes after
        /// the dialog is set to its Boost tab.
        /// </summary>
        public void OnBoostAndFuseClicked()
        {
            var dialog = BoostHeroDialog.TryCreate(_dataCenter, _guiManager, false);
            if (dialog != null) 
            {
                dialog.Init(null, BoostHeroDialog.DialogTab.Boost);
                Close();
            }
        }

        protected void SetupScreenMain()
        {
            _guiManager.TryGet<ScreenMain>(sc =>
            {
                sc.UpdateView();
            });
        }

        /// <summary>
        /// In carrier preview state the enemy clan's info is fetched asynchronously and its GUI is
        /// shown when the info arrives; otherwise the player's own clan GUI is shown at once. The
        /// close callback runs before the content is cleared and the select events are dropped.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            if (GameStateTools.IsCarrier(GameStateManager.GameState) && GameStateTools.IsPreview(GameStateManager.GameState))
            {
                _dataCenter.ClanManager.GetClanInfo(_logic.Clan.war.enemyClanId, false, (ClanInfoManager.ClanInfo info) =>
                {
                    GuiManagerTools.ShowGui(_guiManager, _dataCenter, info.clanData);
                });
            }
            else
            {
                GuiManagerTools.ShowGui(_guiManager, _dataCenter, _logic.Clan);
            }

            if (_closeCallback != null)
            {
                _closeCallback();
            }

            if (_content != null)
            {
                _content.Clear();
            }

            // The heroes panel is cleared even when another tab's panel is current; when it is the
            // current one it is cleared twice.
            if (_heroesContent != null) { _heroesContent.Clear(); }
            HeroSelect = null;
            DefSelect = null;
        }

        /// <summary>
        /// Reached from the no-items goto button: asks about returning home when off the primary
        /// map, then opens the premium market.
        /// </summary>
        public void NoItemsGotoClick()
        {
            ConfirmReturningHome(GotoPremiumMarket);
        }

        /// <summary>
        /// Undoes the Init wiring that would outlive the screen: the content Refresh handler, the
        /// hero event subscriptions and the close callback; the main screen is asked to update its
        /// view.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            if (_content != null)
            {
                _content.Refresh -= OnRefreshContent;
            }
            ClearHeroesForChangeWatching();
            SetupScreenMain();
            _closeCallback = null;
            HeroSelect = null;
        }

        /// <summary>
        /// Removes both handlers from every watched hero and empties the list, so a second call
        /// finds nothing to remove.
        /// </summary>
        private void ClearHeroesForChangeWatching()
        {
            foreach (Hero hero in _heroesForChangeWatching)
            {
                hero.mapIdChanged -= RefreshContent;
                hero.isNewChanged -= OnNewChanged;
            }
            _heroesForChangeWatching.Clear();
        }

        /// <summary>
        /// In a carrier game state the market opens only after a confirmed return home; otherwise
        /// it opens directly.
        /// </summary>
        private void GotoPremiumMarket()
        {
            System.Action showScreenMarketHandler = () =>
            {
                _guiManager
                    .TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen)
                    .Init(MarketType.Premium);
            };
            
            if (GameStateTools.IsCarrier(GameStateManager.GameState))
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>();
                dialog.InitYesNoDialog(
                    LocalizedStringExtensions.Localize("goto_base_title"),
                    LocalizedStringExtensions.Localize("goto_base_question"),
                    LocalizedStringExtensions.Localize("goto_button"),
                    LocalizedStringExtensions.Localize("cancel_button"));

                dialog.OnYesCallback += () =>
                {
                    DisableAnimation();
                    Close();
                    GameStateManager.ReturnHome(showScreenMarketHandler);
                };
            }
            else
            {
                showScreenMarketHandler();
            }
        }

        /// <summary>
        /// Needs a current content, so it only works after a tab's panel has been built.
        /// </summary>
        public void LockScroll(bool value)
        {
            _content.LockScroll(value);
        }

        /// <summary>
        /// Closes the screen and returns true to report the back press as handled.
        /// </summary>
        public override bool OnAndroidBackButton()
        {
            Close();
            return true;
        }

        private void UpdateTabs()
        {
            foreach (HeroSelectTab tab in _tabsManager.Tabs)
            {
                tab.UpdateCounter();
            }
        }

        public override bool IsCanvasRequired()
        {
            return true;
        }

        /// <summary>
        /// A consumable pick first passes the return-home confirmation when off the primary map.
        /// </summary>
        private void OnConsumableSelect(HeroBoostConsumableData data)
        {
            ConfirmReturningHome(() =>
            {
                this.HandleConsumableAfterReturnHome(data);
            });
        }

        /// <summary>
        /// Relays hero picks from the heroes panel to HeroSelect subscribers, if any.
        /// </summary>
        private void OnHeroSelect(int heroId)
        {
            if (HeroSelect != null)
            {
                HeroSelect(heroId);
            }
        }

        private void OnDefSelect(string defId)
        {
            if (DefSelect != null)
            {
                DefSelect(defId);
            }
        }

        /// <summary>
        /// Builds one yes/no dialog for a consumable: Yes runs an action chosen by its kind, No
        /// opens the sell dialog. The kind checks below are separate ifs, not else-ifs, so when a
        /// def matches several, the last matching one sets its title, text or callback and earlier
        /// values of the rest stay. hintMode disables Yes and wins over animationMode, which hides
        /// Yes; with neither set, callback is attached.
        /// </summary>
        private void HandleConsumableAfterReturnHome(HeroBoostConsumableData data)
        {
            var hintMode = false;
            var animationMode = false;
            var title = LocalizedStringExtensions.Localize("heroes_select_goto_boost_dialog_title");
            var text = LocalizedStringExtensions.Localize("heroes_select_goto_boost_dialog_text");
            var buttonText = LocalizedStringExtensions.Localize("goto_button");
            var defId = data.DefId;
            var consumableDef = data.GetConsumableDef(_logic.Defs);
            // Boost texts and this action are the defaults; the checks inside run when Yes is
            // pressed, not when the dialog is built.
            Action callback = () =>
            {
                // Default action opens the boost dialog, on the fuse tab for materials; clan
                // materials, and cases where the merc center redirect handled it, do nothing.
                if (consumableDef.IsClanMaterial() == false &&
                    BoostHeroDialog.GotoUnavailableMercCenter(_dataCenter, _guiManager) == false)
                {
                    _guiManager.TryGet<ScreenHeroSelect>((ScreenHeroSelect screen) => { screen.Close(); });
                    _guiManager.ShowDialog<BoostHeroDialog>().Init(
                        null, consumableDef.IsMaterial() ? BoostHeroDialog.DialogTab.Fuse : BoostHeroDialog.DialogTab.Boost);
                }
            };

            // Craftable materials keep the default action, which opens the fuse tab for regular
            // materials and does nothing for clan materials; non-craftable ones go to the workshop
            // craft tab for this def.
            if (consumableDef.IsMaterial() || consumableDef.IsClanMaterial())
            {
                if (_logic.Queries.IsCraftable(defId))
                {
                    title = LocalizedStringExtensions.Localize("heroes_select_goto_fuse_dialog_title");
                    text = LocalizedStringExtensions.Localize("heroes_select_goto_fuse_dialog_text");
                }
                else
                {
                    title = LocalizedStringExtensions.Localize("heroes_select_goto_workshop_dialog_title");
                    text = LocalizedStringExtensions.Localize("heroes_select_goto_workshop_dialog_text");
                    callback = () =>
                    {
                        TransitHandler.GoToWorkshop<ScreenHeroSelect>(_dataCenter, _guiManager, defId, WorkshopDialog.WorkshopTabs.Craft);
                    };
                }
            }

            if (consumableDef.IsTransientBuildingBlueprint())
            {
                title = LocalizedStringExtensions.Localize("heroes_select_goto_transient_market_title");
                text = LocalizedStringExtensions.Localize("heroes_select_goto_transient_market_text");
                callback = () =>
                {
                    TransitHandler.GoToGuerillaFacility<ScreenHeroSelect>(_dataCenter, _guiManager);
                };
            }
            // Only the specific clan consumable def; the title stays whatever the material branch
            // above set.
            if (consumableDef.IsClanMaterial() && defId == _logic.Queries.GetClanConsumableDefId())
            {
                text = LocalizedStringExtensions.Localize("workshop_clanwarmaterial_tooltip");
                //по логике, работает только если идет клановая война
                if (_logic.Clan != null && _logic.Clan.war != null)
                {
                    callback = () =>
                    {
                        GameStateManager.OpenClanGlobalMap();
                    };
                }
                //иначе просто подсказка
                else { hintMode = true; }
            }
            if (consumableDef.IsNightmareConsumable())
            {
                title = LocalizedStringExtensions.Localize(consumableDef.name);
                text = LocalizedStringExtensions.Localize("workshop_nightmare_consumable_tooltip");
                // Assigned rather than combined, so this clears any hint flag set by an earlier
                // branch. Craftability is checked again when Yes is pressed, showing an alert if
                // it no longer holds; the screen hides only when the transition succeeds.
                hintMode = !_logic.Queries.NpcChain.CanCraftNightmareConsumable();
                if (!hintMode)
                {
                    callback = () =>
                    {
                        if (!_logic.Queries.NpcChain.CanCraftNightmareConsumable())
                        {
                            LocalizedString localizedText = Rambo.Locales.LocaleDictionary.WorkshopLocale.AvailableOnlyDuringNightmareNpcChain.Value;
                            _guiManager.ShowAlert(localizedText);
                        }
                        else if (this.Use<ITransitionService>().TryGoToNightmareNpcChainGlobalMap())
                        {
                            this.Hide(true);
                        }
                    };
                }
            }

            // Only the one expertise card def; Yes switches this screen to the heroes tab, whose
            // tab handler rebuilds the list.
            if (consumableDef.IsExpertiseCard() && defId == _logic.Queries.GetExpertiseCardDefId())
            {
                title = LocalizedStringExtensions.Localize("heroes_select_goto_spend_expertisecard_dialog_title");
                text = LocalizedStringExtensions.Localize("heroes_select_goto_spend_expertisecard_dialog_text");
                callback = () =>
                {
                    _tabsManager.SelectTab((int)HeroSelectType.Heroes);
                };
            }
            // With no lottery available at the current server time, Yes is hidden. When Yes is
            // pressed, a black market on the map leads to closing this screen and opening the
            // wheel lottery; without one, a second dialog offers the support market at its black
            // market entry.
            if (consumableDef.IsLotteryToken())
            {
                title = LocalizedStringExtensions.Localize(consumableDef.name);
                text = LocalizedStringExtensions.Localize("spend_lotterytoken_dialog_text");

                var timeSrv = _logic.TimeProvider.GetTime();
                var isAnyLotteryAvailable = _logic.Queries.IsAnyLotteryAvailable(timeSrv);
                if (!isAnyLotteryAvailable)
                {
                    animationMode = true;
                }

                callback = () =>
                {
                    if (_dataCenter.MapModel.IsMapItemExist<BlackMarketModel>())
                    {
                        Close();
                        _guiManager
                            .TryGetOrCreate<WheelLotteryPresentation>(DisplayMode.Screen)
                            .Init();
                    }
                    else
                    {
                        var dialog = _guiManager.ShowDialog<SimpleDialog>();
                        dialog.InitYesNoDialog(
                            LocalizedStringExtensions.Localize("wheel_lottery_title"),
                            LocalizedStringExtensions.Localize("wheel_lottery_dialog_required_black_market"),
                            LocalizedStringExtensions.Localize("goto_button"),
                            LocalizedStringExtensions.Localize("cancel_button"));

                        dialog.OnYesCallback += () =>
                        {
                            _guiManager
                                .TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen)
                                .Init(MarketType.Support, "blackMarket");
                        };
                    }
                };
            }

            // If headhunting is not active for the clan the dialog becomes a hint; otherwise Yes
            // closes this screen and opens the clan info dialog on its headhunting tab.
            if (consumableDef.IsClanHhConsumable())
            {
                title = LocalizedStringExtensions.Localize("spend_clanhhconsumable_dialog_title");
                text = LocalizedStringExtensions.Localize("spend_clanhhconsumable_dialog_text");

                if (_dataCenter.HeadhuntingModel.IsActive(_logic.Clan) == false)
                {
                    hintMode = true;
                }

                callback = () =>
                {
                    Close();
                    _guiManager.ShowDialog<ClanInfoDialog>().Init(_logic.Clan, currentTab: ClanInfoDialog.Tab.HeadHunting);
                };
            }

            // Ability cards, like the expertise card, send the player back to the heroes tab of
            // this screen.
            if (consumableDef.IsHeroAbilityCard())
            {
                title = LocalizedStringExtensions.Localize("heroes_select_abilities_dialog_title");
                text = LocalizedStringExtensions.Localize("heroes_select_abilities_dialog_text");
                callback = () =>
                {
                    _tabsManager.SelectTab((int)HeroSelectType.Heroes);
                };
            }
            // Ability dice open the workshop on its abilities tab for this def.
            if (consumableDef.IsAbilityDice())
            {
                title = LocalizedStringExtensions.Localize("heroes_select_abilitieDice_dialog_title");
                text = LocalizedStringExtensions.Localize("heroes_select_abilitieDice_dialog_text");
                callback = () =>
                {
                    TransitHandler.GoToWorkshop<ScreenHeroSelect>(_dataCenter, _guiManager, defId, WorkshopDialog.WorkshopTabs.Abilities);
                };
            }
            // Yes is hidden for these, so whichever callback an earlier branch set is never
            // attached.
            if (consumableDef.IsSkillUpgradeConsumable())
            {
                title = LocalizedStringExtensions.Localize("heroes_select_skill_upgrade_consumable_dialog_title");
                text = LocalizedStringExtensions.Localize("heroes_select_skill_upgrade_consumable_dialog_text");
                animationMode = true;
            }
                var dialog = _guiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog(
                title,
                text,
                buttonText,
                LocalizedStringExtensions.Localize("sell_button"));

            if (hintMode)
            {
                dialog.DisableButton(SimpleDialogControlsBlock.ButtonType.Yes);
            }
            else if (animationMode)
            {
                dialog.HideButton(SimpleDialogControlsBlock.ButtonType.Yes);
            }
            else
            {
                dialog.OnYesCallback += callback;
            }

            // No is labelled sell and opens the sell dialog for this consumable; a sale rebuilds
            // the current content through OnRefreshContent.
            dialog.OnNoCallback += () =>
            {
                var sellDialog = _guiManager.ShowDialog<SellConsumableDialog>();
                sellDialog.Init(data);
                sellDialog.Sold += OnRefreshContent;
            };
        }

        /// <summary>
        /// Drops this handler before InitContent adds it back; InitContent then clears and
        /// re-initialises the same content, rebuilding its list.
        /// </summary>
        private void OnRefreshContent()
        {
            if (_content != null)
            {
                _content.Refresh -= OnRefreshContent;
            }
            InitContent(_content);
        }

        private Action<Rambo.Gui.Controllers.Elements.HeroSelectItem, Rambo.Models.HeroModel> _clickDisabledHeroCallback;
        [SerializeField]
        protected HeroContent _heroesContent;
        [SerializeField]
        protected HeroPartContent _heroPartsContent;
        [SerializeField]
        protected ConsumableContent _consumablesContent;
        [SerializeField]
        private DialogTabsManager _tabsManager;
        [SerializeField]
        private HeroesCounter _heroesCounter;
        /// <summary>
        /// Decides per hero whether its card is disabled; handed to every panel with the action
        /// data.
        /// </summary>
        private Func<HeroData, DisabledHeroCardParams> _heroDisabler;
        private Action _closeCallback;
        private bool _onPrimaryMap;
        /// <summary>
        /// Heroes whose events Init subscribed to, kept so the handlers can be removed again.
        /// </summary>
        private List<Hero> _heroesForChangeWatching = new List<Hero>();
        /// <summary>
        /// Panel built by the last tab handler; null until the first tab is built.
        /// </summary>
        private IScreenHeroSelectContent _content;
        private ListAnimator _animator = new ListAnimator();
        /// <summary>
        /// Tab whose panel was last built; -1 means none, which makes the next tab handler rebuild.
        /// </summary>
        private int _selectedTab = -1;
        private HeroActionData _data;
        private bool _showInfoButton;
        private bool _showFilterButton;
    }
}
