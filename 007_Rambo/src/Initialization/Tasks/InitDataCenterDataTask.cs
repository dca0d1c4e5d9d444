/*
 * Resolves the data center from the container and calls InitWithData on it. Unlike
 * InitDataCenterTask, it calls InitWithData rather than Init and does not override the error code.
 */
using Rambo.Initialization.Abstract;
using Rambo.Services.ModelServices;
using Elravan.Common;

namespace Rambo.Initialization.Tasks
{
  public class InitDataCenterDataTask : LoadingNode
  {
    private readonly IServiceContainer _container;
    public InitDataCenterDataTask(IServiceContainer container)
    {
      _container = container;
    }

    protected override void OnExecute()
    {
      var dataCenter = _container.Use<IDataCenter>();
      dataCenter.InitWithData();
    }
  }
}
