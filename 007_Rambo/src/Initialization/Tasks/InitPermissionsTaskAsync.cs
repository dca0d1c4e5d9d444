/*
 * Requests the Android external storage write permission with a localized explanation dialog, and
 * completes once the permission tool reports back. The task completes whether the permission was
 * granted or refused.
 */
using Elravan.Locale;
using Elravan.Log;
using Rambo.Initialization.Abstract;
using Rambo.Tools;

namespace Rambo.Initialization.Tasks
{
    public class InitPermissionsTaskAsync : LoadingNodeAsync
    {
        // const for request
        private const string StoragePermissionTitle = "needPermissionKey";
        private const string OkButton = "ok_button";
        private const string StoragePermissionBody = "storage_explanation";
        private const string AppName = "app_settings_name";

        private const PermissionsTool.AndroidPermission StoragePermission =
            PermissionsTool.AndroidPermission.WRITE_EXTERNAL_STORAGE;

        public InitPermissionsTaskAsync()
        {
        }

        public override string ErrorCode
        {
            get { return "GPT"; }
        }

        protected override void OnExecute()
        {
            Tracer.Log("start getting permission " + StoragePermission, TagType.ErrorHandled);

            // Subscribing before the request ensures a callback raised during GrantPermission is
            // still received.
            PermissionsTool.PermissionRequestCallback += PermissionRequestCallback;
            PermissionsTool.GrantPermission(StoragePermission, StoragePermissionTitle.Localize(), OkButton.Localize(),
                StoragePermissionBody.Localize(), AppName.Localize());
        }

        private void PermissionRequestCallback(bool b)
        {
            // The handler removes itself so a later permission result cannot complete this task
            // again; the granted flag is not inspected.
            PermissionsTool.PermissionRequestCallback -= PermissionRequestCallback;
            OnComplete();
        }
    }
}
