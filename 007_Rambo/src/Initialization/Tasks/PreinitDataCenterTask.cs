/*
 * Loading step that resolves the IDataCenter from the service container and calls its
 * BeforeSharedLogicInited hook.
 */
using Rambo.Initialization.Abstract;
using Rambo.Services.ModelServices;
using Elravan.Common;

namespace Rambo.Initialization.Tasks
{
	public class PreinitDataCenterTask : LoadingNode
	{
		public PreinitDataCenterTask(IServiceContainer container)
		{
			_container = container;
		}

		protected override void OnExecute()
		{
			IDataCenter dataCenter = _container.Use<IDataCenter>();
			dataCenter.BeforeSharedLogicInited();
		}

		private readonly IServiceContainer _container;
	}
}
