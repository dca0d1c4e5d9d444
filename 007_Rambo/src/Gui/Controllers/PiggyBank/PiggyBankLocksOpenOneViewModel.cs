namespace Rambo.Gui.Controllers.PiggyBank
{
    /// <summary>
    /// The locks of the piggy bank's safe, which opens one lock at a time: they start with the
    /// locks opened before the last one, so the update shows the last opened lock opening.
    /// </summary>
    public class PiggyBankLocksOpenOneViewModel : PiggyBankLocksViewModel
    {
        public PiggyBankLocksOpenOneViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// With 2 locks opened, only index 0 starts opened.
        /// </summary>
        protected override bool InitializeOpenedState(int lockIndex)
        {
            return lockIndex < OpenedCount - 1;
        }

        protected override bool UpdateOpenedState(int lockIndex)
        {
            return lockIndex < OpenedCount;
        }
    }
}
