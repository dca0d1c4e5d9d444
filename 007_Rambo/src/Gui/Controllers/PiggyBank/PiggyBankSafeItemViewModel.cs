/*
 * Per-resource view model for the safe. It reports the model's value for one resource minus a
 * pending bonus, which holds the bonus portion back until ApplyBonus clears it. Clearing the
 * bonus, or a PiggyBankOpened event, marks the item highlightable and re-raises CurrentValue for
 * the bound view.
 */
using Rambo.Models;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.PiggyBank
{
    public class PiggyBankSafeItemViewModel : ViewModelBase
    {
        private int? _bonus;

        public PiggyBankSafeItemViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private PiggyBankModel Model => DataCenter.PiggyBankModel;
        public override bool CanRefreshBindings => false;

        public string ResourceType { get; private set; }

        public int Capacity => Model.GetResourceCapacity(ResourceType);
        /// <summary>
        /// For example, a stored 120 with a bonus of 20 shows 100, and with no bonus nothing is
        /// subtracted.
        /// </summary>
        public int CurrentValue => Model.GetResourceValue(ResourceType) - _bonus.GetValueOrDefault();
        public bool IsCapped => CurrentValue >= Capacity;
        public bool IsEmpty => CurrentValue == 0;
        public bool IsHighlightable { get; private set; }

        public void Initialize(string resourceType)
        {
            ResourceType = resourceType;
        }

        public void SetBonus(int bonusValue)
        {
            _bonus = bonusValue;
        }

        public void ApplyBonus()
        {
            // Without a pending bonus nothing changes, so highlighting stays off.
            if (!_bonus.HasValue) return;

            _bonus = null;
            ChangeProperty(() => IsHighlightable, true);
            PropertyChanged(() => CurrentValue);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            Use<IEventDispatcher>().Subscribe<PiggyBankOpened>(this, OnPiggyBankOpened);
        }

        private void OnPiggyBankOpened(PiggyBankOpened eventData)
        {
            ChangeProperty(() => IsHighlightable, true);
            PropertyChanged(() => CurrentValue);
        }
    }
}
