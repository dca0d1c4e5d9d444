/*
 * Resolves the clan inviting service from the shared container and calls its Init when the node
 * executes. Errors are reported under this task's own code.
 */
using Rambo.Initialization.Abstract;
using Rambo.Services;
using Elravan.Common;

namespace Rambo.Initialization.Tasks
{
  public class InitClanInvitingServiceTask : LoadingNode
  {
    private readonly IServiceContainer _container;

    public InitClanInvitingServiceTask(IServiceContainer container)
    {
      _container = container;
    }

    public override string ErrorCode
    {
      get
      {
        return "ICIS";
      }
    }

    protected override void OnExecute()
    {
      _container.Use<IClanInvitingService>().Init();
    }
  }
}
