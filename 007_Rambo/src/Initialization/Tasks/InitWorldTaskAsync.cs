/*
 * Hands the world state fetched by GetWorldTaskAsync to the shared logic. The task completes when
 * the logic reports it is initialized, or fails when a command fails first. Clan data is set
 * before InitState is called, and whichever outcome arrives first removes the CommandFailed
 * handler, so a later command failure does not reach this task.
 */
using Rambo.Configuration;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using Rambo.SharedLogic;

namespace Rambo.Initialization.Tasks
{
    public class InitWorldTaskAsync : LoadingNodeAsync
    {
        private readonly InitSharedLogicTask _sharedLogicTask;
        private readonly GetWorldTaskAsync _getWorldTaskAsync;

        public InitWorldTaskAsync(InitSharedLogicTask sharedLogicTask, GetWorldTaskAsync getWorldTaskAsync)
        {
            _getWorldTaskAsync = getWorldTaskAsync;
            _sharedLogicTask = sharedLogicTask;
        }

        public override string ErrorCode
        {
            get { return "IWT"; }
        }

        private ISharedLogic Logic
        {
            get { return _sharedLogicTask.Logic; }
        }
        protected override float GetTotalVolume()
        {
            return 3500f;
        }

        protected override void OnExecute()
        {
            Logic.CommandFailed += OnCommandFailed;
            Logic.SetClanData(_getWorldTaskAsync.ClanData);
            Logic.InitState(_getWorldTaskAsync.WorldState,
                _getWorldTaskAsync.Services,
                Config.Instance.Platform,
                OnSharedLogicInited);
        }

        private void OnCommandFailed(string error)
        {
            Logic.CommandFailed -= OnCommandFailed;

            // The error text is wrapped in a LoadingNodeFailedException that names this task as
            // the failing node.
            OnError(new LoadingNodeFailedException(this, error));
        }

        private void OnSharedLogicInited()
        {
            Logic.CommandFailed -= OnCommandFailed;

            OnComplete();
        }
    }
}
