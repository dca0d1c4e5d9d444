/*
 * Wraps the piggy bank model for the opening scenario. It exposes flags for permission, overhead
 * and ignored locks, runs an ordered validation that stops at the first failing check with a
 * localized message, and makes the opening call itself.
 */
using Elravan.Locale;
using Rambo.Models;

namespace Rambo.Gui.Controllers.PiggyBank
{
    public class PiggyBankOpenScenarioViewModel : ViewModelBase
    {
        public PiggyBankOpenScenarioViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private PiggyBankModel Model => DataCenter.PiggyBankModel;

        public bool CanOpen => Model.CanOpenPiggyBank;
        public bool HasOverhead => Model.CheckStorageOverhead();
        public bool IsLocksIgnored => Model.IsLocksIgnored;

        public bool Validate(out LocalizedString message)
        {
            message = null;

            // A disallowed open fails with a null message, because the scenario shows the
            // subscription window for that case instead.
            if (!CanOpen) return false;

            if (!Model.IsAvailable)
            {
                message = "piggy_bank_not_available_message".Localize();
                return false;
            }

            if (Model.IsEmpty)
            {
                message = "piggy_bank_empty_message".Localize();
                return false;
            }

            // Storage fullness is checked last, only after availability and emptiness pass.
            if (!Model.CheckStorageFullness())
            {
                message = "piggy_bank_storage_fullness_message".Localize();
                return false;
            }

            return true;
        }

        public void OpenPiggyBank()
        {
            Model.OpenPiggyBank();
        }
    }
}
