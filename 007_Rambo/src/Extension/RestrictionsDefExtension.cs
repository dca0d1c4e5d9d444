using lanvetor.rambo.defData;

namespace Rambo.Extension
{
    /// <summary>
    /// The headquarters, clan headquarters, player level and clan level a restriction asks for.
    /// </summary>
    public static class RestrictionsDefExtension
    {
        private const string _headquartersDefId = "headquarters";
        private const string _clanHeadquartersDefId = "clanHeadquarters";
        private const string _academyDefId = "trainingCamp";

        /// <summary>
        /// The headquarters level the restriction asks for, zero-based as the levels are kept.
        /// </summary>
        public static bool HasHeadquartersRestriction(this RestrictionsDef restiction, out int level)
        {
            return TryGetMapItemLevel(restiction, _headquartersDefId, out level);
        }

        public static bool HasClanHeadquartersRestriction(this RestrictionsDef restiction, out int level)
        {
            return TryGetMapItemLevel(restiction, _clanHeadquartersDefId, out level);
        }

        /// <summary>
        /// The academy (training camp) level the restriction asks for, zero-based.
        /// </summary>
        public static bool HasAcademyRestriction(this RestrictionsDef restiction, out int level)
        {
            return TryGetMapItemLevel(restiction, _academyDefId, out level);
        }

        /// <summary>
        /// The lowest player level the restriction lets through, zero-based.
        /// </summary>
        public static bool HasPlayerLevelRestriction(this RestrictionsDef restiction, out int level)
        {
            level = restiction.playerLevel != null ? restiction.playerLevel.minLevel : 0;
            return restiction.playerLevel != null;
        }

        /// <summary>
        /// Restricted below the lowest level and, where the restriction has one, above the highest.
        /// </summary>
        public static bool IsRestrictedWithPlayerLevel(this RestrictionsDef restiction, int level)
        {
            var playerLevel = restiction.playerLevel;
            return playerLevel != null
                && (level < playerLevel.minLevel || (playerLevel.maxLevel.HasValue && level > playerLevel.maxLevel.Value));
        }

        public static bool IsRestrictedWithClanLevel(this RestrictionsDef restiction, int level)
        {
            return restiction.clanLevel.HasValue && level < restiction.clanLevel.Value;
        }

        private static bool TryGetMapItemLevel(RestrictionsDef restiction, string defId, out int level)
        {
            level = 0;
            if (restiction.mapItems == null || !restiction.mapItems.ContainsKey(defId))
            {
                return false;
            }

            level = restiction.mapItems[defId];
            return true;
        }
    }
}
