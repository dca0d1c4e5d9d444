/*
 * Base for rules that decide whether a unit definition is available.
 */
using Rambo.Common;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
    public abstract class UnitsAvailabilityChecker : ContainerDependent
    {
        public abstract bool AreUnitsAvailable(string unitDefId);
    }
}
