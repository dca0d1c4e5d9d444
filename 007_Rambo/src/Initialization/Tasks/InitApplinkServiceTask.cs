/*
 * Creates the app link service on top of the shared logic, handles any links stored earlier, and
 * then registers one factory per link provider type.
 */
using Rambo.Initialization.Abstract;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.AppLinks;
using Rambo.Services.ModelServices.AppLinks.Concrete;
using Rambo.SharedLogic;


namespace Rambo.Initialization.Tasks
{
  internal class InitApplinkServiceTask : LoadingNode
  {
    private InitSharedLogicTask _logicTask;
    private InitPluginsTask _pluginsTask;

    public IAppLinkService AppLinkService { get; private set; }

    public InitApplinkServiceTask(InitSharedLogicTask sharedLogicTask, InitPluginsTask pluginsTask)
    {
      _logicTask = sharedLogicTask;
      _pluginsTask = pluginsTask;
    }

    protected override void OnExecute()
    {
      AppLinkService = new AppLinkService(_logicTask.Logic);
      // Stored links are handled before any provider is registered.
      AppLinkService.HandleStoredLinks();

      AppLinkService.RegisterLinkProvider<FbAppLinkProvider>(() => new FbAppLinkProvider());
      // The lambda reads DeviceInfo from the plugins task when the factory is invoked, not when it
      // is registered.
      AppLinkService.RegisterLinkProvider<IntentAppLinkProvider>(() => new IntentAppLinkProvider(_pluginsTask.DeviceInfo));
      AppLinkService.RegisterLinkProvider<TestAppLinkProvider>(() => new TestAppLinkProvider());
      AppLinkService.RegisterLinkProvider<PushAppLinkProvider>(() => new PushAppLinkProvider());
      AppLinkService.RegisterLinkProvider<AdjustAppLinkProvider>(() => new AdjustAppLinkProvider());
    }
  }
}
