/*
 * Lets the player arrange one hero's ability cards across their slots in a Unity dialog, and only
 * commits the arrangement when asked. Init snapshots what the slots hold into _initialSlotCards,
 * selects a slot and builds a carousel of spare cards. Each later edit changes only the on-screen
 * slots. The spare pool is rebuilt each time as the snapshot plus stored cards minus what the
 * slots now hold. Clicking a slot or card makes it the reference for the ability-set panel, and
 * UpdateBonuses works out and highlights the best rank of that set the player can reach. Back,
 * close and shop navigation pass through TryPromptSave, which offers to save through
 * SetHeroAbilities when the slots differ from the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Data;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes.Info;
using Rambo.Gui.Data;
using Rambo.HeroAbilities;
using Rambo.Tutorial;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui.Carousel;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Heroes
{
    /// <summary>
    /// Serves as the carousel's factory (Create builds each card element) and as its scroll lock
    /// (LockScroll turns the vertical scroller on and off).
    /// </summary>
    [Resource("Gui/Heroes/HeroAbilitySelectionDialog")]
    public class HeroAbilitySelectionDialog : GuiController, ICarouselFactory<WorkshopAbilitiesCardData>, IScrollLockable
    {
        /// <summary>
        /// Every slot read and write in this dialog goes through this controller, by index into the
        /// list from GetSlots.
        /// </summary>
        [SerializeField]
        private HeroAbilitiesSlotsController _slotsController;
        [SerializeField]
        private WorkshopAbilitiesCardElement  _elementPrefab;
        [SerializeField]
        private RectTransform _elementsContainer;
        [SerializeField]
        private GameObject _notAvailableContainer;
        [SerializeField]
        private Text _notAvailableText;
        [SerializeField]
        private CarouselVerticalScroller _scroller;
        [SerializeField]
        private GameObject _noAbilitySetObject;
        [SerializeField]
        private AbilitySetItem _abilitySet;
        [SerializeField]
        private Text _abilitySetBraceText;
        [SerializeField]
        private Text _rerandomTypeCostValue;
        [SerializeField]
        private SpecialButton _removeAbilityButton;
        [SerializeField]
        private SpecialButton _rerandomAbilityButton;
        
        /// <summary>
        /// Created on the first InitScrollContent call and then cleared and reused on later calls.
        /// </summary>
        private Carousel<WorkshopAbilitiesCardData> _carousel;
        /// <summary>
        /// One entry per (defId, level) pair with a positive spare count, sorted, and rebuilt on
        /// every InitScrollContent.
        /// </summary>
        private readonly List<WorkshopAbilitiesCardData> _carouselData = new List<WorkshopAbilitiesCardData>();
        /// <summary>
        /// Elements made by Create. UpdateBonuses walks this list to switch their highlight on and
        /// off.
        /// </summary>
        private readonly List<WorkshopAbilitiesCardElement> _carouselItems = new List<WorkshopAbilitiesCardElement>();
        /// <summary>
        /// Data entries flagged Highlighted by the last UpdateBonuses, kept so the next call can
        /// clear exactly those flags.
        /// </summary>
        private readonly List<WorkshopAbilitiesCardData> _bonusHighlightedData = new List<WorkshopAbilitiesCardData>();
        private WorkshopAbilitiesCardData _lastClickedData;

        public event Action OnBack;
        public event Action OnCloseCallback;

        private int _heroId;
        /// <summary>
        /// Null until Init calls SelectSlot. Several methods read .Value or throw when it is still
        /// null.
        /// </summary>
        private int? _selectedSlot;
        
        /// <summary>
        /// One entry per slot, null for an empty slot, as the slots stood when Init ran. HasChanges
        /// compares against it, and GetInitialAvailableCards adds it back into the card pool.
        /// </summary>
        private List<Pair<string, int>>  _initialSlotCards;
        /// <summary>
        /// First visible carousel index saved by InitScrollContent when it keeps the scroll
        /// position, and reset to null after use.
        /// </summary>
        private int? _scrollItemIndex;
        
        /// <summary>
        /// The slot or card element whose ability drives the set panel in UpdateBonuses.
        /// </summary>
        private AbilitiesSlot _lastClicked;
        /// <summary>
        /// Last slot item whose ability belongs to a set. It lets the panel keep showing that set
        /// after an empty slot is clicked.
        /// </summary>
        private AbilitiesSlot.AbilitiesSlotItem _lastClickedSetItem;

        /// <summary>
        /// Set by Back so that OnClose runs GoBack rather than CloseAll once the save prompt is
        /// settled.
        /// </summary>
        private Action _closeAction;
        
        public void LockScroll(bool locked)
        {
            _scroller.enabled = !locked;
        }        

        /// <summary>
        /// The order matters here. Slots are filled before the snapshot is taken, and the snapshot
        /// is taken before SelectSlot, because SelectSlot builds the carousel and that depends on
        /// the snapshot.
        /// </summary>
        public void Init(int heroId, int slotIdx)
        {
            _heroId = heroId;

            Hero hero = _logic.Data.self.heroes[_heroId];

            //Init slots

            _slotsController.Init(hero, _logic);
            // Each slot's tooltip handler is wired with its index, so opening a tooltip selects
            // that slot.
            List<AbilitiesSlot> slots = _slotsController.GetSlots();
            for (int i = 0; i < slots.Count; i++)
            {
                UpdateSlotTooltip(i, slots[i]);
            }
		
            _initialSlotCards = GetCurrentSlotItems();

            // _selectedSlot is still null at this point, so the equality check in SelectSlot fails
            // and the carousel is built here.
            SelectSlot(slotIdx);
            
            //Init the last clicked ability that will be the one treated as the reference for the ability set and highlighting
            SetLastClickedItem(_slotsController.GetSlot(slotIdx));
            //Init card bonuses and abilityset
            UpdateBonuses();
        }

        /// <summary>
        /// Sends the current slots as two parallel arrays, one of ids and one of levels. An empty
        /// slot is sent as a null id and level 0.
        /// </summary>
        private HeroAbilityBonusData[] GetCurrentBonuses()
        {
            List<Pair<string, int>> items = GetCurrentSlotItems();
            return _logic.Queries.GetAbilitySetBonuses(items.Select(p => p?.Key).ToArray(), items.Select(p => p?.Value ?? 0).ToArray());
        }

        /// <summary>
        /// Returns one entry per slot, in slot order, with null for an empty slot. This is the same
        /// shape as _initialSlotCards.
        /// </summary>
        private List<Pair<string, int>> GetCurrentSlotItems()
        {
            List<Pair<string, int>> slots = new List<Pair<string, int>>();
            List<AbilitiesSlot> abilitySlots = _slotsController.GetSlots();

            foreach (AbilitiesSlot slot in abilitySlots)
            {
                slots.Add(slot.SlotItem != null ? new Pair<string, int>(slot.SlotItem.DefId, slot.SlotItem.Level) : null);
            }

            return slots;
        }
        
        /// <summary>
        /// Returns a fresh defId to (level to count) map that callers can safely decrement.
        /// Example: the snapshot holds card A at level 2 in two slots and storage holds one more A
        /// at level 2, so the map is A:{2:3}.
        /// </summary>
        private Dictionary<string, Dictionary<int, int>> GetInitialAvailableCards()
        {
            Dictionary<string, Dictionary<int, int>> total = new Dictionary<string, Dictionary<int, int>>();

            foreach (Pair<string, int> pair in _initialSlotCards)
            {
                if (pair == null) continue;
                
                if (!total.ContainsKey(pair.Key))
                    total.Add(pair.Key, new Dictionary<int, int>());
                if(!total[pair.Key].ContainsKey(pair.Value))
                    total[pair.Key].Add(pair.Value, 0);
                
                total[pair.Key][pair.Value]++;
            }
			
            //Can't try to access cards we don't have
            if (_logic.Data.self.heroAbilityCards != null)
            {
                // Stored counts are added on top of the snapshot counts. When storage is null,
                // only the cards that were in the slots at open count.
                foreach (string defId in _logic.Data.self.heroAbilityCards.Keys)
                {
                    if (!total.ContainsKey(defId))
                        total.Add(defId, new Dictionary<int, int>());
                    foreach (var kvp in _logic.Data.self.heroAbilityCards[defId])
                    {
                        if (!total[defId].ContainsKey(kvp.Key))
                            total[defId][kvp.Key] = 0;

                        total[defId][kvp.Key] += kvp.Value;
                    }
                }
            }
            
            return total;
        }
        
        /// <summary>
        /// Rebuilds the spare-card list and the carousel. With retainScrollPosition true it
        /// restores the first visible index and the container position; with false it resets the
        /// scroller.
        /// </summary>
        private void InitScrollContent(bool retainScrollPosition)
        {
            if (retainScrollPosition && _carousel != null)
            {
                _scrollItemIndex = _carousel.GetFirstIndex();
            }

            // Captured before Clear and carousel.Clear, so the position can be put back in the
            // init callback.
            var anchorPos = _elementsContainer.anchoredPosition;
            
            Clear();

            Dictionary<string, Dictionary<int, int>> totalCards = GetInitialAvailableCards();
			
            // Cards now in slots are taken out of the pool. Example: with A:{2:3} and one slot
            // holding A at level 2, the pool drops to 2 spare.
            List<Pair<string, int>> slots = GetCurrentSlotItems();
			
            foreach (var slot in slots)
            {
                if(slot == null) continue;
                totalCards[slot.Key][slot.Value]--;
            }

            foreach (string defId in totalCards.Keys)
            {
                HeroAbilityCardDef cardDef = _logic.Defs.heroAbilityCards[defId];
                foreach (var kvp in totalCards[defId])
                {
                    // Levels whose copies are all in slots (count 0) get no carousel entry.
                    if (kvp.Value > 0) _carouselData.Add(new WorkshopAbilitiesCardData(defId, kvp.Key, kvp.Value, cardDef.abilityType, _logic));
                }
            }
		
            // The order comes from WorkshopAbilitiesCardData's own comparison.
            _carouselData.Sort();

            bool notAvalable = _carouselData.Count == 0;
            _notAvailableContainer.SetActive(notAvalable);

            if (notAvalable)
            {
                // An empty pool map means the player owns no cards at all. A non-empty map with no
                // entries means every owned card already sits in a slot.
                bool noCardsAvailable = totalCards.Count == 0;
                _notAvailableText.text = (noCardsAvailable ? "hero_abilities_no_cards_at_all" : "hero_abilities_no_cards_of_type").Localize();
            }

            if (_carousel == null)
            {
                _carousel = new Carousel<WorkshopAbilitiesCardData>(_scroller, this);
            }
            else
            {
                _carousel.Clear();
            }

            if (!retainScrollPosition)
            {
                _carousel.ResetScroller();
            }
            
            // The position restore is passed only when an index is being restored, so a fresh
            // scroll does not get the old offset applied.
            Action init = null;
            if (_scrollItemIndex != null)
            {
                init = () => { _elementsContainer.anchoredPosition = anchorPos; };
            }
            
            _carousel.Init(_carouselData, init, _scrollItemIndex);
            // Cleared so that a later call without retainScrollPosition does not reuse a stale
            // index.
            _scrollItemIndex = null;
        }
        
        private void Clear()
        {
            _carouselItems.Clear();
            _carouselData.Clear();

            if (_carousel != null)
            {
                _carousel.Clear();
            }
        }
        
        /// <summary>
        /// Drops the element and data lists and the carousel's content before the base disposal
        /// runs.
        /// </summary>
        protected override void OnDispose()
        {
            Clear();
            base.OnDispose();
        }

        /// <summary>
        /// Returns early when the same slot is already selected, which avoids rebuilding the
        /// carousel on repeated tooltip opens.
        /// </summary>
        private void SelectSlot(int slotIdx)
        {
            if (_selectedSlot == slotIdx) return;
            _selectedSlot = slotIdx;
            AbilitiesSlot selectedSlot = _selectedSlot != null ? _slotsController.GetSlot(_selectedSlot.Value) : null;
            _slotsController.SetSelected(selectedSlot);
            // Switching slots keeps the scroll position, because the spare pool does not change
            // with the selection.
            InitScrollContent(true);
            UpdateButtons(selectedSlot);
        }
        
        /// <summary>
        /// The remove button is desaturated when the slot is empty, and the re-random button when
        /// the slot is blocked. The cost label shows the value of the first entry in
        /// slotRerandomCost.
        /// </summary>
        private void UpdateButtons(AbilitiesSlot slot)
        {
            if (slot != null)
            {
                GuiEffect.DesaturateEnable(slot.SlotItem == null, _removeAbilityButton.gameObject, this, false, null);
            }

            if (_rerandomTypeCostValue != null)
            {
                _rerandomTypeCostValue.text = _logic.Defs.expertiseSettings.slotRerandomCost.First().Value.ToString();
            }
            GuiEffect.DesaturateEnable(slot.State == AbilitiesSlot.SlotState.Blocked, _rerandomAbilityButton.gameObject, this, false, null);
        }

        /// <summary>
        /// Offers to save first, then closes this dialog and its owner before opening the ability
        /// chest in the market.
        /// </summary>
        public void GoToShop()
        {
            TryPromptSave(() =>
            {
                CloseAll();
                HeroAbilitiesHelper.GotoAbilitiesChestInMarket(_logic, _guiManager);
            });
        }
        
        /// <summary>
        /// Setting _closeAction before Close means OnClose prompts to save and then runs GoBack
        /// instead of CloseAll.
        /// </summary>
        public void Back()
        {
            _closeAction = GoBack;
            Close();
        }

        public void GoBack()
        {
            Close();
            if (OnBack != null) OnBack();
        }

        /// <summary>
        /// Without a stored action, any close (for example from the base controller) falls back to
        /// CloseAll after the save prompt.
        /// </summary>
        protected override void OnClose()
        {
            TryPromptSave(_closeAction ?? CloseAll);
        }
        
        private void CloseAll()
        {
            Close();
            if (OnCloseCallback != null) OnCloseCallback();
        }

        /// <summary>
        /// With no changes the callback runs at once. Otherwise the slot contents are captured now;
        /// Yes saves that captured state and then runs cb, and No runs cb without saving.
        /// </summary>
        private void TryPromptSave(Action cb)
        {
            if (!HasChanges())
            {
                if(cb != null) cb();
                return;
            }
            List<Pair<string, int>> slots = GetCurrentSlotItems();
            var dlg = _guiManager.ShowDialog<SimpleDialog>();
            dlg.InitYesNoDialog("hero_abilities_save_changes_title".Localize(), "hero_abilities_save_changes_desc".Localize(), "yes_button".Localize(), "no_button".Localize());
            dlg.OnYesCallback += () =>
            {
                SetHeroAbilities(slots, cb);
            };
            dlg.OnNoCallback += cb;
        }

        /// <summary>
        /// Runs again for a slot after every change to it. Unsubscribe is called before the handler
        /// is added, and the handler captures this slot and index.
        /// </summary>
        private void UpdateSlotTooltip(int slotIdx, AbilitiesSlot slot)
        {
            var tooltip = slot.GetComponent<ButtonHelpTooltip>();
            tooltip.Unsubscribe();
            tooltip.OnTooltipCreated += (t) =>
            {
                SelectSlot(slotIdx);
                
                ExpertiseSlotTooltip tooltipObj = t as ExpertiseSlotTooltip;
                // The tooltip receives the set bonuses of the whole current arrangement, worked
                // out at the moment it opens.
                tooltipObj.Init(_logic, slotIdx, slot.State, slot.SlotType, slot.SlotItem, GetCurrentBonuses(), true, true);
                if (slot.State == AbilitiesSlot.SlotState.Blocked)
                {
                    // A blocked slot's tooltip gets a go-to button. It closes the tooltip, offers
                    // to save, then closes everything and opens the hero info dialog for this
                    // hero.
                    tooltipObj.InitGreenButton(new ButtonCallbackEntry("go_to".Localize(), () =>
                    {
                        tooltip.Close();
                        TryPromptSave(() =>
                        {
                            // Open hero heroes dialog
                            CloseAll();
                            _guiManager.ShowDialog<InfoHeroDialog>().Init(_heroId, _logic.Data.self.heroes.Values, true, false, null, true);
                        });
                    }), true);
                }

                // The opened slot becomes the set panel reference. SetLastClickedItem ignores
                // empty slots, so an empty slot leaves the previous reference in place.
                SetLastClickedItem(slot);
                UpdateBonuses();
            };
        }

        public void RerandomClicked()
        {
            ChangeSlotType();
        }
        
        /// <summary>
        /// Each element is recorded for highlighting. The tooltip handler reads element.Data when
        /// the tooltip opens, so it reflects whatever data the element shows at that moment.
        /// </summary>
        public ICarouselItem<WorkshopAbilitiesCardData> Create(RectTransform parent)
        {
            var element = _elementPrefab.gameObject.InstantiateInParent<WorkshopAbilitiesCardElement>(parent);
            _carouselItems.Add(element);
            
            element.SetCommonEnvironment(_logic);
            
            ButtonHelpTooltip tooltip = element.GetComponent<ButtonHelpTooltip>();
            
            tooltip.OnTooltipCreated += t =>
            {
                AbilitiesSlot.SlotState state = AbilitiesSlot.SlotState.Filled;

                AbilitiesSlot.SlotAbilityType slotType = AbilitiesSlot.ParseSlotAbilityType(element.Data.SlotType);
                AbilitiesSlot slotItem =  _selectedSlot != null ? _slotsController.GetSlot(_selectedSlot.Value) : null;

                // Insertion is allowed only when the card's ability type matches the selected
                // slot's type and that slot is not blocked. The same flag enables the green
                // button.
                bool validSlotType = slotType == slotItem.SlotType && slotItem.State != AbilitiesSlot.SlotState.Blocked;
                AbilitiesSlot.AbilitiesSlotItem item = new AbilitiesSlot.AbilitiesSlotItem(element.Data.DefId, element.Data.Level);
                
                ExpertiseSlotTooltip tooltipObj = t as ExpertiseSlotTooltip;
                // Index -1 and an empty bonus array are passed because the card is not in any
                // slot.
                tooltipObj.Init(_logic, -1, state, slotType, item, new HeroAbilityBonusData[0], true, true);
                tooltipObj.InitGreenButton(new ButtonCallbackEntry("insert_ability".Localize(),() =>
                {
                    if (validSlotType)
                    {
                        SetAbilityCardInSelectedSlot(element);
                        tooltip.Close();
                    }
                    else
                    {
                        // A blocked slot asks the player to pick another slot; otherwise the alert
                        // says the card type does not fit the slot.
                        _guiManager.ShowAlert(((slotItem.State == AbilitiesSlot.SlotState.Blocked ? "hero_abilities_select_slot_msg" : "abilities_invalid_slot_type_warning")).Localize());
                    }
                }), validSlotType);

                SetLastClickedItem(element);
                UpdateBonuses();
            };
            return element;
        }

        /// <summary>
        /// A null reference or one with no item is ignored, so the previous reference stays. Only
        /// carousel card elements are highlighted and linked to their data; a slot reference clears
        /// _lastClickedData.
        /// </summary>
        private void SetLastClickedItem(AbilitiesSlot element)
        {
            if (element == null || element.SlotItem == null) return;
            
            if (_lastClicked != null)
            {
                if(_lastClickedData != null) _lastClickedData.Highlighted = false;
                _lastClicked.Highlight(false);
            }

            _lastClicked = element;
            _lastClickedData = null;

            if (_lastClicked is WorkshopAbilitiesCardElement)
            {
                _lastClickedData = (_lastClicked as WorkshopAbilitiesCardElement).Data;
                _lastClickedData.Highlighted = true;
                if (_lastClicked.SlotItem != null)
                {
                    _lastClicked.Highlight(true);
                }
            }
        }

        /// <summary>
        /// With no slot selected, the card goes to the first empty slot of its type. If there is
        /// none, the player is asked to pick a slot.
        /// </summary>
        private void SetAbilityCardInSelectedSlot(WorkshopAbilitiesCardElement card)
        {
            if (_selectedSlot == null)
            {
                List<AbilitiesSlot> slots = _slotsController.GetSlots();
                AbilitiesSlot selectedSlot = slots.Find(s => s.State == AbilitiesSlot.SlotState.Empty && s.SlotType == card.SlotType);
                
                if (selectedSlot == null)
                {
                    ShowSelectSlotMessage();
                    return;
                }

                int slotIdx = slots.IndexOf(selectedSlot);
                SetAbilityCardInSlot(slotIdx, card);
            }
            else
            {
                SetAbilityCardInSlot(_selectedSlot.Value, card);
            }
        }

        /// <summary>
        /// Does nothing for a blocked slot or when the slot already holds the same card at the same
        /// level. After filling the slot, the carousel is rebuilt so the card leaves the pool, then
        /// the reference, bonuses and buttons are refreshed.
        /// </summary>
        private void SetAbilityCardInSlot(int slotIdx, WorkshopAbilitiesCardElement card)
        {
            AbilitiesSlot slot = _slotsController.GetSlot(slotIdx);
			
            if (slot.State == AbilitiesSlot.SlotState.Blocked || slot.SlotItem != null && slot.SlotItem.DefId == card.Data.DefId && slot.SlotItem.Level == card.Data.Level)
                return;

            slot.Init(_logic, card.Data.DefId ,card.Data.Level);
            UpdateSlotTooltip(slotIdx, slot);
            InitScrollContent(true);
            SetLastClickedItem(slot);
            UpdateBonuses();
            UpdateButtons(slot);
        }

        /// <summary>
        /// Throws if no slot is selected. An empty slot gets an alert instead of a removal.
        /// </summary>
        public void RemoveAbility()
        {
            int selectedSlot = _selectedSlot.Value;
            AbilitiesSlot slot = _slotsController.GetSlot(selectedSlot);
            
            if (slot.SlotItem == null)
            {
                _guiManager.ShowAlert("hero_abilities_select_filled_slot_msg".Localize());
                return;
            }
            
            RemoveSlotItemAndReinit();
        }

        /// <summary>
        /// After the type-change dialog confirms, the slot's snapshot entry is cleared and the slot
        /// is emptied, which keeps its old card in the pool.
        /// </summary>
        public void ChangeSlotType()
        {
            if(_selectedSlot == null) throw new Exception("Slot must be selected");
            
            AbilitiesSlot slot = _slotsController.GetSlot(_selectedSlot.Value);
			
            if (slot.State == AbilitiesSlot.SlotState.Blocked)
            {
                _guiManager.ShowAlert("hero_abilities_select_slot_msg".Localize());
                return;
            }

            // The index is copied so the callback still uses this slot if the selection changes
            // before the dialog confirms.
            int slotIdx = _selectedSlot.Value; //Store for closure
            
            HeroAbilitiesHelper.ShowChangeSlotTypeDialog(_logic, _guiManager, _heroId, _selectedSlot.Value, ()=>
            {
                _initialSlotCards[slotIdx] = null; //Since the slot changes, here we mark this item as inexistent in order to export it properly to Storage when the inventory is saved
                RemoveSlotItemAndReinit();
            });
        }
        
        /// <summary>
        /// Clears the selected slot and re-inits it as Empty, using the slot type stored in the
        /// hero's data rather than the on-screen slot. The scroll is reset because the removed card
        /// goes back into the pool.
        /// </summary>
        private void RemoveSlotItemAndReinit()
        {
            if(_selectedSlot == null) throw new Exception("Slot must be selected");
            
            int selectedSlot = _selectedSlot.Value;
            SlotAbilityItem selectedSlotItem = _logic.Data.self.heroes[_heroId].abilitySlots[selectedSlot];
            
            AbilitiesSlot slot = _slotsController.GetSlot(selectedSlot);
            if (slot.SlotItem != null)
            {
                // The transfer alert is shown only when the slot actually held a card.
                _guiManager.ShowAlert("abilities_transfered_into_storage".Localize());
            }
            slot.RemoveItem(false);
            slot.Init(_logic, selectedSlotItem.type, AbilitiesSlot.SlotState.Empty.ToString());
            
            UpdateSlotTooltip(selectedSlot, slot);
            
            InitScrollContent(false);
            UpdateBonuses();
            UpdateButtons(slot);
        }
        
        /// <summary>
        /// Saves and then goes back when the slots differ from the snapshot; otherwise it just goes
        /// back.
        /// </summary>
        public void ApplyChanges()
        {
            if (HasChanges())
            {
                SetHeroAbilities(GetCurrentSlotItems(), GoBack);
            }
            else
            {
                GoBack();
            }
        }

        /// <summary>
        /// Sends parallel id and level arrays, with null and 0 for empty slots. The save warning
        /// and cb run only in the command's completion callback.
        /// </summary>
        private void SetHeroAbilities(IEnumerable<Pair<string, int>> slots, Action cb)
        {
            List<string> slotIds = new List<string>();
            List<int> slotLevels = new List<int>();
            
            foreach (var slot in slots)
            {
                slotIds.Add(slot!=null ? slot.Key: null);
                slotLevels.Add(slot != null ? slot.Value : 0);
            }

            _logic.Commands.SetHeroAbilitiesInSlots(_heroId, slotIds.ToArray(), slotLevels.ToArray(), () =>
            {
                _guiManager.ShowWarning("hero_abilities_changes_saved".Localize(), -1f);
                cb();
            });
        }

        /// <summary>
        /// Greedy match: each card needed for the rank claims the first unclaimed, unblocked slot
        /// of its type. Example: two needed cards of the same type and one slot of that type give a
        /// set of size 1. UpdateBonuses treats a count below the number of needed cards as slots
        /// missing.
        /// </summary>
        private HashSet<int> GetValidIndxsForBonus(string defId, int rank)
        {
            HashSet<int> validSlots = new HashSet<int>();
            List<AbilitiesSlot> slots = _slotsController.GetSlots();
            HeroAbilityData[] neededCards = _logic.Queries.GetAbilitiesForBonus(defId, rank);
            
            foreach (HeroAbilityData card in neededCards)
            {
                HeroAbilityCardDef cardDef = _logic.Defs.heroAbilityCards[card.id];
                for (int i = 0; i < slots.Count; i++)
                {
                    if (!validSlots.Contains(i))
                    {
                        if (cardDef.abilityType == slots[i].SlotType.ToString() && slots[i].State!=AbilitiesSlot.SlotState.Blocked)
                        {
                            validSlots.Add(i);
                            break;
                        }
                    }
                }
            }
            return validSlots;
        }

        /// <summary>
        /// Passed to the set panel as its insert-whole-set callback. It plans which owned cards to
        /// use, places them into matching slots, then rebuilds the carousel with a reset scroll.
        /// </summary>
        private void InsertBonus(string bonusId, int rank)
        {
            // Each set card takes the lowest owned level at or above the rank's card level that
            // still has a free copy. The pool is decremented, so two copies of the same card do not
            // share one card.
            HeroAbilityData[] abilitiesForBonus = _logic.Queries.GetAbilitiesForBonus(bonusId, rank);
            Dictionary<string, Dictionary<int, int>> allAvailableItems = GetInitialAvailableCards(); //Maps defid -> (level -> amount)
            
            List<string> cardsDefIds = new List<string>();
            List<int> cardsLevels = new List<int>();
            

            // The upper bound of the level search is the levels length of the first card
            // definition. Example: a badge at level 1 with 3 levels tries levels 1 and then 2.
            int cardsOfSetLevels = _logic.Defs.heroAbilityCards.Values.First().levels.Length;
            
            foreach (HeroAbilityData badge in abilitiesForBonus)
            {
                for (int i = badge.level; i < cardsOfSetLevels; i++)
                {
                    // A card with no copy at or above the needed level adds nothing to the plan,
                    // so the set is inserted only partly.
                    if (allAvailableItems[badge.id].ContainsKey(i) && allAvailableItems[badge.id][i] > 0)
                    {
                        cardsDefIds.Add(badge.id);
                        cardsLevels.Add(i);
                        allAvailableItems[badge.id][i]--;
                        break;
                    }
                }
            }
            
            // Each slot takes at most one card. A card already sitting in a slot is only crossed
            // off, and the first card matching the slot's type that sits in no slot is placed
            // there, unless the slot is blocked. Cards left over have no slot of their type.
            foreach (AbilitiesSlot slot in _slotsController.GetSlots())
            {
                for (int i = 0; i < cardsDefIds.Count; i++)
                {
                    string defId = cardsDefIds[i];
                    
                    string abilityType = _logic.Defs.heroAbilityCards[defId].abilityType;
                    bool existsInSlot = slot.SlotItem != null && slot.SlotItem.DefId == defId &&
                                        slot.SlotItem.Level == cardsLevels[i];
                    
                    // Removing the planned entry and breaking at once keeps the loop index valid
                    // and limits each slot to one card.
                    if (existsInSlot)
                    {
                        cardsDefIds.RemoveAt(i);
                        cardsLevels.RemoveAt(i);
                        break;
                    }
                    // The Any check keeps a planned card out of this slot when the same card at
                    // the same level already sits in another slot.
                    if (abilityType == slot.SlotType.ToString() && slot.State != AbilitiesSlot.SlotState.Blocked &&
                        !_slotsController.GetSlots().Any(s => s.SlotItem != null && s.SlotItem.DefId == defId &&
                                                              s.SlotItem.Level == cardsLevels[i]))
                    {
                        slot.Init(_logic, cardsDefIds[i], cardsLevels[i]);
                        cardsDefIds.RemoveAt(i);
                        cardsLevels.RemoveAt(i);
                        break;
                    }
                }
            }
            _guiManager.ShowAlert("abilities_insert_set_done".Localize());
            InitScrollContent(false);
        }
        
        /// <summary>
        /// First undoes the previous run's highlights on data, on elements and on all slots, so
        /// only the current set ends up highlighted.
        /// </summary>
        private void UpdateBonuses()
        {
            //Reset highlighting for any found set item
            foreach (WorkshopAbilitiesCardData card in _bonusHighlightedData)
            {
                card.Highlighted = false;
            }
            List<AbilitiesSlot> slots = _slotsController.GetSlots();
            foreach (WorkshopAbilitiesCardElement carouselItem in _carouselItems)
            {
                if (_bonusHighlightedData.Contains(carouselItem.Data))
                {
                    carouselItem.Highlight(false);
                }
            }

            foreach (AbilitiesSlot slotItem in slots)
            {
                slotItem.Highlight(false);
            }

            _bonusHighlightedData.Clear();
            //Update bonuses
            string bonusId;
            // The reference's set is used when it has an item that belongs to a set. Otherwise the
            // remembered set item is tried.
            if (_lastClicked == null || _lastClicked.SlotItem == null || (bonusId=_logic.Queries.GetBonusForAbility(_lastClicked.SlotItem.DefId))==null)
            {
                if (_lastClicked != null && _lastClicked.SlotItem != null || _lastClickedSetItem == null) //If we clicked an existing empty slot only we do nothing
                {
                    _lastClickedSetItem = null;
                    _noAbilitySetObject.gameObject.SetActive(true);
                    _abilitySet.gameObject.SetActive(false);
                    return;
                }

                // Reached only when the reference is an empty slot and a set item is remembered,
                // so the panel keeps its last set.
                bonusId = _logic.Queries.GetBonusForAbility(_lastClickedSetItem.DefId);
            }
            else
            {
                _lastClickedSetItem = _lastClicked.SlotItem;
            }
            

            HashSet<int> validSlotsIndxs = null;
            HeroAbilitySetBonusLevelDef[] bonuses = _logic.Defs.heroAbilitySetBonuses[bonusId].ranks;
            int bestPossibleRank = -1;
            
            // Each rank is checked against a fresh pool, and a card found for one badge is used up
            // for that rank only. The loop stops at the first rank that cannot be filled, so
            // bestPossibleRank is the highest rank that can be filled in a row from rank 0.
            for (int i = 0; i < bonuses.Length; i++)
            {
                HeroAbilityData[] cardsForBonus = _logic.Queries.GetAbilitiesForBonus(bonusId, i);
                bool hasBonus = true;

                Dictionary<string, Dictionary<int, int>> totalCards = GetInitialAvailableCards();//Maps defid -> (level -> amount)
                foreach (HeroAbilityData card in cardsForBonus)
                {
                    //We don't have enough cards even of different levels to provide all cards of this set
                    if (!totalCards.ContainsKey(card.id) ||
                        !totalCards[card.id].Keys.ToList().Any(lvl => lvl >= card.level && totalCards[card.id][lvl] > 0))
                    {
                        hasBonus = false;
                        break;
                    }

                    //Decrement one of the cards that we found
                    int firstValidLevel = totalCards[card.id].Keys.ToList().First(lvl => lvl >= card.level && totalCards[card.id][lvl] > 0);

                    totalCards[card.id][firstValidLevel]--;
                }
                    
                //We don't have enough cards for this rank so no higher rank is checked
                if (!hasBonus)
                {
                    break;
                }
                
                //We got this far so it means we managed to possess all badges for this bonus
                bestPossibleRank = i;
            }
            
            //If none validated, fall back to the highest rank the last clicked item's level allows
            if (bestPossibleRank == -1)
            {
                // Example: ranks with abilitiesLevel 0, 2 and 4 and a remembered item at level 3
                // give rank 1.
                bestPossibleRank = 0;
                for (int i = 1; i < bonuses.Length; i++)
                {
                    if (bonuses[i].abilitiesLevel > _lastClickedSetItem.Level)
                        break;
                    bestPossibleRank = i;
                }
            }
            
            // Counts the slots that can host the chosen rank's cards, and the count decides
            // whether postInsertionCb is set.
            validSlotsIndxs = GetValidIndxsForBonus(bonusId, bestPossibleRank);
            List<string> badgesForBonus = _logic.Queries.GetAbilitiesForBonus(bonusId, bestPossibleRank).Select(kvp => kvp.id).Distinct().ToList();
            
            // Visible elements are highlighted directly, while data entries are flagged and
            // recorded so elements that appear later show the flag and the next call can clear it.
            foreach (WorkshopAbilitiesCardElement carouselItem in _carouselItems)
            {
                if (carouselItem.Data == null || !badgesForBonus.Contains(carouselItem.Data.DefId)) continue;
                carouselItem.Highlight(true);
            }

            foreach (WorkshopAbilitiesCardData card in _carouselData)
            {
                if (!badgesForBonus.Contains(card.DefId)) continue;
                card.Highlighted = true;
                _bonusHighlightedData.Add(card);
            }
            
            HeroAbilityData[] highestBonusAbilities = _logic.Queries.GetAbilitiesForBonus(bonusId, bestPossibleRank);
            
            _noAbilitySetObject.gameObject.SetActive(false);
            _abilitySet.gameObject.SetActive(true);
            
            // Only when fewer slots fit than the rank needs, the callback highlights the slots
            // that cannot host a set card and warns about slot types.
            Action postInsertionCb = validSlotsIndxs.Count < highestBonusAbilities.Length ? () =>
            {
                for (int i = 0; i < slots.Count; i++)
                {
                    slots[i].Highlight(!validSlotsIndxs.Contains(i));
                }
                _guiManager.ShowAlert("abilities_insert_all_set_invalid_slot_type_warning".Localize());
            } : null;

            // Reads .Value with no null check, so this relies on a slot having been selected, as
            // Init does.
            AbilitiesSlot selectedSlot = _slotsController.GetSlot(_selectedSlot.Value);
            
            // The pool passed to the panel is a fresh copy. InsertBonus and InsertAbility are its
            // callbacks for inserting the whole set or one card.
            _abilitySet.Init(_logic, _guiManager, bonusId, bestPossibleRank, GetInitialAvailableCards(), InsertBonus, InsertAbility, postInsertionCb, selectedSlot);

            int maxlevel = bonuses[bonuses.Length - 1].abilitiesLevel;
            int rank = bonuses[bestPossibleRank].abilitiesLevel;
            
            // Shows a range when the chosen rank is below the top rank. Example: levels 1 and 4
            // give ToRoman(2) and ToRoman(5) joined by a hyphen, and equal levels give a single
            // numeral.
            _abilitySetBraceText.text = maxlevel != rank ? $"{Formatter.ToRoman(rank + 1)}-{Formatter.ToRoman(maxlevel + 1)}" : $"{Formatter.ToRoman(rank + 1)}";
        }

        /// <summary>
        /// Panel callback for a single card: it fills the selected slot with defId at level rank
        /// when the type fits and the slot is not blocked, rebuilds the carousel with a reset
        /// scroll and refreshes the buttons.
        /// </summary>
        private void InsertAbility(string defId, int rank)
        {
            if(_selectedSlot == null) throw new Exception("Slot must be selected");
            
            string abilityType = _logic.Defs.heroAbilityCards[defId].abilityType;
            int slot = _selectedSlot.Value;
            AbilitiesSlot slotItem = _slotsController.GetSlot(slot);
            
            if (slotItem.SlotType.ToString() != abilityType || slotItem.State == AbilitiesSlot.SlotState.Blocked)
            {
                _guiManager.ShowAlert((slotItem.State == AbilitiesSlot.SlotState.Blocked ? "hero_abilities_select_slot_msg" : "abilities_insert_set_invalid_slot_type_warning").Localize());
                return;
            }
            
            _guiManager.ShowAlert("abilities_insert_set_done".Localize());
            
            slotItem.Init(_logic, defId, rank);
            InitScrollContent(false);
            UpdateButtons(slotItem);
        }

        private void ShowSelectSlotMessage()
        {
            // Passes -1f as the duration argument to ShowWarning, the same value SetHeroAbilities
            // uses.
            _guiManager.ShowWarning("hero_abilities_select_slot_msg".Localize(), -1f);
        }
        
        /// <summary>
        /// Compares slot by slot against the snapshot with SequenceEqual, so the result depends on
        /// how Pair decides equality.
        /// </summary>
        private bool HasChanges()
        {
            return !GetCurrentSlotItems().SequenceEqual(_initialSlotCards);
        }
    }
}
