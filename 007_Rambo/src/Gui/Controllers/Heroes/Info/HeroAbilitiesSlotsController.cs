/*
 * Fills a hero's ability slot positions with slot items instantiated from a prefab, rebuilding
 * them all on each UpdateSlots call. The source is chosen in order: a live hero's slot map, then
 * an explicitly supplied slot map, then the hero definition's ability types with open or blocked
 * states derived from the expertise level. The three Init overloads only store their inputs and
 * trigger that rebuild. Lookup helpers expose the built slots for selection and tutorial use.
 */
using Rambo.Chat;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rambo.Gui.Controllers.Heroes.Info
{
    public class HeroAbilitiesSlotsController : MonoBehaviour
    {
        [SerializeField] private GameObject[] _slotPositions;
        [SerializeField] private GameObject  _slotPrefab;
        
        /// <summary>
        /// Holds the slots in build order, and that order is what GetSlot indexes and what tutorial
        /// lookups return.
        /// </summary>
        private readonly List<AbilitiesSlot>                        _slots = new List<AbilitiesSlot>();
        private          ISharedLogic                            _logic;
        private          Hero                                    _hero;
        private          string                                    _defId;
        private          int                                       _expertiseLevel;
        private          Dictionary<int, SlotAbilityItemData> _abilitySlots;

        public void Init(Hero hero, ISharedLogic logic)
        {
            _logic = logic;
            _hero  = hero;
            UpdateSlots();
        }

        public void Init(string defId, int expertiseLevel, ISharedLogic logic)
        {
            _logic = logic;
            _defId = defId;
            _expertiseLevel = expertiseLevel;
            UpdateSlots();
        }

        public void Init(Dictionary<int, SlotAbilityItemData> abilitySlots, ISharedLogic logic)
        {
            _logic                = logic;
            _abilitySlots = abilitySlots;
            UpdateSlots();
        }

        /// <summary>
        /// Disposes the old slots first, so repeated calls never stack duplicates.
        /// </summary>
        public void UpdateSlots()
        {
            ClearSlots();
            
            if (_hero != null && _hero.abilitySlots != null)
            {
                UpdateSlots(_hero.abilitySlots.ToDictionary(a => a.Key, a => SlotAbilityItemData.Create(a.Value)));
            }
            else if (_abilitySlots != null)
            {
                UpdateSlots(_abilitySlots);
            }
            else
            {
                // Reached also for a hero whose abilitySlots map is null. In that case its
                // expertise level is used, with a missing value treated as -1.
                int      openSlots            = _logic.Queries.GetOpenSlotsCount(_hero != null ? _hero.expertiseLevel.GetValueOrDefault(-1) : _expertiseLevel);
                HeroDef  currentHeroTemplate  = _logic.Defs.heroes[_hero != null ? _hero.defId : _defId];

                int slotIdx = 0;
                // One slot per ability type in definition order. Example: with openSlots 2 and
                // four types, slots 0 and 1 are Empty and slots 2 and 3 are Blocked. Each index
                // needs a matching entry in _slotPositions.
                foreach (var slotType in currentHeroTemplate.abilityTypes)
                {
                    AbilitiesSlot slot = _slotPrefab.gameObject.InstantiateInParent<AbilitiesSlot>(_slotPositions[slotIdx]);
                    slot.Init(_logic, slotType, slotIdx < openSlots ? AbilitiesSlot.SlotState.Empty.ToString() : AbilitiesSlot.SlotState.Blocked.ToString());
                    _slots.Add(slot);
                    slotIdx++;
                }
            }
        }

        /// <summary>
        /// Returns the first Empty slot whose type name matches the argument, ignoring case, or -1
        /// when none does.
        /// </summary>
        public int GetFreeSlotIndxWithTypeForTutorial(string type)
        {
            if (!_slots.Any(z => z.State == AbilitiesSlot.SlotState.Empty && type.Equals(z.SlotType.ToString(), System.StringComparison.InvariantCultureIgnoreCase)))
            {
                return -1;
            }
      
            return _slots.FindIndex(z => z.State == AbilitiesSlot.SlotState.Empty && type.Equals(z.SlotType.ToString(), System.StringComparison.InvariantCultureIgnoreCase));
        }
        public AbilitiesSlot GetSlot(int slotIdx)
        {
            return _slots[slotIdx];
        }
        /// <summary>
        /// Returns the live list, not a copy, so it changes when the slots are rebuilt.
        /// </summary>
        public List<AbilitiesSlot> GetSlots()
        {
            return _slots;
        }

        public void SetSelected(AbilitiesSlot abilitySlotItem)
        {
            foreach (AbilitiesSlot asi in _slots)
            {
                asi.SetSelected(asi == abilitySlotItem);
            }
        }

        private void ClearSlots()
        {
            foreach (AbilitiesSlot slot in _slots)
            {
                slot.Dispose();
            }
            _slots.Clear();
        }

        /// <summary>
        /// The dictionary key chooses the slot position. Filled slots are set up from the ability
        /// id and level, and the rest from the slot type and raw state string.
        /// </summary>
        private void UpdateSlots(Dictionary<int, SlotAbilityItemData> abilitySlots)
        {
            foreach (KeyValuePair<int, SlotAbilityItemData> id in abilitySlots)
            {
                int idx = id.Key;
                AbilitiesSlot slot = _slotPrefab.gameObject.InstantiateInParent<AbilitiesSlot>(_slotPositions[idx]);
                if (AbilitiesSlot.ParseSlotState(id.Value.State) == AbilitiesSlot.SlotState.Filled)
                {
                    slot.Init(_logic, id.Value.AbilityId, id.Value.AbilityLevel);
                }
                else
                {
                    slot.Init(_logic, id.Value.Type, id.Value.State);
                }
                _slots.Add(slot);
            }
        }

        /// <summary>
        /// Disposes the slots along with the component.
        /// </summary>
        public void OnDestroy()
        {
            ClearSlots();
        }
    }
}
