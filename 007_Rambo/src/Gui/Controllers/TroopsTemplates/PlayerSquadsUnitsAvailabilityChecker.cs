/*
 * Checker for the player's own squads that reports every unit definition as available.
 */
using Rambo.Common;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
    public class PlayerSquadsUnitsAvailabilityChecker : UnitsAvailabilityChecker
    {
        public override bool AreUnitsAvailable(string unitDefId)
        {
            return true;
        }
    }
}
