/*
 * Builds one ActivityModel child for each key of the activity definitions, using that key as the
 * child's id.
 */
using System.Collections.Generic;
using Rambo.Services.ModelServices;
using Rambo.ServcieContainer;
using lanvetor.rambo.defData;

namespace Rambo.Models
{
    public class ActivitiesModel : ModelsContainer<ActivityModel>
    {
        protected override IEnumerable<string> ChildModelIdentifiers
        {
            get
            {
                return Logic.Defs.activities.Keys;
            }
        }
    }
}
