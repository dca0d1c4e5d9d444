/*
 * Orders and filters resource ids by fixed lists, with one shared instance each for player, clan
 * and mixed resources. Each comparer ranks ids by their position in its own list and accepts as
 * available only the ids that appear in it. The clan and mixed variants swap in their own lists by
 * overriding the index lookup.
 */
using System.Collections.Generic;

namespace Rambo.Models
{
    public static class Comparers
    {
        private static readonly ResourceComparer _playerResources = new ResourceComparer();
        private static readonly ClanResourceComparer _clanResources = new ClanResourceComparer();
        private static readonly MixedResourceComparer _mixedResources = new MixedResourceComparer();

        public static ResourceComparer PlayerResources
        {
            get
            {
                return _playerResources;
            }
        }

        public static ClanResourceComparer ClanResources
        {
            get
            {
                return _clanResources;
            }
        }

        public static MixedResourceComparer MixedResources
        {
            get
            {
                return _mixedResources;
            }
        }

    }

    public class ResourceComparer : IComparer<string>, IFilter<string>
    {
        private static readonly List<string> _resOrder = new List<string>
        {
            "product",
            "bucks",
            "wood",
            "stone",
            "iron",
            "real",
            "time",
            "force",
            "loyality",
            "lotteryToken"
        };

        protected virtual int GetResourceIndex(string id)
        {
            return _resOrder.IndexOf(id);
        }


        /// <summary>
        /// Nulls sort first. Otherwise ids are ranked by list position, and ids missing from the
        /// list get -1, so they sort before all listed ones. Equal ranks, such as two missing ids,
        /// fall back to ordinal order. For example, comparing wood (2) with bucks (1) gives a
        /// positive result.
        /// </summary>
        public int Compare(string x, string y)
        {
            if (x == null)
                return (y == null) ? 0 : -1;
            if (y == null)
                return 1;

            int xn = GetResourceIndex(x);
            int yn = GetResourceIndex(y);

            if (xn == yn)
                return System.StringComparer.Ordinal.Compare(x, y);

            return xn.CompareTo(yn);
        }


        /// <summary>
        /// Used as a filter: true only for ids found in this comparer's list.
        /// </summary>
        public bool IsAvailable(string val)
        {
            return GetResourceIndex(val)>-1;
        }

    }
    public class ClanResourceComparer : ResourceComparer
    {
        /// <summary>
        /// Hides the base list: ammo and jewel sit between iron and real, and force, loyality and
        /// lotteryToken are absent.
        /// </summary>
        private static readonly List<string> _resOrder = new List<string>
        {
            "product",
            "bucks",
            "wood",
            "stone",
            "iron",
            ClanResources.Ammo,
            ClanResources.Jewel,
            "real",
            "time",
        };

        protected override int GetResourceIndex(string id)
        {
            return _resOrder.IndexOf(id);
        }
    }

    public class MixedResourceComparer : ResourceComparer
    {
        /// <summary>
        /// The player order with ammo and jewel inserted between iron and real.
        /// </summary>
        private static readonly List<string> _resOrder = new List<string>
        {
            "product",
            "bucks",
            "wood",
            "stone",
            "iron",
            ClanResources.Ammo,
            ClanResources.Jewel,
            "real",
            "time",
            "force",
            "loyality",
            "lotteryToken"
        };

        protected override int GetResourceIndex(string id)
        {
            return _resOrder.IndexOf(id);
        }
    }
}
