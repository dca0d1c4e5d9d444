/*
 * Builds one ActivatedFeatureModel child for each key of the activated feature definitions, using
 * that key as the child's id.
 */
using System.Collections.Generic;
using Rambo.Services.ModelServices;
using Rambo.ServcieContainer;
using lanvetor.rambo.defData;

namespace Rambo.Models
{
    public class ActivatedFeaturesModel : ModelsContainer<ActivatedFeatureModel>
    {
        protected override IEnumerable<string> ChildModelIdentifiers
        {
            get
            {
                return Logic.Defs.activatedFeatures.features.Keys;
            }
        }
    }
}
