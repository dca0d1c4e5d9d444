/*
 * Runs the abilities panel of a workshop dialog. It fills a scrolling carousel with the player's
 * ability cards, shows a set of ability slots and a result slot, and keeps the action button up to
 * date. Init wires in the collaborators and builds the slots, then fills the carousel and updates
 * the button; later slot changes rebuild the carousel, leaving out cards already placed in slots.
 * Subclasses supply the slot count, the lock message, the cost display, the empty and result
 * states, card click handling and quantity checks. Once an action completes, OnDoneCommon sets
 * flags so that the next removal rebuilds the whole panel and a one-time storage alert is shown
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Data;
using Rambo.Gui.Carousel;
using Rambo.Gui.Data;
using Rambo.Locales;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Also serves as the carousel's item factory through Create, so each card element is built and
    /// wired here.
    /// </summary>
    public abstract class WorkshopDialogContentAbilitiesActionBase : MonoBehaviour, IWorkshopDialogContentAbilitiesAction, ICarouselFactory<WorkshopAbilitiesCardData>, IScrollLockable, IDisposable
    {
        [SerializeField]
        private WorkshopAbilitiesCardElement _elementPrefab;

        [SerializeField]
        private CarouselVerticalScroller _scroller;

        [SerializeField]
        protected GameObject _contentPanel;
        
        [SerializeField]
        protected GameObject _scrollerObject;

        [SerializeField]
        protected GameObject _description;

        [SerializeField]
        protected WorkshopAbilitySlotsController _abilitySlotsController;

        [SerializeField]
        protected Text _costValue;

        [SerializeField]
        protected RectTransform _costContainer;

        [SerializeField]
        protected Tutorial.SpecialButton _actionButton;

        [SerializeField]
        protected Text _notAvailableText;

        [SerializeField]
        private Tutorial.SpecialButton _goToShopButton;

        [SerializeField]
        protected GameObject _rewardReadyGlowEffect;

        [SerializeField]
        protected Text _actionButtonLabel;

        [SerializeField]
        protected Transform _resultContainer;

        [SerializeField]
        protected Text _availableAbilitiesField;

        protected ISharedLogic _logic;
        protected IDataCenter _dataCenter;
        protected IGuiManager _guiManager;
        
        protected LocalizedString _lockMessage;

        /// <summary>
        /// Set only when InitScrollContent is asked to keep its position; IniCarousel uses it and
        /// then clears it back to null.
        /// </summary>
        private int? _scrollItemIndex;

        /// <summary>
        /// Built once from the card prefab in Init and reused by later Init calls.
        /// </summary>
        protected Elements.AbilitiesSlot _result;
        /// <summary>
        /// Readonly list that InitScrollContent clears and refills in place; the carousel is
        /// initialized with this same list instance.
        /// </summary>
        protected readonly List<WorkshopAbilitiesCardData> _carouselData = new List<WorkshopAbilitiesCardData>();

        /// <summary>
        /// Set by OnDoneCommon and cleared by Reinit, or by InitScrollContent when it finds cards;
        /// while set, removing a slot item rebuilds the whole panel instead.
        /// </summary>
        protected bool _onDoneReinitPending;

        /// <summary>
        /// One-shot flag: ShowTransferNotificationIfNeed shows the alert once and then resets it.
        /// </summary>
        protected bool _needToShowTransferNotification;

        private ButtonHelpTooltip _resultTooltip;

        private Carousel<WorkshopAbilitiesCardData> _carousel;

        protected abstract int GetSlotCount();

        protected abstract LocalizedString GetActionLockMessage();

        protected abstract void InitCost();

        protected abstract void InitEmpty();

        protected abstract void InitResult();

        protected abstract void HandleAbilitiesCardActionClicked(WorkshopAbilitiesCardElement cardElement);

        /// <summary>
        /// Returning false marks the card as not enough, which also moves it down in
        /// SortCarouselData.
        /// </summary>
        protected abstract bool CheckQuantity(KeyValuePair<int, int> levelQuantityPair, string defId);

        /// <summary>
        /// When true, cards whose level differs from the slot controller's filter level get a
        /// filter reason key, and cards are flagged as locked unless a free slot is selected.
        /// </summary>
        protected virtual bool ApplyFilter
        {
            get { return true; }
        }

        /// <summary>
        /// When true, cards at the last level index of their definition are marked as maxed and
        /// sorted after the others.
        /// </summary>
        protected virtual bool CheckMaxLevel
        {
            get { return false; }
        }

        /// <summary>
        /// Order matters here: the result element must exist before its tooltip is read, and slots
        /// must be created before InitScrollContent, because the counts of inserted cards come from
        /// the slot controller.
        /// </summary>
        public virtual void Init(ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter)
        {
            _logic = logic;
            _guiManager = guiManager;
            _dataCenter = dataCenter;

            gameObject.SetActive(true);

            _description.gameObject.SetActive(true);
            _contentPanel.SetActive(true);
            _scrollerObject.SetActive(true);

            if (_result == null)
            {
                _result = _elementPrefab.gameObject.InstantiateInParent<Elements.AbilitiesSlot>(_resultContainer, false);

                var tooltip = _result.GetComponent<ButtonHelpTooltip>();
                if (tooltip != null)
                {
                    // Existing handlers are dropped so that tooltip creation on the result slot
                    // goes to OnSlotClicked with the result slot as the clicked slot.
                    tooltip.Unsubscribe();
                    tooltip.OnTooltipCreated += (helptooltip) =>
                    {
                        OnSlotClicked(_result, helptooltip);
                    };
                }
            }
            _resultTooltip = _result.GetComponent<ButtonHelpTooltip>();
            // The result tooltip stays disabled until OnDoneCommon enables it.
            _resultTooltip.enabled = false;
 
            _abilitySlotsController.Init(_logic);
            _abilitySlotsController.CreateSlots(GetSlotCount(), true);
            _abilitySlotsController.TooltipCreated += OnSlotClicked;
            // Direct clicks on an empty slot only show a hint; clicks on filled slots are handled
            // through the tooltip path.
            _abilitySlotsController.SlotDirectClicked += delegate(Elements.AbilitiesSlot slot)
            {
                if (slot.SlotItem == null)
                {
                    _guiManager.ShowAlert("workshop_abilities_empty_slot_hint".Localize());
                }
            };

            InitScrollContent();
            InitAvailableAbilityDice();
            UpdateActionButton();
        }

        /// <summary>
        /// Shows the player's count of the ability dice consumable; a missing dictionary or key
        /// leaves the count at 0.
        /// </summary>
        protected void InitAvailableAbilityDice()
        {
            var amount = 0;
            if (_logic.Data.self.heroBoostConsumables != null)
            {
                _logic.Data.self.heroBoostConsumables.TryGetValue(_logic.Queries.GetAbilityDiceDefId(), out amount);
            }

            _availableAbilitiesField.text = Formatter.SplitNumber(amount);
        }

        /// <summary>
        /// The scroller is reset before the panel objects are deactivated, and any pending storage
        /// alert is shown on the way out.
        /// </summary>
        public virtual void Hide()
        {
            if (_carousel != null)
            {
                _carousel.ResetScroller();
            }

            _description.gameObject.SetActive(false);
            _contentPanel.SetActive(false);
            _scrollerObject.SetActive(false);

            gameObject.SetActive(false);

            ShowTransferNotificationIfNeed();
        }

        /// <summary>
        /// Asks for confirmation; on yes it closes the workshop dialog and opens the premium market
        /// at the transform material chest.
        /// </summary>
        private void OnGoToShopButtonClicked()
        {
            var dialog = _guiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog
                (
                    "workshop_skills_no_cards_available_goto_shop_title".Localize(),
                    "workshop_skills_no_cards_available_goto_shop_desc".Localize(),
                    "goto_button".Localize(),
                    "cancel_button".Localize()
                );

            dialog.OnYesCallback += () =>
            {
                _guiManager.Close<WorkshopDialog>();
                _guiManager.ShowScreen<ScreenPlayerMarket>()
                           .Init(MarketType.Premium, _logic.Defs.workshopAbilitiesUpgradeSettings.transformMaterialChestId);
            };
        }

        /// <summary>
        /// A non-null lock message selects InitEmpty and null selects InitResult; the message stays
        /// in _lockMessage for the subclasses to use.
        /// </summary>
        protected virtual void UpdateActionButton()
        {
            ShowTransferNotificationIfNeed();
            
            InitCost();
            _resultTooltip.enabled = false;

            _lockMessage = GetActionLockMessage();
            if (_lockMessage != null)
            {
                InitEmpty();
            }
            else
            {
                InitResult();
            }
        }

        /// <summary>
        /// Called by subclasses after their action completes: it clears all slots, shows the
        /// result, and turns on the glow, the desaturated button and the result tooltip. Tapping
        /// the result later leads to OnRemoveClicked, which then calls Reinit.
        /// </summary>
        protected void OnDoneCommon()
        {
            _abilitySlotsController.RemoveAllItemsFromSlots(true, true);
            _result.gameObject.SetActive(true);
            _onDoneReinitPending = true;
            _needToShowTransferNotification = true;

            GuiEffect.DesaturateEnable(true, _actionButton.gameObject, this);
            _rewardReadyGlowEffect.gameObject.SetActive(true);
            _costContainer.gameObject.SetActive(false);
            _lockMessage = GetActionLockMessage();
            InitAvailableAbilityDice();
            _result.GetComponent<ButtonHelpTooltip>().enabled = true;
        }

        /// <summary>
        /// Rebuilds the carousel from the player's owned cards, keyed by definition id and then by
        /// level with a quantity. Counts already inserted in slots are subtracted: with 3 owned at
        /// level 2 and 1 inserted, the entry shows 2; with 3 owned and 3 inserted, no entry is
        /// added.
        /// </summary>
        protected void InitScrollContent(bool keepPosition = false, HeroAbilitySlotTransitData heroAbilitySlotTransitData = null)
        {
            if (keepPosition && _carousel != null)
            {
                // The first visible index is captured before clearing, so that IniCarousel can
                // restore the scroll position.
                _scrollItemIndex = _carousel.GetFirstIndex();
            }

            ClearScroll();
            Dictionary<string, Dictionary<int, int>> insertedAbilitiesCards = _abilitySlotsController.GetInsertedAbilitiesCards();
            
            if (_logic.Data.self.heroAbilityCards != null)
            {
                foreach (var defId in _logic.Data.self.heroAbilityCards.Keys)
                {
                    foreach (var levelQuantityPair in _logic.Data.self.heroAbilityCards[defId])
                    {
                        // With a levels array of length 5, levels 4 and above count as maxed.
                        var markMaxLevel = CheckMaxLevel && levelQuantityPair.Key >= _logic.Defs.heroAbilityCards[defId].levels.Length - 1;
                        // A card gets the filter reason key only when filtering applies and its
                        // level fails CheckLevel; otherwise the key stays null.
                        var localizationKeyForFilterReason = ApplyFilter && !CheckLevel(levelQuantityPair.Key) ? "workshop_skills_filter_level_message" : null;
                        var markAsNotEnough = !CheckQuantity(levelQuantityPair, defId);

                        // Cards with no entry in the slots go to the else branch and show their
                        // full quantity.
                        if (insertedAbilitiesCards.ContainsKey(defId) && insertedAbilitiesCards[defId].ContainsKey(levelQuantityPair.Key))
                        {
                            // Если карточка уже помещена в ячейку, не нужно возвращать её назад пользователю.
                            if (insertedAbilitiesCards[defId][levelQuantityPair.Key] < levelQuantityPair.Value)
                            {
                                // Matching transit data lowers the subtracted amount by one: with
                                // 3 owned, 1 inserted and a matching transit item, the amount
                                // becomes 0 and the entry shows all 3.
                                var amount = insertedAbilitiesCards[defId][levelQuantityPair.Key];
                                // Бывают случаи, когда мы ставим предмет в ячейку и потом обратно. Необходимо вернуть его в список.
                                if (heroAbilitySlotTransitData != null && heroAbilitySlotTransitData.AbilityItem.DefId == defId && heroAbilitySlotTransitData.AbilityItem.Level == levelQuantityPair.Key)
                                {
                                    amount--;
                                }

                                _carouselData.Add(new WorkshopAbilitiesCardData(defId,
                                                                                levelQuantityPair.Key,
                                                                                levelQuantityPair.Value - amount,
                                                                                _logic.Defs.heroAbilityCards[defId].abilityType,
                                                                                _logic,
                                                                                markMaxLevel,
                                                                                markAsNotEnough,
                                                                                !_abilitySlotsController.FreeSlotSelected && ApplyFilter,
                                                                                localizationKeyForFilterReason));
                            }
                        }
                        else
                        {
                            _carouselData.Add(new WorkshopAbilitiesCardData(defId,
                                                                            levelQuantityPair.Key,
                                                                            levelQuantityPair.Value,
                                                                            _logic.Defs.heroAbilityCards[defId].abilityType,
                                                                            _logic,
                                                                            markMaxLevel,
                                                                            markAsNotEnough,
                                                                            !_abilitySlotsController.FreeSlotSelected && ApplyFilter,
                                                                            localizationKeyForFilterReason));
                        }
                    }
                }
            } 

            // With no cards, the empty state with the shop button is shown and
            // _onDoneReinitPending is left unchanged.
            if (_carouselData.Count <= 0)
            {
                InitEmptyScrollContent();
            }
            else
            {
                SortCarouselData();
                
                IniCarousel();
                _onDoneReinitPending = false;
            }
        }

        /// <summary>
        /// A filter level of -1 lets every level through.
        /// </summary>
        private bool CheckLevel(int level)
        {
            return _abilitySlotsController.FilterLevel == -1 || level == _abilitySlotsController.FilterLevel;
        }

        /// <summary>
        /// Only acts for a workshop ability tooltip over a filled slot; its action button removes
        /// the item and closes the tooltip.
        /// </summary>
        protected virtual void OnSlotClicked(Elements.AbilitiesSlot slot, global::HelpTooltipContentBase tooltip)
        {
            var workshopTooltip = tooltip as Heroes.Info.WorkshopAbilityTooltip;
            if (workshopTooltip != null && slot.SlotItem != null)
            {
                workshopTooltip.Init(_logic, slot.SlotItem.Level, slot.SlotItem.DefId, LocaleDictionary.WorkshopLocale.WorkshopAbilitiesRemove.Key, false);
                workshopTooltip.ActionClicked += () =>
                {
                    OnRemoveClicked(slot);
                    tooltip.Close();
                };
            }
        }

        protected virtual void ShowTransferNotificationIfNeed()
        {
            if (_needToShowTransferNotification)
            {
                _guiManager.ShowAlert(LocaleDictionary.WorkshopLocale.AbilitiesTransferedIntoStorage.Value);
                _needToShowTransferNotification = false;
            }
        }

        /// <summary>
        /// After a completed action, any removal rebuilds the panel through Reinit instead of
        /// removing a single item. Otherwise the item is removed, then the button and the carousel
        /// are refreshed while the scroll position is kept.
        /// </summary>
        protected virtual void OnRemoveClicked(Elements.AbilitiesSlot slot)
        {
            if (_onDoneReinitPending)
            {
                Reinit();
                return;
            }

            if (slot != null && slot.SlotItem != null)
            {
                var tooltip = slot.GetComponent<ButtonHelpTooltip>();
                if (tooltip != null)
                {
                    tooltip.enabled = false;
                }

                slot.RemoveItem(true);
                UpdateActionButton();
                InitScrollContent(true);
            }
        }

        /// <summary>
        /// Sort order: when CheckMaxLevel is true, unmaxed cards come before maxed ones. Among
        /// cards with no filter key, enough comes before not enough, unfiltered cards come before
        /// filtered ones, and any other pair falls back to the cards' own CompareTo. For example,
        /// if a has a filter key and b does not, the result is 1 and a is placed after b.
        /// </summary>
        private void SortCarouselData()
        {
			_carouselData.Sort(delegate(WorkshopAbilitiesCardData a, WorkshopAbilitiesCardData b)
            {
                if ((CheckMaxLevel && a.MaxLevelReached && !(b.MaxLevelReached))
                    || (!(b.MaxLevelReached) && a.MarkedAsNotEnough && !(b.MarkedAsNotEnough) && b.LockedByFilterReasonKey == null && a.LockedByFilterReasonKey == null) 
                    || (a.LockedByFilterReasonKey != null && b.LockedByFilterReasonKey == null))
                {
                    return 1;
                }
                else if ((CheckMaxLevel && (!(a.MaxLevelReached)) && b.MaxLevelReached) 
                    || (!(a.MaxLevelReached) && (!(a.MarkedAsNotEnough)) && b.MarkedAsNotEnough && b.LockedByFilterReasonKey == null && a.LockedByFilterReasonKey == null) 
                    || (a.LockedByFilterReasonKey == null && b.LockedByFilterReasonKey != null))
                {
                    return -1;
                }
                else
                {
                    return a.CompareTo(b);
                }
            });

        }

        /// <summary>
        /// The carousel is created once with this class as its factory and cleared on later calls.
        /// </summary>
        protected void IniCarousel()
        {
            _notAvailableText.gameObject.SetActive(false);
            _scroller.Clear();
            if (_carousel == null)
            {
                _carousel = new Carousel<WorkshopAbilitiesCardData>(_scroller, this);
            }
            else
            {
                _carousel.Clear();
            }

            Action initedAction = null;
            if (_scrollItemIndex != null)
            {
                // The anchored position is captured now and restored in the callback after Init
                // rebuilds the items; without a pending index the scroller is reset to its start.
                var scrollerPos = _scroller.Content.anchoredPosition;
                initedAction = () =>
                {
                    _scroller.Content.anchoredPosition = scrollerPos;
                };
            }
            else
            {
                _carousel.ResetScroller();
            }

            _carousel.Init(_carouselData, initedAction, _scrollItemIndex);
            // Cleared so that the next rebuild resets the scroll unless keepPosition is requested
            // again.
            _scrollItemIndex = null;
        }

        /// <summary>
        /// Shows any pending alert, drops the carousel, and disposes the slot controller before
        /// unhooking its tooltip event.
        /// </summary>
        public void Dispose()
        {
            ShowTransferNotificationIfNeed();

            ClearScroll();
            _carousel = null;

            _abilitySlotsController.Dispose();
            _abilitySlotsController.TooltipCreated -= OnSlotClicked;
        }

        /// <summary>
        /// The pending flag is cleared first so that the following InitScrollContent and removals
        /// behave normally again.
        /// </summary>
        protected virtual void Reinit()
        {
            _onDoneReinitPending = false;

            // Slots are recreated with false here, while Init passes true.
            _abilitySlotsController.CreateSlots(GetSlotCount(), false);

            UpdateActionButton();
            InitScrollContent(true);
        }
        #region ICarouselFactory

        /// <summary>
        /// Each new card element sends its action clicks to the subclass handler.
        /// </summary>
        public ICarouselItem<WorkshopAbilitiesCardData> Create(RectTransform parent)
        {
            var element = _elementPrefab.gameObject.InstantiateInParent<WorkshopAbilitiesCardElement>(parent, false);
            element.ActionClicked += HandleAbilitiesCardActionClicked;
            element.SetCommonEnvironment(_logic);
            element.DirectClick += delegate(Elements.AbilitiesSlot slot)
            {
                if(element == null || element.Data == null)
                    return;
                
                // Clicking a filtered card only explains why it is locked; the key is localized at
                // click time.
                if (element.Data.LockedByFilterReasonKey != null)
                {
                    _guiManager.ShowAlert(element.Data.LockedByFilterReasonKey.Localize());
                }

                if (_onDoneReinitPending)
                {
                    // After a completed action, the card's action is disabled while all slots are
                    // filled.
                    element.Data.ActionDisabled = _abilitySlotsController.AllSlotsFilled;
                }
            };
            return element;
        }

        /// <summary>
        /// Also turns off the reward glow, so every rebuild hides it until OnDoneCommon turns it on
        /// again.
        /// </summary>
        protected void ClearScroll()
        {
            _rewardReadyGlowEffect.SetActive(false);

            if (_carouselData != null)
            {
                _carouselData.Clear();
            }
            if (_carousel != null)
            {
                _carousel.Clear();
            }

        }

        #endregion

        /// <summary>
        /// Locks the scroll by disabling the scroller component itself.
        /// </summary>
        public void LockScroll(bool locked)
        {
            _scroller.enabled = !locked;
        }

        protected void InitEmptyScrollContent()
        {
            _notAvailableText.gameObject.SetActive(true);
            _goToShopButton.gameObject.SetActive(true);
            // Old listeners are removed so that repeated calls don't stack handlers on the shop
            // button.
            _goToShopButton.onClick.RemoveAllListeners();
            _goToShopButton.onClick.AddListener(OnGoToShopButtonClicked);
        }

        protected void ShowNotEnoughMaterialsDialog(KeyValuePair<string, int> cost)
        {
            var msgDialog = _guiManager.ShowDialog<SimpleDialog>();
            msgDialog.InitYesNoDialog("not_enough_resources_title".Localize(),
                                      LocaleDictionary.WorkshopLocale.AbilitiesNotEnoughMaterialsMessage.Value,
                                      "goto_button".Localize(),
                                      "cancel_button".Localize());
            // Shows the shortfall rather than the full cost: with a cost of 10 and 4 owned, 6 is
            // displayed; if the resource is missing from the consumables, the full 10 is shown.
            var value = _logic.Data.self.heroBoostConsumables != null && _logic.Data.self.heroBoostConsumables.ContainsKey(cost.Key) ? cost.Value - _logic.Data.self.heroBoostConsumables[cost.Key] : cost.Value;
            msgDialog.InitResView(null, null, new Dictionary<string, int> {{cost.Key, value}});
            msgDialog.OnYesCallback += () =>
            {
                _guiManager.TryGet<WorkshopDialog>().Close();

                var marketScreen = _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen);
                marketScreen.Init(MarketType.Premium);
                marketScreen.ShowItem(_logic.Defs.workshopAbilitiesUpgradeSettings.transformMaterialChestId);
            };
        }

        /// <summary>
        /// Shows the cost with a continue/cancel choice; actionCb runs only when the player
        /// confirms.
        /// </summary>
        protected void ShowConfirmDialog(Dictionary<string, int> cost
                                       , int level
                                       , LocalizedString titleKey
                                       , LocalizedString descKey
                                       , Action actionCb)
        {
            var msgDialog = _guiManager.ShowDialog<SimpleDialog>();
            msgDialog.InitYesNoDialog(titleKey
                                    , descKey
                                    , "continue_button".Localize()
                                    , "cancel_button".Localize());

            msgDialog.InitResView(null, null, cost);
            msgDialog.OnYesCallback += actionCb;
        }
    }
}
