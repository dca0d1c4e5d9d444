/*
 * Reloads the app for a given reason, or builds a reload dialog from an error code and an optional
 * title. The withSendLog flag defaults to true.
 */
using Elravan.Common;
using Rambo.Gui.Controllers;
using Rambo.Utils;

namespace Rambo.Services {
    public interface IReloader : IServiceBase {
        SimpleDialog ReloadAppDialog(ComplexErrorCode errorCode, bool withSendLog = true);

        SimpleDialog ReloadAppDialog(ComplexErrorCode errorCode, string title, bool withSendLog = true);

        void ReloadApp(string reason);
    }
}
