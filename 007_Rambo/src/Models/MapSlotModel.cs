/*
 * Tracks whether a map slot can be used. A slot whose def has no restriction starts available.
 * Otherwise Init either unlocks it at once or watches the restriction until it is satisfied.
 * Availability only ever moves from false to true and raises AvailableChanged on that change.
 * Dispose releases any watch entry still held.
 */
using System;

namespace Rambo.Models
{
    public class MapSlotModel : IDisposable
    {
        public readonly string Id;
        public readonly lanvetor.rambo.defData.MapSlotDef Def;

        private IRestrictionEntry _restrictionEntry;

        public MapSlotModel(string id, lanvetor.rambo.defData.MapSlotDef def)
        {
            Id = id;
            Def = def;
            Available = def.restriction == null;
        }

        public bool Available { get; private set; }
        public event Action<bool> AvailableChanged;

        public void Init(RestrictionManager restrictionManager)
        {
            if (Def.restriction != null)
            {
                if (restrictionManager.IsRestrictionSatisfied(Def.restriction))
                {
                    MakeAvailable();
                }
                else
                {
                    // The entry is kept so Dispose can end the watch. MakeAvailable is attached as
                    // the handler for the entry's Satisfied event.
                    _restrictionEntry = restrictionManager.WatchRestriction(Def.restriction);
                    _restrictionEntry.Satisfied += MakeAvailable;
                }
            }
        }

        public void MakeAvailable()
        {
            // This early return means repeated calls raise AvailableChanged at most once, because
            // the flag is never reset to false.
            if (Available)
            {
                return;
            }

            Available = true;

            if (AvailableChanged != null)
            {
                AvailableChanged.Invoke(Available);
            }
        }

        public void Dispose()
        {
            if (_restrictionEntry != null)
            {
                _restrictionEntry.Dispose();
                _restrictionEntry = null;
            }
        }
    }
}
