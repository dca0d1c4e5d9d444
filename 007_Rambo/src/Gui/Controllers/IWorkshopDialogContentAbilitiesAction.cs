/*
 * Disposable abilities part of the workshop dialog, set up from shared logic, the GUI manager and
 * the data center, and hidden on demand.
 */
using System;
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers
{
    public interface IWorkshopDialogContentAbilitiesAction : IDisposable
    {
        void Init(ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter);
        void Hide();
    }
}
