/*
 * JSON shape of a dialog the server asks the client to show, read by ServerDialogManager. It has a
 * title, a message, buttons and a stopProcessing flag. Each button has its own title, its own
 * stopProcessing flag and a list of named actions with free-form parameters.
 */
using JsonFx.Json;

namespace Rambo.Server {
    public class ServerButtonAction {
        [JsonName("action")]
        public string Action { get; private set; }
        [JsonName("parameters")]
        public System.Collections.Generic.Dictionary<string, object> Parameters { get; private set; }
    }

    public class ServerDialogButtonData {
        [JsonName("title")]
        public string Title { get; private set; }
        [JsonName("stopProcessing")]
        public bool StopProcessing { get; private set; }
        [JsonName("actions")]
        public ServerButtonAction[] Actions { get; private set; }
    }

    public class ServerDialogData {
        [JsonName("title")]
        public string Title { get; private set; }
        [JsonName("message")]
        public string Message { get; private set; }
        [JsonName("stopProcessing")]
        public bool StopProcessing { get; private set; }
        [JsonName("buttons")]
        public ServerDialogButtonData[] Buttons { get; private set; }
    }
}
