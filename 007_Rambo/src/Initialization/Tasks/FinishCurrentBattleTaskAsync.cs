/*
 * Makes sure the player has no unfinished battle before loading goes on. With no current battle
 * the node completes at once. Otherwise it asks the server to finalize the battle and listens to
 * the shared processing-queue error event until the battle callback or an error arrives. After a
 * successful finalize it runs the check again, so it completes only once the current battle is
 * gone.
 */
using System;
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;

namespace Rambo.Initialization.Tasks
{
  internal class FinishCurrentBattleTaskAsync : LoadingNodeAsync
  {
    private readonly IServiceContainer _container;
    private ServerCommandTask _task;

    public FinishCurrentBattleTaskAsync(IServiceContainer container)
    {
      _container = container;
    }

    protected override void OnExecute()
    {
      var sharedLogic = _container.Use<ISharedLogic>();
      if (sharedLogic.Data.self.currentBattle == null)
      {
        OnComplete();
      }
      else
      {
        _task = sharedLogic.ServerCommands.FinalizeCurrentBattle(OnBattleFinished);
        sharedLogic.ProcessingQueueError += OnError;
      }
    }

    /// <summary>
    /// Returns null when there is no task or no result, so the log line and the failure exception
    /// then carry no server message.
    /// </summary>
    private static string GetMessage(IProcessingTask task)
    {
      if (task == null || task.Result == null)
      {
        return null;
      }
      return task.Result.Message;
    }

    private void OnError(IProcessingTask errorTask)
    {
      Tracer.LogError("Processing error during FinishCurrentBattleTaskAsync" + Environment.NewLine + GetMessage(errorTask), TagType.Auth);
      // Any queue error while waiting fails this node; if the error came from another task, the
      // pending finalize request is stopped first.
      if (errorTask == _task)
      {
        Tracer.LogError("FinalizeCurrentBattle finished with error!", TagType.Auth);
      }
      else
      {
        _task.Stop();
      }
      _container.Use<ISharedLogic>().ProcessingQueueError -= OnError;
      Error(_task);
    }

    private void Error(IProcessingTask processingTask)
    {
      base.OnError(new LoadingNodeFailedException(this, GetMessage(processingTask)));
    }

    private void OnBattleFinished()
    {
      _container.Use<ISharedLogic>().ProcessingQueueError -= OnError;
      OnExecute();
    }
  }
}
