/*
 * Resolves the data center from the shared container and initialises the headhunting model it
 * holds; the task does nothing else.
 */
using Elravan.Common;
using Rambo.Initialization.Abstract;
using Rambo.Services.ModelServices;

namespace Rambo.Initialization.Tasks
{
  public class InitClanHeadhuntingTask : LoadingNode
  {
    private readonly IServiceContainer _container;

    public InitClanHeadhuntingTask(IServiceContainer container)
    {
      _container = container;
    }

    public override string ErrorCode
    {
      get
      {
        return "ICHH"; // init clan headhunting
      }
    }

    protected override void OnExecute()
    {
      var headhuntingModel = _container.Use<IDataCenter>().HeadhuntingModel;

      headhuntingModel.Initialize();
    }
  }
}
