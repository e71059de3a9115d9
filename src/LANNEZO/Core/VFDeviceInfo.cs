using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace LANNEZO.Core
{
    /// <summary>
    /// What the app reports about the device it runs on.
    /// </summary>
    public static class VFDeviceInfo
    {
        /// <summary>
        /// The device's unique id, sent as the user's device id.
        /// </summary>
        public static string Vid
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        /// <summary>
        /// The identifier for vendor; Android has none of its own, so the device id is used.
        /// </summary>
        public static string Idfv
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        public static string AppliVersion
        {
            get { return Application.version; }
        }

        public static string OSVersion
        {
            get { return SystemInfo.operatingSystem; }
        }

        public static string DeviceName
        {
            get { return SystemInfo.deviceModel; }
        }

        public static string DeviceTime
        {
            get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }
        }

        public static string Language
        {
            get { return Application.systemLanguage.ToString(); }
        }

        public static string Country
        {
            get { return RegionInfo.CurrentRegion.TwoLetterISORegionName; }
        }

        /// <summary>
        /// Free bytes on the drive that holds path; a path not made yet is measured at its nearest
        /// existing folder; an empty path (the resource root) is the working folder.
        /// </summary>
        public static long GetFreeSpace(string path)
        {
            string dir = System.IO.Path.GetFullPath(path.Length == 0 ? "." : path);
            while (!Directory.Exists(dir))
            {
                dir = System.IO.Path.GetDirectoryName(dir);
            }
            return new DriveInfo(dir).AvailableFreeSpace;
        }
    }
}
