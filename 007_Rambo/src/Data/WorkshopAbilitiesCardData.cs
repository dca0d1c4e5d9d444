/*
 * Holds one ability card in the workshop list and defines how cards sort. While the player's
 * tutorial stage is HeroAbilities0, tutorial cards sort first. After that, cards sort by level
 * (highest first), then by parsed slot type, then by DefId in ordinal order, so two cards tie only
 * when all of these keys match. The slot type string is parsed once in the constructor so that
 * comparisons work on the enum.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using Test.StateTools;
using evtedor;

namespace Rambo.Data
{
    public class WorkshopAbilitiesCardData : IComparable<WorkshopAbilitiesCardData>
    {
        private readonly ISharedLogic _logic;
        private readonly AbilitiesSlot.SlotAbilityType _slotType;

        public WorkshopAbilitiesCardData(string defId, int level, int quanity, string slotType, ISharedLogic logic, bool maxLevelReached = false, bool markAsNotEnough = false, bool actionDisabled = false, string lockedByFilterReasonKey = null)
        {
            DefId = defId;
            Level = level;
            Quantity = quanity;
            SlotType = slotType;
            // This is parsed once here so that SlotComparer compares enum values and never
            // re-parses the string.
            _slotType = AbilitiesSlot.ParseSlotAbilityType(SlotType);
            MaxLevelReached = maxLevelReached;
            MarkedAsNotEnough = markAsNotEnough;
            _logic = logic;
            ActionDisabled = actionDisabled;
            LockedByFilterReasonKey = lockedByFilterReasonKey;
        }

        public string DefId { get; private set; }
        public int Level { get; private set; }
        public string SlotType { get; private set; }
        public bool MaxLevelReached { get; private set; }
        public bool MarkedAsNotEnough { get; private set; }
        public int Quantity { get; private set; }
        public bool ActionDisabled { get; set; }
        public bool Highlighted { get; set; }
        public string LockedByFilterReasonKey { get; private set; }

        public int CompareTo(WorkshopAbilitiesCardData other)
        {
            // A null card sorts after this one.
            if (other == null) return -1;
            var tutorialCompare = TutorialComparer(other);
            // Tutorial order counts only during the HeroAbilities0 stage. In any other stage a
            // tutorial card falls through to the level, slot and DefId keys like every other card.
            if (_logic.Data.self.tutorialStage == ReservedTutorId.HeroAbilities0 && tutorialCompare != 0)
            {
                return tutorialCompare;
            }
            var levelCompare = LevelComparer(other);
            if (levelCompare != 0)
            {
                return levelCompare;
            }
            var slotTypeCompare = SlotComparer(other);
            if (slotTypeCompare != 0)
            {
                return slotTypeCompare;
            }
            return String.Compare(DefId, other.DefId, StringComparison.Ordinal);
        }

        private int LevelComparer(WorkshopAbilitiesCardData other)
        {
            // The result is negated so higher levels come first. Comparing level 3 with level 1
            // gives -(1) = -1, which puts level 3 ahead.
            return -Level.CompareTo(other.Level);
        }

        private int SlotComparer(WorkshopAbilitiesCardData other)
        {
            return _slotType.CompareTo(other._slotType);
        }

        private int TutorialComparer(WorkshopAbilitiesCardData other)
        {
            // When both or neither card is a tutorial card, this returns 0 so the next key
            // decides. Otherwise the tutorial card goes first.
            if (!IsTutorialItem() && !other.IsTutorialItem()) return 0;
            if (IsTutorialItem() && other.IsTutorialItem()) return 0;
            return IsTutorialItem() ? -1 : 1;
        }

        private bool IsTutorialItem()
        {
            // A card counts as a tutorial card only when its DefId is in the reserved tutorial
            // list and its level is 0. The list is converted again on every call.
            return HaxeHelper.ToList<string>(ReservedDefId.AbilitiesTutorialCards).IndexOf(DefId) > -1 && Level == 0;
        }
    }
}
