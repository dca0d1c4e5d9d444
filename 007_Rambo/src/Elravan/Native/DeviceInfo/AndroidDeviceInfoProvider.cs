/*
 * Answers the device information interface from the machine the player runs on. Disk figures come
 * from the drive holding persistentDataPath, memory from the current process and the engine's
 * SystemInfo, and the region from the process's current culture. Network, storage and hardware
 * checks always say yes. Identifiers other than the engine's device id are empty, null or fixed,
 * and clipboard and mail requests only write a trace.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Elravan.Common;
using Elravan.Log;
using UnityEngine;

namespace Elravan.Native.DeviceInfo
{
    /// <summary>
    /// The device's storage, memory, network and identifiers. A headless player reads them from
    /// the machine it runs on: the device id is the engine's deviceUniqueIdentifier (also the ODIN
    /// link id), there is no advertising id or proxy, and the clipboard and mail are logged.
    /// </summary>
    public class AndroidDeviceInfoProvider : ServiceBase, IDeviceInfoProvider
    {
        /// <summary>
        /// Bytes per megabyte; 1073741824 bytes divide to 1024 MB.
        /// </summary>
        private const float Mb = 1024f * 1024f;

        public string GetOdin()
        {
            // The same value as GetDeviceId.
            return GetDeviceId();
        }

        public bool IsStorageAvailable()
        {
            return true;
        }

        public float GetTotalSpaceMb()
        {
            return Drive().TotalSize / Mb;
        }

        public float GetFreeSpaceMb()
        {
            return Drive().AvailableFreeSpace / Mb;
        }

        public float GetAppSpaceUsageMb()
        {
            // With no data folder yet, usage is 0 rather than an exception from GetFiles.
            if (!Directory.Exists(Application.persistentDataPath))
                return 0;

            // Walks every subfolder, so the cost grows with the number of saved files.
            return Directory.GetFiles(Application.persistentDataPath, "*", SearchOption.AllDirectories)
                       .Sum(f => new FileInfo(f).Length) / Mb;
        }

        public float GetUsedMemoryMb()
        {
            // The working set of this process in bytes, converted to MB.
            return Process.GetCurrentProcess().WorkingSet64 / Mb;
        }

        public float GetAvailableMemoryMb()
        {
            // Both sides are in MB. The clamp turns a working set above total memory, say 4200 of
            // 4096, into 0 instead of a negative number.
            return Math.Max(0, GetTotalMemoryMb() - GetUsedMemoryMb());
        }

        public float GetTotalMemoryMb()
        {
            // SystemInfo.systemMemorySize is already in MB, so there is no division.
            return SystemInfo.systemMemorySize;
        }

        public string GetAdvertisingId()
        {
            return string.Empty;
        }

        public string GetMacAddress()
        {
            // What Android has answered to apps since version 6.
            return "02:00:00:00:00:00";
        }

        public string GetDeviceId()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        public string GetProxy()
        {
            return null;
        }

        public bool IsNetworkConnected()
        {
            return true;
        }

        public string GetNetworkType()
        {
            return "WIFI";
        }

        public bool IsHardwareSupported()
        {
            return true;
        }

        public void CopyToClipboard(string str)
        {
            Tracer.Log("Copied to the clipboard: " + str, TagType.Platform);
        }

        public string GetDeviceCountryCode()
        {
            // Follows the process's current culture settings, not a SIM or a network location.
            return RegionInfo.CurrentRegion.TwoLetterISORegionName;
        }

        public void SendMail(string email, string title, string message, string attachmentUri)
        {
            Tracer.Log("Mail to " + email + ": " + title + " (" + attachmentUri + ")", TagType.Platform);
        }

        public string getLauncherURI()
        {
            return null;
        }

        private static DriveInfo Drive()
        {
            // Sizes are those of the volume that holds persistentDataPath, whose root is, for
            // example, / on Linux.
            return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath)));
        }
    }
}
