/*
 * Resolves the data center from the container, keeps it in DataCenter for later use, and calls
 * Init on it.
 */
using Rambo.Initialization.Abstract;
using Rambo.Services.ModelServices;

using Elravan.Common;


namespace Rambo.Initialization.Tasks
{
  public class InitDataCenterTask : LoadingNode
  {
    private readonly IServiceContainer _container;
    public InitDataCenterTask(IServiceContainer container)
    {
      _container = container;
    }

    public override string ErrorCode
    {
      get
      {
        return "IDC";
      }
    }

    /// <summary>
    /// Null until the node has executed.
    /// </summary>
    public IDataCenter DataCenter
    {
      get;
      private set;
    }

    protected override void OnExecute()
    {
      DataCenter = _container.Use<IDataCenter>();
      DataCenter.Init();
    }
  }
}
