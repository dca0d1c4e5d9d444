/*
 * Reports device facts to the app: storage and memory sizes in megabytes, identifiers, proxy and
 * network state, hardware support and country code. It also offers native actions such as copying
 * to the clipboard and sending mail with an attachment.
 */
using Elravan.Auth;
using Elravan.Common;

namespace Elravan.Native.DeviceInfo
{
    public interface IDeviceInfoProvider : IOdinProvider, IModelService
    {
        bool IsStorageAvailable();
        float GetTotalSpaceMb();
        float GetFreeSpaceMb();
        float GetAppSpaceUsageMb();
        float GetUsedMemoryMb();
        float GetAvailableMemoryMb();
        float GetTotalMemoryMb();
        string GetAdvertisingId();
        string GetMacAddress();
        string GetDeviceId();
        string GetProxy();
        bool IsNetworkConnected();
        string GetNetworkType();
        bool IsHardwareSupported();
        void CopyToClipboard(string str);
        string GetDeviceCountryCode();
        void SendMail(string email, string title, string message, string attachmentUri);
        string getLauncherURI();
    }
}
