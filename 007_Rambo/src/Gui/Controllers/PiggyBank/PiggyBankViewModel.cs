/*
 * Exposes piggy bank state to the main window and refreshes it when the bank is opened or reset. A
 * single locks child, created on first access, uses the open-all policy. Each event resets the
 * lock flags before raising the window's properties again.
 */
using Elravan.Locale;
using Rambo.Models;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.PiggyBank
{
    public class PiggyBankViewModel : ViewModelBase
    {
        private PiggyBankLocksViewModel locksViewModel;

        public PiggyBankViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private PiggyBankModel Model => DataCenter.PiggyBankModel;
        
        public bool IsEmpty => Model.IsEmpty;

        /// <summary>
        /// The countdown is null until the bank has been opened, which hides the timer.
        /// </summary>
        public double? ResetRemainingTime => !Model.WasOpened ? (double?) null : Model.ResetRemainingTime;
        public bool IsLocked => Model.IsLocked;

        public LocalizedString StateText
        {
            get
            {
                // The opened text takes priority over the locked one; when neither applies the
                // result is null and the label hides.
                if (Model.WasOpened)
                    return "piggy_bank_window_was_opened_state".Localize();

                return Model.IsLocked ? "piggy_bank_window_locked_state".Localize() : null;
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards, so the window always binds the same
        /// child.
        /// </summary>
        public PiggyBankLocksViewModel LocksViewModel => locksViewModel ?? (locksViewModel = CreateLocksViewModel());

        private PiggyBankLocksViewModel CreateLocksViewModel()
        {
            return CreateChildViewModel<PiggyBankLocksOpenAllViewModel>();
        }
        
        private void OnPiggyBankChanged<T>(T parameters)
        {
            // Reset reapplies the initial flags, which under the open-all policy mark every lock
            // opened.
            LocksViewModel.Reset();
            PropertyChanged(() => IsEmpty);
            PropertyChanged(() => ResetRemainingTime);
            PropertyChanged(() => IsLocked);
            PropertyChanged(() => StateText);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            // One generic handler serves both events and ignores their data.
            Use<IEventDispatcher>().Subscribe<PiggyBankOpened>(this, OnPiggyBankChanged);
            Use<IEventDispatcher>().Subscribe<PiggyBankReseted>(this, OnPiggyBankChanged);
        }
    }
}
