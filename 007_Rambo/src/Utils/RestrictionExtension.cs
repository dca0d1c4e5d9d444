/*
 * Checks whether a restriction def sets a minimum "trainingCamp" level and whether a given level
 * falls below it. A null mapItems dictionary means no restriction.
 */
using lanvetor.rambo.defData;

namespace Rambo.Utils
{
    public static class RestrictionExtension
    {
        private const string _trainingCampDefId = "trainingCamp";

        public static bool HasAcademyRestriction(this RestrictionsDef restiction)
        {
            return restiction.mapItems != null && restiction.mapItems.ContainsKey(_trainingCampDefId);
        }

        public static bool IsRestrictedWithAcademy(this RestrictionsDef restiction, int level)
        {
            // Restricted only when the level is strictly lower than the required one: with a
            // requirement of 3, level 2 is restricted and level 3 is not.
            return restiction.mapItems != null && restiction.mapItems.ContainsKey(_trainingCampDefId)
                && level < restiction.mapItems[_trainingCampDefId];
        }
    }
}
