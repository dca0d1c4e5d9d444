/*
 * Declares a resettable view service that is set up through Init.
 */
using Rambo.Common;
using Rambo.Services.ModelServices;

using Elravan.Common;

namespace Rambo.Services.ViewServices
{
	public interface IInformersWatcher : IViewService, IResettable
    {
        void Init();
    }
}
