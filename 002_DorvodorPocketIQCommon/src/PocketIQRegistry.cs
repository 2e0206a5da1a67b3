using System;
using System.Security;
using Dorvodor.IQ.Platform;
using Microsoft.Win32;

namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// Device values read from the registry.
    /// </summary>
    public static class PocketIQRegistry
    {
        private const string PlatformKey = @"Software\Dorvodor\PocketIQ";
        private const string IdentKey = "Ident";

        /// <summary>
        /// The device's OS version, as the update logic reads it from the device data.
        /// </summary>
        public static string OsVersion
        {
            get { return IqRegistry.OsVersion; }
        }

        /// <summary>
        /// Empty when the registry holds no boot loader version.
        /// </summary>
        public static string BootLoaderVersion
        {
            get { return ReadValue(PlatformKey, "BootLoaderVersion") ?? string.Empty; }
        }

        public static string DeviceName
        {
            get { return ReadValue(IdentKey, "Name") ?? Environment.MachineName; }
        }

        private static string ReadValue(string keyName, string valueName)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
                {
                    object value = key != null ? key.GetValue(valueName) : null;
                    return value != null ? value.ToString() : null;
                }
            }
            catch (SecurityException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }
    }
}
