/*
 * Supplies the safe's item view models. When the container is set, it takes the resource types
 * from the model's capacity table, sorts them with the PlayerResources comparer, keeps at most
 * five, and makes one child item per type, keyed by type. Initialize can then give listed items a
 * bonus to hold back, ApplyBonuses releases them, and CreateLocksViewModel gives the safe its
 * locks child.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Services.ModelServices.Events;
using static Rambo.Models.Comparers;

namespace Rambo.Gui.Controllers.PiggyBank
{
    public class PiggyBankSafeViewModel : ViewModelBase
    {
        private const int MaxElementsCount = 5;

        /// <summary>
        /// Filled only in OnContainerSet, so Initialize and ApplyBonuses depend on that having run
        /// first.
        /// </summary>
        private Dictionary<string, PiggyBankSafeItemViewModel> _items;
        
        public PiggyBankSafeViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public bool IsAvailable => DataCenter.PiggyBankModel.IsAvailable;

        public IEnumerable<PiggyBankSafeItemViewModel> Items => _items.Values;

        private PiggyBankSafeItemViewModel CreateItemViewModel(string resourceType)
        {
            var viewModel = CreateChildViewModel<PiggyBankSafeItemViewModel>();
            viewModel.Initialize(resourceType);
            return viewModel;
        }

        private void SetResourcesBonuses(Dictionary<string, int> resourcesRewardBonus)
        {
            // A null map, the default, leaves every item without a bonus.
            if (resourcesRewardBonus == null) return;

            foreach (var bonus in resourcesRewardBonus)
            {
                // Bonuses for resources that aren't among the shown items are ignored, such as a
                // sixth resource dropped by the limit.
                if (!_items.ContainsKey(bonus.Key)) continue;
                _items[bonus.Key].SetBonus(bonus.Value);
            }
        }

        private void CreateItems()
        {
            // Keys of the capacity table are unique, so ToDictionary can't meet a duplicate type
            // here.
            _items = DataCenter.PiggyBankModel.GetResourcesCapacity().Keys
                .OrderBy(resource => resource, PlayerResources)
                .Take(MaxElementsCount)
                .ToDictionary(resourceType => resourceType, CreateItemViewModel);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            CreateItems();
        }

        public void Initialize(Dictionary<string, int> resourcesRewardBonus = null)
        {
            SetResourcesBonuses(resourcesRewardBonus);
        }

        public PiggyBankLocksViewModel CreateLocksViewModel()
        {
            return CreateChildViewModel<PiggyBankLocksOpenOneViewModel>();
        }

        public void ApplyBonuses()
        {
            foreach (var item in Items)
            {
                item.ApplyBonus();
            }
        }
    }
}
