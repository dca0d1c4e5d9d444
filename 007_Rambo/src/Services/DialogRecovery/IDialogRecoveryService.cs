/*
 * A resettable view service for dialog recovery, started through Initialize.
 */
using Elravan.Common;

namespace Rambo.Services.DialogRecovery {
    public interface IDialogRecoveryService : IViewService, IResettable {
        void Initialize();
    }
}
