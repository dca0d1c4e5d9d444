using Rambo.Models;
using lanvetor.rambo.defData;

namespace Rambo.Utils
{
    public static class ChestLimitedDefExtension
    {
        /// <summary>
        /// A limited chest is on sale while the activity it is sold in is active.
        /// </summary>
        public static bool IsAvailable(this ChestLimitedDef limited, ActivitiesModel activities)
        {
            return activities[limited.activityId].IsActive;
        }
    }
}
