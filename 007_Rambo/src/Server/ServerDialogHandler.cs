/*
 * Response handler that looks for a "dialog" object in the JSON body of a server response and
 * hands it to a ServerDialogManager. The manager's Complete result becomes this handler's done
 * result.
 */
using JsonFx.Json;
using Elravan.Server;
using Rambo.Configuration;
using Rambo.Server;
using Rambo.Services.ViewServices;
using Server;

namespace Rambo.Server
{
    public class ServerDialogHandler : ResponseHandler
    {
        readonly IGuiManager _guiManager;

        public ServerDialogHandler(IGuiManager gui)
        {
            _guiManager = gui;
        }

        protected override void ProcessAction(HttpRequest requset)
        {
            // Responses that are not from the server URL, or that carry no dialog, finish at once
            // with true.
            if (requset == null || !Config.Instance.IsServerUrl(requset.Url) || requset.JsonBody == null || !requset.JsonBody.ContainsKey("dialog"))
            {
                ProcessDoneEvent(true);
                return;
            }

            ServerDialogData dialog = JsonReader.CoerceType<ServerDialogData>(requset.JsonBody["dialog"]);

            var manager = new ServerDialogManager(_guiManager, dialog);
            manager.Complete += ProcessDoneEvent;
            manager.ProcessAction();
        }
    }
}
