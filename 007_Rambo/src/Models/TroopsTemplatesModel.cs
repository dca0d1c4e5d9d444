/*
 * Groups one TroopTemplateSlotModel per slot id found in the troop template defs. It exposes
 * whether the feature is available and how many slots are, and raises AvailabilityChanged once the
 * defs' restriction is satisfied; that watch starts only after game data is initialised.
 */
namespace Rambo.Models {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using lanvetor.rambo.gameData;

    public class TroopsTemplatesModel : ModelsContainer<TroopTemplateSlotModel> {
        public TroopsTemplatesModel() {
        }

        public event Action<bool> AvailabilityChanged;

        public bool IsAvailable => Logic.Queries.IsTroopsTemplatesAvailable();

        public int AvailableSlotsCount {
            get { return GetAvailableSlotsCount(); }
        }

        public bool HasSavedTemplate {
            // True when at least one slot holds a saved template.
            get { return this.Any(slot => !slot.IsEmpty); }
        }

        protected override void OnDataInited(GameData gameData) {
            base.OnDataInited(gameData);
            SubscribeToRestriction();
        }

        private void SubscribeToRestriction() {
            var restriction = DataCenter.Defs.troopsTemplates.restriction;
            var restrictionEntry = DataCenter.RestrictionManager.WatchRestriction(restriction);
            restrictionEntry.Satisfied += OnRestrictionSatisfied;
        }

        private void OnRestrictionSatisfied() {
            if( AvailabilityChanged != null ) {
                AvailabilityChanged(IsAvailable);
            }
        }
        protected override IEnumerable<string> ChildModelIdentifiers {
            get {
                // Child slot models follow the keys of the slot defs.
                foreach( string id in DataCenter.Defs.troopsTemplates.slots.Keys ) {
                    yield return id;
                }
            }
        }

        public int GetAvailableSlotsCount(int? headquarterLevel = null ) {
            // With a level, counts the slots for that headquarter level; without one, shared
            // logic's plain query decides.
            return headquarterLevel != null
                       ? Logic.Queries.GetTroopTemplateAvailableSlotsCountByHeadquarterLevel(headquarterLevel.Value)
                       : Logic.Queries.GetTroopTemplateAvailableSlotsCount();
        }
    }
}
