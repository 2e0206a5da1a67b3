/*
 * Declares the device identity (product key, product id, serial number, service pack, system
 * bundle) and a cache of installed VehicleApplication records. The cache has an update call in a
 * Begin form and a plain form, plus lookups; usage counting and activation-code registration sit
 * beside it.
 */
using System.Collections.Generic;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// The device identity and its installed, licensed applications.
    /// </summary>
    public interface IActivationCodeManagerService
    {
        string DeviceProductKey { get; set; }

        ProductId ProductId { get; }

        int SerialNumber { get; }

        short ServicePackNumber { get; }

        SystemBundleInformation SystemBundleInformation { get; }

        void BeginUpdateInstalledApplicationsCache();

        void UpdateInstalledApplicationsCache();

        IList<VehicleApplication> GetInstalledApplicationsFromCache();

        /// <summary>
        /// This overload takes the ApplicationId type, and the one below takes a plain int.
        /// </summary>
        VehicleApplication GetInstalledApplicationFromCache(ApplicationId applicationId);

        VehicleApplication GetInstalledApplicationFromCache(int applicationId);

        bool IncrementUsageCount(int moduleId);

        bool RegisterApplication(ActivationCode activationCode);
    }
}
