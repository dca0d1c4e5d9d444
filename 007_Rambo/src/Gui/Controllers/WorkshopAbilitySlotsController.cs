/*
 * Builds a row of ability-card slots from a prefab under a container, re-raises their click and
 * tooltip events, and keeps one empty slot marked as selected. Init must run before CreateSlots,
 * because every new slot is initialised with the stored logic. CreateSlots empties or creates the
 * slot list and subscribes to each slot's Inserted and Removed events. Those handlers recompute
 * AllSlotsFilled and the filter values taken from the first filled slot, raise SlotItemChanged,
 * then move the selection to the next empty slot. GetInsertedAbilitiesCards counts the inserted
 * cards by def id and level.
 */
using System;
using System.Collections.Generic;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Gui.Controllers {
	public class WorkshopAbilitySlotsController : MonoBehaviour
	{
		[SerializeField] private RectTransform _slotsContainer;
		[SerializeField] private AbilitiesSlot _slotPrefab;

		/// <summary>
		/// Null until the first CreateSlots call. SlotsCount, ClearSelection and
		/// GetInsertedAbilitiesCards allow for null, but the fill, remove and filled-check methods
		/// loop over it directly.
		/// </summary>
		private List<AbilitiesSlot> _slots;
		private ISharedLogic _logic;

		public event Action<AbilitiesSlot> SlotActionClicked;
		public event Action<AbilitiesSlot> SlotDirectClicked;
		public event Action<AbilitiesSlot, HelpTooltipContentBase> TooltipCreated;
		public event Action<AbilitiesSlot.AbilitiesSlotItem> SlotItemChanged;

		/// <summary>
		/// Set by SelectFreeSlot only to an empty slot, and by OnSlotActionClicked to whichever
		/// slot was clicked.
		/// </summary>
		private AbilitiesSlot SelectedSlot { get; set; }

		/// <summary>
		/// FilterLevel is -1 when no slot holds an item; FirstDefId is not reset then and keeps its
		/// last value.
		/// </summary>
		public int FilterLevel { get; private set; }
		public AbilitiesSlot.SlotAbilityType FilterType { get; private set; }
		public string FirstDefId { get; private set; }
		public int SlotsCount { get { return _slots != null ? _slots.Count : 0; } }
		/// <summary>
		/// True only while RemoveAllItemsFromSlots runs with suppressCallbacks, so OnItemRemoved
		/// skips its per-slot work.
		/// </summary>
		public bool RemoveEventsSuppressed { get; private set; }
		public bool ShowSlotSelection { get; set; }
		public bool AllSlotsFilled { get; private set; }
		public bool FreeSlotSelected { get { return SelectedSlot != null; }}

		/// <summary>
		/// With unsubscribeTooltip set, outside TooltipCreated and SlotDirectClicked subscribers
		/// are dropped before the slots are rebuilt.
		/// </summary>
		public void CreateSlots(int count, bool unsubscribeTooltip)
		{
			if (unsubscribeTooltip)
			{
				this.TooltipCreated = null;
				SlotDirectClicked = null;
			}

			AllSlotsFilled = false;
			// Existing slots are disposed and the same list instance is cleared and reused.
			if(_slots != null)
			{
				DisposeSlots();
			}
			else
			{
				_slots = new List<AbilitiesSlot>();
			}
			
			for(var i = 0; i < count; i++)
			{
				var slot = _slotPrefab.gameObject.InstantiateInParent<AbilitiesSlot>(_slotsContainer);
				slot.Init(_logic, AbilitiesSlot.SlotAbilityType.all.ToString(), AbilitiesSlot.SlotState.Empty.ToString());
				slot.ActionClicked += OnSlotActionClicked;
				slot.DirectClick += OnSlotDirectClicked;
				// The lambda captures this slot, so TooltipCreated listeners learn which slot made
				// the tooltip; the tooltip stays disabled until InitSlot fills the slot.
				var tooltip = slot.GetComponent<ButtonHelpTooltip>();
				if(tooltip != null)
				{
					tooltip.Unsubscribe();
					tooltip.OnTooltipCreated += (helpTooltip) => 
					{
						if(TooltipCreated != null)
						{
							TooltipCreated(slot, helpTooltip);
						}
					};
					tooltip.enabled = false;
				}
				slot.Inserted += OnItemInserted;
				slot.Removed += OnItemRemoved;
				_slots.Add(slot);
			}

			UpdateFiltersValues();
			SelectFreeSlot();
		}

		/// <summary>
		/// Filters and selection are recomputed once after the loop. AllSlotsFilled is cleared here
		/// because suppressed removals skip OnItemRemoved.
		/// </summary>
		public void RemoveAllItemsFromSlots(bool setDefaultFrame, bool suppressCallbacks = false)
		{
			RemoveEventsSuppressed = suppressCallbacks;
			foreach (var slot in _slots) {
				slot.RemoveItem(setDefaultFrame);
				var tooltip = slot.GetComponent<ButtonHelpTooltip>();
				if(tooltip != null)
				{
					tooltip.enabled = false;
				}
			}
			UpdateFiltersValues();
			SelectFreeSlot();
			RemoveEventsSuppressed = false;
			AllSlotsFilled = false;
		}

		/// <summary>
		/// Fills slots in order: reservedCount plus owned cards of defId at this level get defId,
		/// then owned substitute cards fill the rest, and any remaining slots are emptied. Example:
		/// 5 slots, reservedCount 1 and 2 owned give 3 defId slots; with 4 substitutes owned, slots
		/// 3 and 4 get the substitute.
		/// </summary>
		public void TryToFillSlotsWithSelectedAbilityCard(string defId, int level, int reservedCount = 0)
		{
			int fillItemsCount = reservedCount;
			int substituteItemsCount = 0;

			var substituteDefId = _logic.Defs.workshopAbilitiesUpgradeSettings.abilitiesCardsSubstitutions != null &&
			                _logic.Defs.workshopAbilitiesUpgradeSettings.abilitiesCardsSubstitutions.ContainsKey(defId) ?
				_logic.Defs.workshopAbilitiesUpgradeSettings.abilitiesCardsSubstitutions[defId] :
				null;

			if (_logic.Data.self.heroAbilityCards != null &&
			    _logic.Data.self.heroAbilityCards.ContainsKey(defId) &&
			    _logic.Data.self.heroAbilityCards[defId].ContainsKey(level))
			{
				fillItemsCount = fillItemsCount + _logic.Data.self.heroAbilityCards[defId][level];
			}

			// Substitutes are read only when the main card cannot fill every slot.
			if (fillItemsCount < _slots.Count &&
			    substituteDefId != null &&
			    _logic.Data.self.heroAbilityCards != null &&
			    _logic.Data.self.heroAbilityCards.ContainsKey(substituteDefId) &&
			    _logic.Data.self.heroAbilityCards[substituteDefId].ContainsKey(level))
			{
				substituteItemsCount = _logic.Data.self.heroAbilityCards[substituteDefId][level];
			}

			foreach (var slot in _slots)
			{
				if (fillItemsCount > 0)
				{
					InitSlot(slot, defId, level);
				}
				else if (substituteItemsCount > 0)
				{
					InitSlot(slot, substituteDefId, level);
					substituteItemsCount -= 1;
				}
				else
				{
					slot.RemoveItem(true);
				}
				
				// Decremented on every slot, so it can go negative once the main cards are used
				// up.
				fillItemsCount -= 1;
			}
		}

		public void AddToSelected(string defId, int level)
		{
			if (SelectedSlot == null)
			{
				return;
			}

			InitSlot(SelectedSlot, defId, level);
		}

		private void InitSlot(AbilitiesSlot slot, string defId, int level)
		{
			var tooltip = slot.GetComponent<ButtonHelpTooltip>();
			if (tooltip != null)
			{
				tooltip.enabled = true;
			}
			slot.Init(_logic, defId, level);
		}

		/// <summary>
		/// The selection is always cleared first, so nothing stays selected while ShowSlotSelection
		/// is false.
		/// </summary>
		private void SelectFreeSlot()
		{
			ClearSelection();

			if (!ShowSlotSelection)
			{
				return;
			}

			foreach (var slot in _slots)
			{
				if (slot.SlotItem == null)
				{
					SelectedSlot = slot;
					slot.SetSelected(true);
					return;
				}
			}
		}

		public void Init(ISharedLogic logic)
		{
			_logic = logic;
			UpdateFiltersValues();
		}

		public Dictionary<string, Dictionary<int, int>> GetInsertedAbilitiesCards()
		{
			var cardsData = new Dictionary<string, Dictionary<int, int>>();

			if (_slots != null)
			{
				foreach (var slot in _slots)
				{
					if (slot.SlotItem == null)
					{
						continue;
					}

					if (!cardsData.ContainsKey(slot.SlotItem.DefId) || cardsData[slot.SlotItem.DefId] == null)
					{
						cardsData[slot.SlotItem.DefId] = new Dictionary<int, int>();
					}

					if (cardsData[slot.SlotItem.DefId].ContainsKey(slot.SlotItem.Level) == false)
					{
						cardsData[slot.SlotItem.DefId][slot.SlotItem.Level] = 1;
					}
					else
					{
						cardsData[slot.SlotItem.DefId][slot.SlotItem.Level]++;
					}
				}
			}
			return cardsData;
		}

		/// <summary>
		/// The first filled slot sets all three values. FilterType comes from the slot's SlotType,
		/// not from its item.
		/// </summary>
		private void UpdateFiltersValues()
		{
			if(_slots != null)
			{
				foreach (var slot in _slots) {
					if(slot.SlotItem != null)
					{
						FirstDefId = slot.SlotItem.DefId;
						FilterType = slot.SlotType;
						FilterLevel = slot.SlotItem.Level;
						return;
					}
				}
			}
			FilterType = AbilitiesSlot.SlotAbilityType.all;
			FilterLevel = -1;
		}

		private void ClearSelection()
		{
			SelectedSlot = null;
			if(_slots == null)
				return;
			foreach (var slot in _slots)
			{
				slot.SetSelected(false);
			}
		}

		/// <summary>
		/// Returns true for an empty list.
		/// </summary>
		private bool CheckIfAllSlotsFilled()
		{
			foreach (var slot in _slots)
			{
				if(slot.SlotItem == null)
					return false;
			}
			return true;
		}

		/// <summary>
		/// AllSlotsFilled and the filters are updated before SlotItemChanged fires, so listeners
		/// read current values.
		/// </summary>
		private void OnItemInserted(AbilitiesSlot.AbilitiesSlotItem item)
		{
			AllSlotsFilled = CheckIfAllSlotsFilled();
			UpdateFiltersValues();
			if(SlotItemChanged != null)
			{
				SlotItemChanged(item);
			}
			SelectFreeSlot();
		}

		private void OnItemRemoved(AbilitiesSlot.AbilitiesSlotItem item)
		{
			if(RemoveEventsSuppressed)
				return;
			AllSlotsFilled = false;
			UpdateFiltersValues();
			if(SlotItemChanged != null)
			{
				SlotItemChanged(item);
			}
			SelectFreeSlot();
		}

		private void OnSlotDirectClicked(AbilitiesSlot slot)
		{
			if (SlotDirectClicked != null)
			{
				SlotDirectClicked(slot);
			}
		}

		/// <summary>
		/// Clicking an unselected slot clears the others and makes it SelectedSlot. Clicking a
		/// selected one only turns off its highlight and leaves SelectedSlot unchanged. While
		/// ShowSlotSelection is false no slot is ever highlighted, so every click takes the select
		/// path.
		/// </summary>
		private void OnSlotActionClicked(AbilitiesSlot slot)
		{
			var selected = !slot.Selected;
			if(selected)
			{
				ClearSelection();
				SelectedSlot = slot;
			}
			if(ShowSlotSelection)
			{
				slot.SetSelected(selected);
			}
			if(SlotActionClicked != null)
			{
				SlotActionClicked(slot);
			}
		}

		private void DisposeSlots()
		{
			if(_slots == null)
				return;
			foreach (var slot in _slots)
			{
				slot.Dispose();
			}
			_slots.Clear();
		}

		/// <summary>
		/// Leaves an empty list, FilterLevel at -1 and no subscribers, so CreateSlots can build the
		/// slots again.
		/// </summary>
		public void Dispose()
		{
			DisposeSlots();
			UpdateFiltersValues();
			ClearSelection();

			SlotItemChanged = null;
			SlotActionClicked = null;
			TooltipCreated = null;
			SlotDirectClicked = null;
		}
	}
}
