/*
 * Turns a reward definition into child view models of a given parent view model, one view model
 * per reward item. The service only hands out a factory, which keeps the parent, the definition, a
 * service container taken from the parent and an optional icon replacement map. Each reward
 * category maps to a builder that reads its part of the main definition. When the additional
 * rewards feature is available, the builder also reads the same part of every additional reward
 * and tags those view models with their required tier level. Results are lazy LINQ sequences, so
 * view models are created while the caller enumerates them, and each new enumeration creates new
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Models;
using ServiceBase = Elravan.Common.ServiceBase;
using lanvetor.rambo.defData;

namespace Rambo.Services.ModelServices
{
    public class RewardsService : ServiceBase, IRewardsService
    {
        /// <summary>
        /// Each call returns a new factory bound to the given parent and definition; nothing is
        /// cached here.
        /// </summary>
        public IRewardsFactory CreateFactory(ViewModelBase parentViewModel, CommonRewardDef rewardDef)
        {
            return new RewardsFactory(parentViewModel, rewardDef);
        }

        private class RewardsFactory : IRewardsFactory
        {
            /// <summary>
            /// Set when the parent shares its container during construction; read by the additional
            /// rewards check and by the resource availability filter.
            /// </summary>
            private IServiceContainer _container;
            /// <summary>
            /// Null until ReplaceIcons is called. It is read as each view model is created, so a
            /// map set after a Create call but before enumeration is still applied.
            /// </summary>
            private IDictionary<string, string> _replacedIcons;
            /// <summary>
            /// One builder per category; registering a category again would keep only the last
            /// builder.
            /// </summary>
            private readonly IDictionary<RewardCategory, Func<IEnumerable<RewardViewModel>>> _factories = new Dictionary<RewardCategory, Func<IEnumerable<RewardViewModel>>>();
            private readonly ViewModelBase _parentViewModel;
            private readonly CommonRewardDef _rewardDef;

            public RewardsFactory(ViewModelBase parentViewModel, CommonRewardDef rewardDef)
            {
                _parentViewModel = parentViewModel;
                _rewardDef = rewardDef;

                RegisterFactory(RewardCategory.Resources, CreateResources);
                RegisterFactory(RewardCategory.Consumables, CreateConsumables);
                RegisterFactory(RewardCategory.HeroAbilities, CreateHeroAbilities);
                RegisterFactory(RewardCategory.Chests, CreateChests);
                RegisterFactory(RewardCategory.Heroes, CreateHeroes);
                RegisterFactory(RewardCategory.HeroParts, CreateHeroParts);

                // This must happen in the constructor, because every builder reads _container and
                // needs it set before any Create call.
                _parentViewModel.ShareContainer(this);
            }

            void IContainerDependent.SetContainer(IServiceContainer container)
            {
                _container = container;
            }

            /// <summary>
            /// Nothing to do when the container arrives; it is only read on demand.
            /// </summary>
            void IContainerDependent.OnContainerSet()
            {
            }

            void IContainerDependent.ShareContainer(IContainerDependent to)
            {
                to.SetContainer(_container);
            }

            /// <summary>
            /// Checked each time CreateRewards runs; a sequence already built keeps the decision
            /// taken at that moment.
            /// </summary>
            private bool CanShowAdditionalRewards => _container.Use<IDataCenter>().AdditionalRewardsModel.IsFeatureAvailable;

            private void RegisterFactory(RewardCategory category, Func<IEnumerable<RewardViewModel>> factory)
            {
                _factories[category] = factory;
            }

            #region Private methods

            /// <summary>
            /// Pairs one definition with the tier level its view models should show. The main
            /// definition gets no tier level, and each additional reward carries its own.
            /// </summary>
            private struct RewardsFactoryArguments
            {
                public RewardDef RewardDef { get; private set; }
                public int? RequiredTierLevel { get; private set; }

                public static RewardsFactoryArguments Create(RewardDef rewardDef) =>
                    new RewardsFactoryArguments { RewardDef = rewardDef };

                public static RewardsFactoryArguments Create(AdditionalRewardDef rewardDef) =>
                    new RewardsFactoryArguments { RewardDef = rewardDef, RequiredTierLevel = rewardDef.requiredTierLevel };
            }

            /// <summary>
            /// Shared shape of the per-category builders, so CreateRewards can run any of them for
            /// the main definition and for each additional one.
            /// </summary>
            private delegate IEnumerable<RewardViewModel> RewardsFactoryFunc(RewardsFactoryArguments arguments);

            /// <summary>
            /// An empty exclusion list lets every available resource through.
            /// </summary>
            private IEnumerable<RewardViewModel> CreateResources() =>
                CreateAllResourcesExcept(Array.Empty<string>());

            private IEnumerable<RewardViewModel> CreateConsumables(RewardsFactoryArguments arguments)
            {
                // A definition with no consumables gives an empty sequence rather than failing.
                if (arguments.RewardDef.consumables == null)
                    return Enumerable.Empty<RewardViewModel>();

                // Entries with a count of zero or below are dropped. For example, {a: 2, b: 0}
                // yields one view model, for a with count 2.
                return arguments.RewardDef.consumables.Where(item => item.Value > 0)
                    .Select(item => CreateConsumable(item.Key, item.Value, arguments.RequiredTierLevel));
            }

            private IEnumerable<RewardViewModel> CreateConsumables() =>
                CreateRewards(CreateConsumables);

            private IEnumerable<RewardViewModel> CreateHeroAbilities(RewardsFactoryArguments arguments)
            {
                if (arguments.RewardDef.heroAbilities == null)
                    return Enumerable.Empty<RewardViewModel>();

                // Unlike the counted categories, every hero ability entry becomes a view model,
                // with no count filter.
                return arguments.RewardDef.heroAbilities
                    .Select(item => CreateHeroAbility(item, arguments.RequiredTierLevel));
            }

            private IEnumerable<RewardViewModel> CreateHeroAbilities() =>
                CreateRewards(CreateHeroAbilities);

            private IEnumerable<RewardViewModel> CreateChests(RewardsFactoryArguments arguments)
            {
                if (arguments.RewardDef.chests == null)
                    return Enumerable.Empty<RewardViewModel>();

                return arguments.RewardDef.chests.Where(item => item.Value > 0)
                    .Select(item => CreateChest(item.Key, item.Value, arguments.RequiredTierLevel));
            }

            private IEnumerable<RewardViewModel> CreateChests() =>
                CreateRewards(CreateChests);

            private IEnumerable<RewardViewModel> CreateHeroes(RewardsFactoryArguments arguments)
            {
                if (arguments.RewardDef.heroes == null)
                    return Enumerable.Empty<RewardViewModel>();

                return arguments.RewardDef.heroes
                    .Select(item => CreateHero(item, arguments.RequiredTierLevel));
            }

            private IEnumerable<RewardViewModel> CreateHeroes() =>
                CreateRewards(CreateHeroes);

            private IEnumerable<RewardViewModel> CreateHeroParts(RewardsFactoryArguments arguments)
            {
                if (arguments.RewardDef.heroParts == null)
                    return Enumerable.Empty<RewardViewModel>();

                return arguments.RewardDef.heroParts.Where(item => item.Value > 0)
                    .Select(item => CreateHeroPart(item.Key, item.Value, arguments.RequiredTierLevel));
            }

            private IEnumerable<RewardViewModel> CreateHeroParts() =>
                CreateRewards(CreateHeroParts);

            /// <summary>
            /// Shared path for all counted rewards. It creates a child of the parent, wraps the id
            /// and count with the tier level, initializes the view model, then applies the icon map
            /// current at that moment.
            /// </summary>
            private RewardViewModel CreateCommonReward<T>(string resourceId, int count, int? requiredTierLevel) where T : CommonRewardViewModel
            {
                var viewModel = _parentViewModel.CreateChildViewModel<T>();
                var data = new CommonRewardData(resourceId, count);
                var reward = new RewardData<CommonRewardData>(data, requiredTierLevel);
                viewModel.Initialize(reward);
                viewModel.ReplaceIcons(_replacedIcons);
                return viewModel;
            }

            private RewardViewModel CreateResource(string resourceId, int count, int? requiredTierLevel) =>
                CreateCommonReward<ResourcesRewardViewModel>(resourceId, count, requiredTierLevel);

            private RewardViewModel CreateConsumable(string consumableId, int count, int? requiredTierLevel) =>
                CreateCommonReward<ConsumableRewardViewModel>(consumableId, count, requiredTierLevel);            
            
            private RewardViewModel CreateChest(string chestId, int count, int? requiredTierLevel) =>
                CreateCommonReward<ChestRewardViewModel>(chestId, count, requiredTierLevel);            
            
            private RewardViewModel CreateHeroPart(string heroPartId, int count, int? requiredTierLevel) =>
                CreateCommonReward<HeroPartRewardViewModel>(heroPartId, count, requiredTierLevel);

            /// <summary>
            /// Heroes and hero abilities pass their whole definition instead of an id and count,
            /// but follow the same create, initialize and replace-icons order.
            /// </summary>
            private RewardViewModel CreateHero(HeroBoostRewardDef def, int? requiredTierLevel)
            {
                var viewModel = _parentViewModel.CreateChildViewModel<HeroRewardViewModel>();
                var reward = new RewardData<HeroBoostRewardDef>(def, requiredTierLevel);
                viewModel.Initialize(reward);
                viewModel.ReplaceIcons(_replacedIcons);
                return viewModel;
            }

            private RewardViewModel CreateHeroAbility(HeroAbilityReward def, int? requiredTierLevel)
            {
                var viewModel = _parentViewModel.CreateChildViewModel<HeroAbilityRewardViewModel>();
                var reward = new RewardData<HeroAbilityReward>(def, requiredTierLevel);
                viewModel.Initialize(reward);
                viewModel.ReplaceIcons(_replacedIcons);
                return viewModel;
            }

            private int? GetRequiredTierLevel(RewardDef rewardDef)
            {
                return rewardDef is AdditionalRewardDef additionalRewardDef
                    ? additionalRewardDef.requiredTierLevel
                    : (int?)null;
            }

            /// <summary>
            /// Runs the builder on the main definition first. It then appends the builder's output
            /// for each additional reward, sorted by required tier level, so tiers given as 3, 1, 2
            /// follow the main items as 1, 2, 3. With no additional rewards, or with the feature
            /// off, only the main items are returned.
            /// </summary>
            private IEnumerable<RewardViewModel> CreateRewards(RewardsFactoryFunc rewardsFactory)
            {
                // The main definition carries no tier level, so its view models get null.
                var result = rewardsFactory(RewardsFactoryArguments.Create((RewardDef)_rewardDef));

                var additionalRewards = _rewardDef.additionalRewards;

                if (additionalRewards == null || !CanShowAdditionalRewards)
                    return result;

                var additionalModels = additionalRewards
                    .OrderBy(rewards => rewards.requiredTierLevel)
                    .Select(RewardsFactoryArguments.Create)
                    .SelectMany(arguments => rewardsFactory(arguments));

                return result.Concat(additionalModels);
            }

            /// <summary>
            /// Keeps a resource only if its amount is above zero, the player has it among available
            /// resources, and the caller's filter accepts it. Output follows the order returned by
            /// GetDataSorted.
            /// </summary>
            private IEnumerable<RewardViewModel> CreateResources(RewardsFactoryArguments arguments, Func<string, bool> filter)
            {
                if (arguments.RewardDef.resources == null)
                    return Enumerable.Empty<RewardViewModel>();

                // The availability set is read when the builder runs, not when its result is
                // enumerated.
                var playerModel = _container.Use<IDataCenter>().PlayerModel;
                // A null list from the player model counts as empty. "real" is always added, so it
                // passes the availability check even when the player's list lacks it.
                var availables = new HashSet<string>(playerModel.GetAvailableResources() ?? Enumerable.Empty<string>())
                {
                    "real"
                };

                return PlayerResources.Create(arguments.RewardDef.resources)
                    .GetDataSorted()
                    .Where(item => item.Value > 0 && availables.Contains(item.Key) && filter(item.Key))
                    .Select(item => CreateResource(item.Key, item.Value, arguments.RequiredTierLevel));
            }

            /// <summary>
            /// Routing through CreateRewards applies the same filter to the additional rewards.
            /// </summary>
            private IEnumerable<RewardViewModel> CreateResources(Func<string, bool> filter) =>
                CreateRewards(arguments => CreateResources(arguments, filter));

            #endregion
            
            #region IRewardsFactory

            /// <summary>
            /// Runs the builder of every registered category not listed; repeated entries in the
            /// list do not matter because it becomes a set. The builders run during this call, but
            /// view models are only made on enumeration.
            /// </summary>
            public IEnumerable<RewardViewModel> CreateAllExcept(params RewardCategory[] categories)
            {
                var exceptList = new HashSet<RewardCategory>(categories);
                var allRewardsNotExcepted = Enumerable.Empty<RewardViewModel>();

                foreach (var category in _factories.Keys)
                {
                    if (exceptList.Contains(category))
                        continue;

                    allRewardsNotExcepted = allRewardsNotExcepted.Concat(_factories[category]());
                }

                return allRewardsNotExcepted;
            }

            public IEnumerable<RewardViewModel> CreateAll(params RewardCategory[] categories)
            {
                // Requested categories with no registered builder are skipped. A category listed
                // twice yields its rewards twice, in the order the categories are given.
                return categories.Where(category => _factories.ContainsKey(category)).SelectMany(category => _factories[category]());
            }

            public IEnumerable<RewardViewModel> CreateAllResourcesExcept(params string[] resources)
            {
                var exceptList = new HashSet<string>(resources);
                // Passing no names keeps every available resource.
                return CreateResources(resource => !exceptList.Contains(resource));
            }

            public IEnumerable<RewardViewModel> CreateResources(params string[] resources)
            {
                var includeList = new HashSet<string>(resources);
                // Passing no names keeps nothing, so the result is empty.
                return CreateResources(resource => includeList.Contains(resource));
            }

            public void ReplaceIcons(IDictionary<string,string> icons)
            {
                // Stores the given dictionary itself; changes made to it later show up in view
                // models created afterwards.
                _replacedIcons = icons;
            }

            #endregion
        }

    }
}
