/*
 * Builds reward view models by category or by resource name, either including or excluding the
 * ones given. Callers can also swap icons through a key-to-icon map.
 */
using System.Collections.Generic;
using Elravan.Common;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Members take values from zero in order, so Resources is the default category.
    /// </summary>
    public enum RewardCategory
    {
        Resources,
        Consumables,
        HeroAbilities,
        Chests,
        Heroes,
        HeroParts
    }
    
    public interface IRewardsFactory : IContainerDependent
    {
        IEnumerable<RewardViewModel> CreateAll(params RewardCategory[] categories);
        IEnumerable<RewardViewModel> CreateAllExcept(params RewardCategory[] categories);
        IEnumerable<RewardViewModel> CreateAllResourcesExcept(params string[] resources);
        IEnumerable<RewardViewModel> CreateResources(params string[] resources);
        void ReplaceIcons(IDictionary<string, string> icons);
    }
}
