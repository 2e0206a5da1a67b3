// Stand-in for the maker's CAB installer (wceload on the device). A stand-in CAB is a text file of
// "key=value" lines: Type (a CabType name), Name (uninstall key), Description, ApplicationId, Version,
// ModuleId, MinimumServicePack, MaxUsageCount, and for a system bundle Number and ServicePack.
// Installing records an application in the licence store, a system bundle or OS image in the device
// data; nothing else is unpacked. Real (binary) CAB files are refused with a FormatException.
using System;
using System.Collections.Generic;
using System.IO;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform.InstallHelper;
using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;

namespace Dorvodor.IQ.CabSupport
{
    public static class Install
    {
        public class CabInformation
        {
            public string ApplicationName { get; internal set; }
        }

        public class Result
        {
            public bool Installed { get; internal set; }

            /// <summary>Null, or the FileNotFoundException, FormatException or WceLoadError that stopped it.</summary>
            public object Error { get; internal set; }

            public CabType CabType { get; internal set; }

            public Version SoftwareVersion { get; internal set; }

            public int ApplicationId { get; internal set; }

            public short? MinimumServicePack { get; internal set; }

            /// <summary>True when MinimumServicePack is above the device's system bundle number.</summary>
            public bool IsHigherSystemBundleNeeded { get; internal set; }

            public CabInformation CabInfo { get; internal set; }
        }

        public static void CreateInstallDirectory()
        {
            Directory.CreateDirectory(Paths.InstallFiles);
        }

        public static Result ProcessCabFile(string path)
        {
            return ProcessCabFile(path, false);
        }

        /// <summary>Reads the CAB, and installs it unless inspectOnly is set.</summary>
        public static Result ProcessCabFile(string path, bool inspectOnly)
        {
            var result = new Result();
            Dictionary<string, string> keys;
            try
            {
                keys = ReadCab(path);
                result.CabType = (CabType)Enum.Parse(typeof(CabType), keys["Type"], true);
                result.SoftwareVersion = keys.ContainsKey("Version") ? new Version(keys["Version"]) : null;
                result.ApplicationId = Int(keys, "ApplicationId");
                if (keys.ContainsKey("MinimumServicePack"))
                    result.MinimumServicePack = short.Parse(keys["MinimumServicePack"]);
                result.CabInfo = new CabInformation { ApplicationName = Text(keys, "Description") };
            }
            catch (FileNotFoundException ex)
            {
                result.Error = ex;
                return result;
            }
            catch (Exception ex)
            {
                if (!(ex is FormatException || ex is KeyNotFoundException || ex is ArgumentException || ex is OverflowException))
                    throw;
                result.CabType = CabType.Unknown;
                result.Error = new FormatException("Not a valid CAB file: " + path, ex);
                return result;
            }

            result.IsHigherSystemBundleNeeded = result.MinimumServicePack.HasValue &&
                result.MinimumServicePack.Value > ActivationCodeManager.SystemBundleInformation.Number;
            if (inspectOnly)
                return result;

            switch (result.CabType)
            {
                case CabType.Application:
                    RecordApplication(keys, result);
                    break;
                case CabType.SystemBundle:
                    DeviceData.Set("SystemBundleVersion", keys["Version"]);
                    if (keys.ContainsKey("Number"))
                        DeviceData.Set("SystemBundleNumber", keys["Number"]);
                    if (keys.ContainsKey("ServicePack"))
                        DeviceData.Set("ServicePack", keys["ServicePack"]);
                    break;
                case CabType.OS:
                    DeviceData.Set("OsVersion", keys["Version"]);
                    break;
            }
            result.Installed = true;
            return result;
        }

        /// <summary>
        /// Adds the application to the licence store, or updates the installed one with the same id;
        /// its licence state, counts and expiry stay as they were.
        /// </summary>
        private static void RecordApplication(Dictionary<string, string> keys, Result result)
        {
            LicenceStore.Update(applications =>
            {
                VehicleApplication application = applications.Find(a => a.ApplicationId == result.ApplicationId);
                if (application == null)
                {
                    application = new VehicleApplication
                    {
                        ApplicationId = (ApplicationId)result.ApplicationId,
                        RegistrationStatus = RegistrationStatus.NotRegistered,
                        MaxUsageCount = Int(keys, "MaxUsageCount"),
                    };
                    applications.Add(application);
                }
                application.Name = Text(keys, "Name");
                application.Description = Text(keys, "Description");
                application.Version = result.SoftwareVersion;
                application.ModuleId = Int(keys, "ModuleId");
                return true;
            });
        }

        private static Dictionary<string, string> ReadCab(string path)
        {
            var keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || line.Trim().Length == 0)
                    continue;
                if (eq <= 0)
                    throw new FormatException(line);
                keys[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            return keys;
        }

        private static int Int(Dictionary<string, string> keys, string key)
        {
            return keys.ContainsKey(key) ? int.Parse(keys[key]) : 0;
        }

        private static string Text(Dictionary<string, string> keys, string key)
        {
            return keys.ContainsKey(key) ? keys[key] : string.Empty;
        }
    }

    /// <summary>Stand-in for the uninstaller: removes the application from the licence store.</summary>
    public static class Uninstall
    {
        public class Result
        {
            public bool Uninstalled { get; internal set; }

            public object Error { get; internal set; }
        }

        public static Result UninstallApplication(string applicationName)
        {
            bool removed = LicenceStore.Update(applications =>
                applications.RemoveAll(a => string.Equals(a.Name, applicationName, StringComparison.OrdinalIgnoreCase)) > 0);
            var result = new Result { Uninstalled = removed };
            if (!removed)
                result.Error = new WceLoadError(WceLoadError.NotInstalled);
            return result;
        }
    }
}
