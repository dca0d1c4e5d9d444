using Rambo.Initialization.Abstract;

namespace Rambo.Initialization.Tasks
{
    /// <summary>
    /// The player has accepted the terms of use before the start began; the acceptance is recorded
    /// in the game state once, with the acceptTermsOfUse command.
    /// </summary>
    public class TermsOfUseTask : LoadingNode
    {
        private readonly InitSharedLogicTask _sharedLogicTask;

        public TermsOfUseTask(InitSharedLogicTask sharedLogicTask)
        {
            _sharedLogicTask = sharedLogicTask;
        }

        public override string ErrorCode
        {
            get { return "TOU"; }
        }

        protected override void OnExecute()
        {
            var logic = _sharedLogicTask.Logic;
            if (logic.Data.self.isTermsOfUseAccepted != true)
            {
                logic.Commands.AcceptTermsOfUse(null);
            }
        }
    }
}
