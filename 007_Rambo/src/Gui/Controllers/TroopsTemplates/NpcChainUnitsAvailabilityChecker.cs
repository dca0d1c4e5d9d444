/*
 * Reports whether a unit definition may be used in one NPC chain, asking the shared logic's NPC
 * chain queries with the chain id fixed at construction.
 */
using System;
using Elravan.Common;
using Rambo.Common;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
    public class NpcChainUnitsAvailabilityChecker : UnitsAvailabilityChecker
    {
        private string _chainId;

        public NpcChainUnitsAvailabilityChecker(string chainId)
        {
            if (chainId == null)
            {
                throw new ArgumentNullException("chainId");
            }

            _chainId = chainId;
        }

        public override bool AreUnitsAvailable(string unitDefId)
        {
            // A null unit id counts as available.
            return unitDefId == null || Container.Use<ISharedLogic>().Queries.NpcChain.CanUseUnit(_chainId, unitDefId);
        }
    }
}
