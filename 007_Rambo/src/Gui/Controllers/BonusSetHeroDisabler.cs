/*
 * Decides whether a hero can be used for a bonus set. A hero id is disabled when the common
 * disabler rejects it, or when its unblocked ability slots do not cover every required slot type.
 * Reason texts and card params take the common disabler's result first and otherwise fall back to
 * a fixed "not enough slot types" text. Checks by definition id use only the common disabler.
 */
namespace Rambo.Gui.Controllers {
    using System.Collections.Generic;
    using Elements;
    using Elravan.Locale;
    using Services.ModelServices;
    using SharedLogic;

    public class BonusSetHeroDisabler : HeroDisabler {

        private ISharedLogic _logic;
        private List<string> _slotTypes;
        private HeroDisabler _commonDisabler;

        public BonusSetHeroDisabler(IDataCenter dataCenter, ISharedLogic logic, List<string> slotTypes) {
            _commonDisabler = new CommonHeroDisabler(dataCenter);
            _logic = logic;
            _slotTypes = slotTypes;
        }

        public bool IsDisabled(int? heroId) {
            if(_commonDisabler.IsDisabled(heroId))
                return true;

            return IsDisabledByAbilities(heroId);
        }

        public bool IsDisabled(string defId) {
            return _commonDisabler.IsDisabled(defId);
        }

        public LocalizedString AdviseReasonLocaleKey(int heroId) {
            // The fallback text is returned whenever the common disabler yields null, without
            // rerunning the ability check.
            return _commonDisabler.AdviseReasonLocaleKey(heroId) ??
                "workshop_abilities_not_enough_slot_types_title".Localize();
        }

        public LocalizedString AdviseReasonLocaleKey(string defId) {
            return _commonDisabler.AdviseReasonLocaleKey(defId) ??
                "workshop_abilities_not_enough_slot_types_title".Localize();
        }

        public DisabledHeroCardParams? GetDisabledHeroCardParams(int heroId) {
            return _commonDisabler.GetDisabledHeroCardParams(heroId) ??
                DisabledHeroCardParams.CreateCommonParams("workshop_abilities_not_enough_slot_types_title".Localize());
        }

        public DisabledHeroCardParams? GetDisabledHeroCardParams(string defId) {
            return _commonDisabler.GetDisabledHeroCardParams(defId) ??
                DisabledHeroCardParams.CreateCommonParams("workshop_abilities_not_enough_slot_types_title".Localize());
        }

        private bool IsDisabledByAbilities(int? heroId) {
            // A null id counts as disabled here; IsDisabled has already consulted the common
            // disabler by this point.
            if(!heroId.HasValue)
                return true;

            var heroModel = _logic.Data.self.heroes[heroId.Value];
            // A hero without a slot dictionary cannot satisfy any required type, so it is
            // disabled.
            if(heroModel.abilitySlots == null)
                return true;

            // Each unblocked slot removes one matching entry from a copy of the required types,
            // because List.Remove drops only the first match. Duplicates therefore need as many
            // slots: required [A, A, B] with unblocked slots A and B leaves [A], so the hero is
            // disabled. Slots of types that are not required are ignored, since Remove then
            // returns false.
            var avaliableTypes = new List<string>(_slotTypes);
            foreach(var kvp in heroModel.abilitySlots) {
                if(AbilitiesSlot.ParseSlotState(kvp.Value.state) == AbilitiesSlot.SlotState.Blocked)
                    continue;

                avaliableTypes.Remove(kvp.Value.type);
            }

            return avaliableTypes.Count != 0;
        }
    }
}
