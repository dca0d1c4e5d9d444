/*
 * Lock-state policy in which every lock starts opened, and an update leaves opened only the
 * indexes below OpenedCount.
 */
namespace Rambo.Gui.Controllers.PiggyBank
{
    public class PiggyBankLocksOpenAllViewModel : PiggyBankLocksViewModel
    {
        public PiggyBankLocksOpenAllViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        protected override bool InitializeOpenedState(int lockIndex)
        {
            return true;
        }

        protected override bool UpdateOpenedState(int lockIndex)
        {
            // With OpenedCount 2 and four locks, indexes 0 and 1 stay opened and 2 and 3 close.
            return lockIndex < OpenedCount;
        }
    }
}
