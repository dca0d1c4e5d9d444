/*
 * Carries one row of top-points list data for display, with no behaviour.
 */
using Rambo.Server;

namespace Rambo.NpcChain.Data
{
    public class NpcChainTopPointsElementData
    {
        public NpcChainTopEntry TopEntry;

        public int MaxProgress;

        public int Place;

        public bool IsPlayer;

    }
}
