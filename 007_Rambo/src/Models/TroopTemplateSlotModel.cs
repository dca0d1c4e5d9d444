/*
 * Represents one troop template slot. It reports whether the slot is unlocked and whether it holds
 * a saved template, loads or saves that template through player data and shared-logic commands,
 * and raises AvailabilityChanged when the watched restriction is satisfied.
 */
namespace Rambo.Models {
    using System;
    using ServcieContainer;
    using lanvetor.rambo.defData;
    using lanvetor.rambo.gameData;

    public class TroopTemplateSlotModel : ModelBase, IChildModel {
        private string _id;

        public TroopTemplateSlotModel() {
        }

        public event Action<bool> AvailabilityChanged;

        public string Id {
            get { return _id; }
        }

        public bool IsAvailable => Logic.Queries.IsTroopTemplateSlotAvailable(_id);

        public bool IsEmpty {
            get {
                var templates = DataCenter.Data.self.troopsTemplates;
                // A missing templates dictionary counts as empty, as does a missing entry for this
                // slot.
                return templates == null || !templates.ContainsKey(_id);
            }
        }

        public RestrictionsDef UnlockRestriction { get { return DataCenter.Defs.troopsTemplates.slots[Id].restriction; } }

        public void Initialize(string id) {
            // Must run before any other member, since each query reads _id.
            _id = id;
            SubscribeToRestriction();
        }

        private void SubscribeToRestriction() {
            var restriction = DataCenter.Defs.troopsTemplates.restriction;
            var restrictionEntry = DataCenter.RestrictionManager.WatchRestriction(restriction);
            restrictionEntry.Satisfied += OnRestrictionSatisfied;
        }

        private void OnRestrictionSatisfied() {
            if (AvailabilityChanged != null) {
                AvailabilityChanged(IsAvailable);
            }
        }

        public TroopTemplate LoadTemplate() {
            // Availability is checked before emptiness, so a locked slot reports itself as not
            // available even if it is also empty.
            if( !IsAvailable ) {
                throw new InvalidOperationException(string.Format("Troop template slot {0} is not available", _id));
            }

            if( IsEmpty ) {
                throw new InvalidOperationException(string.Format("Troop template slot {0} is empty", _id));
            }

            return DataCenter.Data.self.troopsTemplates[_id];
        }

        public void SaveTemplate(TroopBuffer troopBuffer) {
            // Uses the buffer's default conversion.
            Logic.Commands.SaveTroopTemplate(_id, troopBuffer.ToDictionary());
        }
    }
}
