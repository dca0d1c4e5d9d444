/*
 * Initializes the view factory with the global resource storage and the dynamic canvas with the
 * data center, both resolved from the service container. ResourceStorage.Instance is read here, so
 * the resources task must already have run.
 */
using Rambo.Configuration;
using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Initialization.Abstract;
using Rambo.Services.ModelServices;
using Elravan.Common;
using Elravan.Resources;

namespace Rambo.Initialization.Tasks
{
    public class InitViewTask : LoadingNode
    {
        private readonly InitDataCenterTask _dataTask;
        private IServiceContainer _container;

        public InitViewTask(IServiceContainer container)
        {
            _container = container;
        }

        public override string ErrorCode { get { return "IGT"; } }

        protected override void OnExecute()
        {
            _container.Use<IViewFactory>().Init(ResourceStorage.Instance);
            DynamicCanvas.Instance.Init(_container.Use<IDataCenter>());
        }
    }
}
