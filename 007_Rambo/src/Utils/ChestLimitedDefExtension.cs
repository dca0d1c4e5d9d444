using Rambo.Models;
using lanvetor.rambo.defData;

namespace Rambo.Utils
{
    public static class ChestLimitedDefExtension
    {
        /// <summary>
        /// A limited chest is on sale while the activity it is sold in is active; a chest with no
        /// limit (null) always is.
        /// </summary>
        public static bool IsAvailable(this ChestLimitedDef limited, ActivitiesModel activities)
        {
            return limited == null || activities[limited.activityId].IsActive;
        }
    }
}
