/*
 * Completes as soon as it executes and does nothing else; it never touches the container it
 * stores.
 */
using Rambo.Initialization.Abstract;
using Elravan.Common;

namespace Rambo.Initialization.Tasks
{
  public class InitAppleIDFATaskAsync : LoadingNodeAsync
  {
    private readonly IServiceContainer _container;
        
    public InitAppleIDFATaskAsync(IServiceContainer container)
    {
      _container = container;
    }

    public override string ErrorCode
    {
      get
      {
        return "IAppIDFA";
      }
    }

    protected override void OnExecute()
    {
      OnComplete();
    }
  }
}
