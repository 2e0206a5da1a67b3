using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform;
using InstallHelper = Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.DeviceService;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using ManifestItem = Dorvodor.PocketIQ.Infrastructure.Entities.ManifestItem;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Services
{
    /// <summary>
    /// Implement the software update service used by Dorvodor IQ.
    /// </summary>
    public class SoftwareUpdateService : ISoftwareUpdateService, IDisposable
    {
        private readonly string serviceName;
        /// <summary>
        /// Replaced as a whole by RefreshUpdates rather than edited in place. Updates hands out a
        /// read-only wrapper over whichever list is current when it is read.
        /// </summary>
        private List<ManifestItem> updates;

        public SoftwareUpdateService()
        {
            // Used only to name this service in the not-running exception message.
            serviceName = GetType().Name;
            updates = new List<ManifestItem>();
        }

        /// <summary>
        /// Occurs when <see cref="Updates"/> is refreshed.
        /// </summary>
        public event EventHandler UpdatesRefreshed;

        /// <summary>
        /// Gets or sets an <see cref="IActivationCodeManagerService"/> used to
        /// obtain some device data.
        /// </summary>
        [ServiceDependency]
        private IActivationCodeManagerService ActivationCodeManagerService
        { get; set; }

        /// <summary>
        /// Gets or sets an <see cref="IDeviceServiceWrapper"/> used to
        /// obtain a list of applications the device has registered.
        /// </summary>
        [ServiceDependency]
        private IDeviceServiceWrapper DeviceServiceWrapper
        { get; set; }

        /// <summary>
        /// Gets or sets a <see cref="ILocalManifestDiscoveryService"/> used to
        /// discover applications on local media.
        /// </summary>
        [ServiceDependency]
        private ILocalManifestDiscoveryService LocalManifestDiscoveryService
        { get; set; }

        /// <summary>
        /// Gets or sets a <see cref="IRemoteManifestDiscoveryService"/> used to
        /// discover applications on remote media.
        /// </summary>
        [ServiceDependency]
        private IRemoteManifestDiscoveryService RemoteManifestDiscoveryService
        { get; set; }

        /// <summary>
        /// Gets the service state of last <see cref="Refresh"/>.
        /// </summary>
        public RefreshState RefreshState
        { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ISoftwareUpdateService"/>
        /// is running or not.
        /// </summary>
        public bool Running
        { get; private set; }

        /// <summary>
        /// Gets the collection of application updates that are available to install.
        /// </summary>
        public IList<ManifestItem> Updates
        { get { return updates.AsReadOnly(); } }

        /// <summary>
        /// Refreshes the collection of application updates that are available.
        /// </summary>
        public void Refresh()
        { Refresh(true); }

        /// <summary>
        /// Refreshes the collection of application updates that are available
        /// to install.
        /// </summary>
        /// <param name="refreshCabFiles">
        /// A value indicating whether to refresh the list of cab files available
        /// from the Network Update Service.
        /// The default value is true;
        /// This parameter should only be false when it is known the list of
        /// cab files is already up-to-date.
        /// </param>
        public void Refresh(bool refreshCabFiles)
        {
            // Start must have been called first. Before that the completion events are not hooked,
            // so a refresh would never produce Updates.
            if (!Running)
            { throw new InvalidOperationException(string.Format("{0} is not running", serviceName)); }

            // Only the remote service is asked to refresh here. RefreshUpdates then runs from the
            // manifest events once neither discovery service is still in progress.
            if (refreshCabFiles)
            {
                // Because of the asynchronous nature of the Refresh methods and
                // the event handling system it may be necessary to set
                // local and remote refresh states to RefreshInProgress
                // until the remote and local service respectively signal
                // thier completion. In either case, RefreshUpdates is only ran
                // when both services have signaled completion.
                RefreshState = RefreshState.InProgress;

                // NOTE: the ManifestItems collection is not updated until after
                //       local and remote service raise their ManifestItemsRefreshed
                //       event and then when RefreshUpdates is finally called
                //       after the remote service signals it is done refreshing
                //       its internal collection and setting its service state
                //       to RefreshState.Completed.
                RemoteManifestDiscoveryService.Refresh();
            }
            else
            { RefreshUpdates(); }
        }

        /// <summary>
        /// Calling this twice is harmless, because the Running guard stops handlers from being
        /// attached twice.
        /// </summary>
        public void Start()
        {
            if (!Running)
            {
                Running = true;

                // Need to listen to both services because the remote service
                // usually completes much later than the local and we don't
                // want this service to ever consider RefreshState as
                // RefreshState.Completed until both services raise their
                // ManifestItemsRefreshed events.

                LocalManifestDiscoveryService.ManifestItemsRefreshed +=
                    LocalManifestDiscoveryService_ManifestItemsRefreshed;
                // Either event can fire first. Each handler checks the other service so the
                // updates are rebuilt only when both are done.
                RemoteManifestDiscoveryService.ManifestItemsRefreshed +=
                    RemoteManifestDiscoveryService_ManifestItemsRefreshed;
            }
        }

        /// <summary>
        /// Handlers are detached only when they were attached, so a second call, or the call from
        /// Dispose, does nothing.
        /// </summary>
        public void Stop()
        {
            if (Running)
            {
                Running = false;

                LocalManifestDiscoveryService.ManifestItemsRefreshed -=
                    LocalManifestDiscoveryService_ManifestItemsRefreshed;
                RemoteManifestDiscoveryService.ManifestItemsRefreshed -=
                    RemoteManifestDiscoveryService_ManifestItemsRefreshed;
            }
        }

        // EVENTS

        private void LocalManifestDiscoveryService_ManifestItemsRefreshed(object sender, EventArgs e)
        {
            // Check to see if remote service has completed. When this code is first
            // run its possible remote service has already completed.
            if (RemoteManifestDiscoveryService.RefreshState == RefreshState.InProgress)
            { return; }

            // Items come only from services whose state is Completed, so a failed local refresh
            // adds nothing.
            RefreshUpdates();
        }

        private void RemoteManifestDiscoveryService_ManifestItemsRefreshed(object sender, EventArgs e)
        {
            // Check to see if local service has completed. When this code is first
            // run its possible local service has already completed.
            if (LocalManifestDiscoveryService.RefreshState == RefreshState.InProgress)
            { return; }

            RefreshUpdates();
        }

        /// <summary>
        /// Picks the highest versioned entry with this id, and a versioned entry always beats one
        /// with a null Version. Returns null when none matches.
        /// </summary>
        private static VehicleApplication GetInstalledApplication(int applicationId,
                                                                  IEnumerable<VehicleApplication> installedApplications)
        {
            VehicleApplication installed = null;

            foreach (var app in installedApplications)
            {
                if (app != null && app.ApplicationId == applicationId)
                {
                    if (installed == null || installed.Version == null)
                    { installed = app; }
                    else if (app.Version != null && app.Version > installed.Version)
                    { installed = app; }
                }
            }

            return installed;
        }

        /// <summary>
        /// Gets the installed version of an application or system bundle.
        /// </summary>
        /// <param name="software">The software update to get the version for.</param>
        /// <param name="installedApplications">The list of installed applications.</param>
        /// <returns>The latest installed version of the software update.</returns>
        public Version GetInstalledVersion(ManifestItem software, IEnumerable<VehicleApplication> installedApplications)
        {
            // Other cab types, and applications that are not installed, return null.
            switch (software.CabType)
            {
                case InstallHelper.CabType.Application:
                    var installedApplication = GetInstalledApplication(software.ApplicationId, installedApplications);

                    if (installedApplication != null)
                        return installedApplication.Version;

                    break;
                case InstallHelper.CabType.SystemBundle:
                    return ActivationCodeManagerService.SystemBundleInformation.Version;
                case InstallHelper.CabType.WindowsCE:
                    var osVersion = IqRegistry.OsVersion;
                    // Unlike GetCurrentOsVersion, a malformed OS version string here throws
                    // FormatException to the caller.
                    return new Version(osVersion);
            }

            return null;
        }

        /// <summary>
        /// Returns null when the registry string is not a valid version.
        /// </summary>
        private static Version GetCurrentOsVersion()
        {
            Version currentOsVersion = null;

            try
            {
                currentOsVersion = new Version(IqRegistry.OsVersion);
            }
            catch (FormatException) { }

            return currentOsVersion;
        }

        //We are only going to list: app updates, systembundle, reflash.
        //Do not list duplicates in any of those three categories
        //Only Show the greatest version of the system bundle and the greatest version of the reflash tool
        private List<ManifestItem> GetUpdateInstalls(IEnumerable<ManifestItem> manifestItems,
                                                     IEnumerable<VehicleApplication> installedApplications, 
                                                     IEnumerable<AppRegistered> registeredApplications)
        {
            ManifestItem reflash = null;
            ManifestItem systemBundle = null;
            var apps = new List<ManifestItem>();

            if (manifestItems != null)
            {
                foreach (var candidate in manifestItems)
                {
                    switch (candidate.CabType)
                    {
                        case InstallHelper.CabType.WindowsCE:
                            // With no OS version in the registry, reflash images are never
                            // offered.
                            if (!string.IsNullOrEmpty(IqRegistry.OsVersion))
                            {
                                // If the version cannot be parsed it stays null. A null never
                                // equals a real version, so every server image passes the check.
                                // For local media a comparison against null is false, so local
                                // images pass too.
                                var currentOsVersion = GetCurrentOsVersion();

                                //local reflash file upgrade message
                                //remote reflash file upgrade message
                                if (candidate.Link.StartsWith("http")) //on server
                                {
                                    //on server and versions are the same
                                    if (currentOsVersion == candidate.Version)
                                        continue;
                                }
                                else //on local media
                                {
                                    //local media and versions are the same
                                    if (currentOsVersion >= candidate.Version)
                                        continue;
                                }

                                // Keeps the newest candidate. At the same version, a mandatory
                                // item replaces one that is not mandatory.
                                if (IsInstalledBefore(candidate, reflash))
                                {
                                    reflash = candidate;
                                }
                            }

                            break;

                        case InstallHelper.CabType.SystemBundle:
                            // Same rule as reflash: the server must differ from the installed
                            // version, and local media must be strictly newer.
                            var currentBundleVersion = ActivationCodeManagerService.SystemBundleInformation.Version;

                            //local media bundle upgrade
                            //remote bundle upgrade
                            if (candidate.Link.StartsWith("http")) //on server
                            {
                                //on server and versions are the same
                                if (currentBundleVersion == candidate.Version)
                                    continue;
                            }
                            else //on local media
                            {
                                //local media and versions are the same
                                if (currentBundleVersion >= candidate.Version)
                                    continue;
                            }

                            if (IsInstalledBefore(candidate, systemBundle))
                            {
                                systemBundle = candidate;
                            }

                            break;

                        case InstallHelper.CabType.Application:
                            if (IsValidVehicleApplicationUpdate(candidate, installedApplications, registeredApplications))
                            {
                                var installedApplication = GetInstalledApplication(candidate.ApplicationId, installedApplications);
                                var installedVersion = installedApplication != null ? installedApplication.Version : null;

                                // When nothing is installed, installedVersion is null and both
                                // checks pass, so the candidate continues.
                                if (candidate.Link.StartsWith("http")) //on server
                                {
                                    //on server and versions are the same
                                    if (installedVersion != null && installedVersion == candidate.Version)
                                        continue;
                                }
                                else //on local media
                                {
                                    //local media and versions are the same
                                    if (installedVersion != null && installedVersion >= candidate.Version)
                                        continue;
                                }

                                //there can be only 1 app in there for any productId
                                var existingApplication =
                                    apps.SingleOrDefault(a => a.ApplicationId == candidate.ApplicationId);

                                if (IsInstalledBefore(candidate, existingApplication))
                                {
                                    apps.Remove(existingApplication);
                                    apps.Add(candidate);
                                }
                            }
                            break;
                    }
                }
            }
            
            var updateInstalls = new List<ManifestItem>();

            if (reflash != null)
                updateInstalls.Add(reflash);

            if (systemBundle != null)
                updateInstalls.Add(systemBundle);

            if (apps.Count > 0)
                updateInstalls.AddRange(apps);

            return updateInstalls;
        }

        //returns true if item1.IsInsalledBefore(item2) == true
        //this implies item1 is > item2. Does not imply item1 already installed.
        static bool IsInstalledBefore(ManifestItem item1, ManifestItem item2)
        {
            // A null candidate never replaces anything.
            if (item1 == null) //source, so cannot be greater than target
                return false;

            // Anything replaces an empty slot, so the first candidate of a category is always
            // kept.
            if (item2 == null) //target, so source is greatest value
                return true;

            // Items of a different id or cab type never replace each other. A mismatch inside one
            // category keeps the first item.
            if (item1.ApplicationId == item2.ApplicationId && item1.CabType == item2.CabType)
            {
                if (item1.Version != null && item2.Version != null)
                {
                    if (item1.Version > item2.Version)
                        return true;
                    else if (item1.Version < item2.Version)
                        return false;
                }
                else
                {
                    if (item1.Version != null)
                        return true;

                    if (item2.Version != null)
                        return false;
                }

                //Versions are the same
                if (item1.IsManditory)
                {
                    if (!item2.IsManditory)
                        return true;
                }
                else
                {
                    if (item2.IsManditory)
                        return false;
                }

                //version is the same; manditory same or not
                return false;
            }
            else
                return false;
        }

        // see if an AppRegistered is in the list that matches the application ID requested
        // and it is registered
        static AppRegistered FindGreatestRegisteredVersion(int applicationId,
                                                           IEnumerable<AppRegistered> registeredApplications)
        {
            if (registeredApplications == null)
                return null;

            AppRegistered appRegistered = null;

            foreach (var app in registeredApplications)
            {
                if (app.AppId == applicationId && app.AppStatus == "Registered")
                {
                    // Minor versions are not compared. Two registrations with the same Major keep
                    // the earlier one.
                    if (appRegistered == null || app.Major > appRegistered.Major)
                    {
                        appRegistered = app;
                    }
                }
            }

            return appRegistered;
        }

        /// <summary>
        /// Decides whether an application candidate is allowed at all, using entitlement first and
        /// then the installed version. Version-equality filtering happens later, in
        /// GetUpdateInstalls.
        /// </summary>
        private bool IsValidVehicleApplicationUpdate(ManifestItem candidate,
            IEnumerable<VehicleApplication> installedApplications, IEnumerable<AppRegistered> registeredApplications)
        {
            // List applications we are eligible to update
            // Verify we are entitled to the application
            var appRegistered = FindGreatestRegisteredVersion(candidate.ApplicationId, registeredApplications);

            // When a registration exists, its major must match the candidate. This makes the major
            // checks further down always pass for a registered app.
            if (appRegistered != null && candidate.Major != appRegistered.Major)
                return false;

            var installedApplication = GetInstalledApplication(candidate.ApplicationId, installedApplications);

            if (installedApplication == null)
            {
                // DLinks may send an update but no app so in this case 
                // use the weaker ActivationCodeManager.GetApplicationStatus() 
                // to validate the entitlement and not the DeviceService.GetRegisteredApplications()
                // since we don't have one to compare to.
                if (appRegistered == null)
                {
                    // Falls back to the activation-code check only when the server lists no
                    // registration. The major is cast to a byte, so values above 255 wrap around.
                    var status = ActivationCodeManager.GetApplicationStatus(candidate.ApplicationId, (byte)candidate.Major);
                    if (status != RegistrationStatus.Ok && status != RegistrationStatus.AltProductId)
                        return false;
                }

                // There is a possible failure if updating VEI for example when not installed
                // where appRegistered is not the same as candidate.Major so don't let users
                // install if this is the case and we don't have their app installed.
                else if (appRegistered.Major != candidate.Major)
                    return false;
            }
            else
            {
                // Applications can only be updated within the same major, otherwise they will be updating
                // to an application that won't run with the other applications the user may have installed.

                if (candidate.Link != null && candidate.Link.StartsWith("http"))
                {
                    // remote updates: a different major is only offered under the conditions below
                    if (candidate.Major != installedApplication.Version.Major)
                    {
                        // Example: installed 3.x with candidate 4.x on the server is offered only
                        // when major 4 is registered.
                        if (candidate.Major > installedApplication.Version.Major)
                        {
                            // remote update major greater than local product but it must also
                            // be registered or we do not offer it
                            if (appRegistered == null || appRegistered.Major != candidate.Major)
                                return false;
                        }

                        // Example: installed 4.x with candidate 3.x on the server is offered only
                        // when the installed app is expired.
                        if (candidate.Major < installedApplication.Version.Major)
                        {
                            // remote update is an older major than installed; only offer it
                            // when the installed application has expired
                            if (!installedApplication.IsExpired)
                                return false;
                        }
                    }
                }
                else
                {
                    // local updates: don't offer them if they are older than installed
                    if (candidate.Version < installedApplication.Version)
                        return false;

                    if (candidate.CabType == InstallHelper.CabType.Application && candidate.Major > installedApplication.Version.Major)
                    {
                        // local update major greater than local product must be registered or we don't offer it
                        if (appRegistered == null || appRegistered.Major != candidate.Major)
                            return false;
                    }
                }
            }

            return true;
        }

        // Implement private methods ---------------------------------------------

        /// <summary>
        /// Refreshes the collection of <see cref="Updates"/> by pooling the results
        /// from the <see cref="LocalManifestDiscoveryService"/> and <see cref="RemoteManifestDiscoveryService"/>
        /// based on the installation state of the device.  This method is invoked
        /// after the <see cref="RemoteManifestDiscoveryService"/> completes its refresh
        /// operation.
        /// </summary>
        private void RefreshUpdates()
        {
            // Also set while a rebuild is underway, so readers see InProgress until Completed or
            // Failed is assigned below.
            RefreshState = RefreshState.InProgress;

            var manifestItems = new List<ManifestItem>();

            if (LocalManifestDiscoveryService.RefreshState == RefreshState.Completed)
                manifestItems.AddRange(LocalManifestDiscoveryService.ManifestItems);

            if (RemoteManifestDiscoveryService.RefreshState == RefreshState.Completed)
                manifestItems.AddRange(RemoteManifestDiscoveryService.ManifestItems);

            var installedApplications = ActivationCodeManagerService.GetInstalledApplicationsFromCache();

            var productId = (int)ActivationCodeManagerService.ProductId;

            var packet = new SO_DeviceAuth
            {
                ProductId = productId,
                ProductIdSpecified = true,
                ProductKey = ActivationCodeManagerService.DeviceProductKey,
                SerialNumber = ActivationCodeManagerService.SerialNumber,
                SerialNumberSpecified = true,
            };

            AppRegistered[] registeredApplications;

            // The response code is ignored. A null array is accepted downstream and means there
            // are no registrations, which leads to the activation-code fallback.
            DeviceServiceWrapper.GetRegisteredApplications(packet, out registeredApplications);

            updates = GetUpdateInstalls(manifestItems, installedApplications, registeredApplications);

            // A failed local refresh still reports Completed. Only a remote failure is reported as
            // Failed, and the local items are still published.
            RefreshState = RemoteManifestDiscoveryService.RefreshState ==
                RefreshState.Failed ? RefreshState.Failed : RefreshState.Completed;

            OnUpdatesRefreshed();
        }

        private void OnUpdatesRefreshed()
        {
            if (UpdatesRefreshed != null)
                UpdatesRefreshed(this, EventArgs.Empty);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // There is no finalizer, so disposing only needs to detach the event handlers through
            // Stop.
            GC.SuppressFinalize(this);
            Stop();
        }

        #endregion
    }
}
