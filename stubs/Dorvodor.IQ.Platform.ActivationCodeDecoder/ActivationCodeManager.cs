// Stand-in for the maker's ActivationCodeManager. Device identity comes from the device data file and
// the installed applications from the licence store. It decodes nothing: no activation code is ever
// accepted, DecodeData/EncodeData fail, and no licence check passes through it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    public static class ActivationCodeManager
    {
        /// <summary>LastResult after a successful call.</summary>
        private const int ResultOk = 0;
        /// <summary>LastResult after a refused call (no decoder in this stand-in).</summary>
        private const int ResultRefused = 1;
        /// <summary>LastResult when the application is not in the store.</summary>
        private const int ResultNotFound = 2;

        private static int lastResult;

        /// <summary>Hardware product key, "ProductKey" in the device data.</summary>
        public static string DeviceProductKey
        {
            get { return DeviceData.Get("ProductKey") ?? string.Empty; }
            set { DeviceData.Set("ProductKey", value); }
        }

        public static int LastResult
        {
            get { return lastResult; }
        }

        public static ProductId ProductId
        {
            get
            {
                string text = DeviceData.Get("ProductId");
                if (string.IsNullOrEmpty(text) || !Enum.IsDefined(typeof(ProductId), text))
                    return ProductId.Unknown;
                return (ProductId)Enum.Parse(typeof(ProductId), text);
            }
        }

        public static int SerialNumber
        {
            get { return DeviceData.GetInt("SerialNumber"); }
        }

        public static short ServicePackNumber
        {
            get { return (short)DeviceData.GetInt("ServicePack"); }
        }

        public static SystemBundleInformation SystemBundleInformation
        {
            get
            {
                string text = DeviceData.Get("SystemBundleVersion");
                Version version = string.IsNullOrEmpty(text) ? new Version(0, 0) : new Version(text);
                return new SystemBundleInformation(version, DeviceData.GetInt("SystemBundleNumber"));
            }
        }

        /// <summary>No decoder exists here: always fails with null.</summary>
        public static string DecodeData(string data)
        {
            lastResult = ResultRefused;
            return null;
        }

        /// <summary>No encoder exists here: always fails with null.</summary>
        public static string EncodeData(string data)
        {
            lastResult = ResultRefused;
            return null;
        }

        /// <summary>Reads the licence store afresh; each call returns new objects.</summary>
        public static IList<VehicleApplication> GetInstalledApplications()
        {
            lastResult = ResultOk;
            return LicenceStore.Load();
        }

        /// <summary>
        /// Counts one use of an unregistered application (found by application id, else by module
        /// id) and saves the store. Returns false when it is not installed or is registered.
        /// </summary>
        public static bool IncrementUsageCount(int moduleId)
        {
            bool counted = LicenceStore.Update(applications =>
            {
                VehicleApplication application = applications.FirstOrDefault(a => a.ApplicationId == moduleId)
                    ?? applications.FirstOrDefault(a => a.ModuleId == moduleId);
                if (application == null || application.IsRegistered)
                    return false;
                application.UsageCount++;
                return true;
            });
            lastResult = counted ? ResultOk : ResultNotFound;
            return counted;
        }

        /// <summary>Activation codes cannot be checked by this stand-in, so every code is refused.</summary>
        public static bool RegisterApplication(ActivationCode activationCode)
        {
            lastResult = ResultRefused;
            return false;
        }

        /// <summary>
        /// The entitlement check for an application major that is not installed rests on an activation
        /// code; none can be checked here, so the answer is always NotRegistered.
        /// </summary>
        public static RegistrationStatus GetApplicationStatus(int applicationId, byte major)
        {
            lastResult = ResultRefused;
            return RegistrationStatus.NotRegistered;
        }
    }
}
