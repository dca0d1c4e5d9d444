/*
 * Clan-side resource set built through Create, whose ordering and filtering come from the shared
 * clan comparer, so ammo and jewel are kept while force, loyality and lotteryToken are filtered
 * out.
 */
using System.Collections.Generic;

namespace Rambo.Models
{
    public class ClanResources : PlayerResources
    {
        public const string Ammo = "ammo";
        public const string Jewel = "jewel";

        /// <summary>
        /// Each instance gets its own mutable list of the resource ids that members can donate.
        /// </summary>
        public List<string> DonateableResources = new List<string>
        {
            "bucks",
            "wood",
            "stone",
            "iron"
        };

        private ClanResources(Dictionary<string, int> resources) : base(resources)
        {
        }

        private List<string> _resourceOrder;

        public static ClanResources Create(Dictionary<string, int> resources)
        {
            return new ClanResources(resources);
        }

        public override IComparer<string> ResourceComparer
        {
            get
            {
                return Comparers.ClanResources;
            }
        }

        public override IFilter<string> ResourceFilter
        {
            get
            {
                return Comparers.ClanResources;
            }
        }

    }
}
