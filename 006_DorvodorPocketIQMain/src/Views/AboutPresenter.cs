/*
 * Builds the text of an about screen: organisation, device, firmware and bundle version lines,
 * then the installed applications. When the view is activated, a busy message is shown and the
 * list is built on a thread-pool thread from the services injected through ServiceDependency. The
 * finished list is passed back through RootWorkItem.Invoke, which displays it and hides the busy
 * message. Null and hidden applications are skipped. Registered applications, and those with a
 * nonzero usage limit, come first; the rest are listed afterwards under a separate heading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;
using RegistrationStatus = Dorvodor.IQ.Platform.ActivationCodeDecoder.RegistrationStatus;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// About Presenter
    /// </summary>
    class AboutPresenter
    {
        /// <summary>
        /// AboutPresenter object constructor
        /// </summary>
        /// <param name="view">IAboutView</param>
        public AboutPresenter(IAboutView view)
        {
            View = view;
            // View is assigned before subscribing, so the handler can use it; every activation
            // queues a fresh rebuild of the whole list.
            View.Activated += View_Activated;
        }

        /// <summary>
        /// Gets the view
        /// </summary>
        public IAboutView View { get; private set; }

        /// <summary>
        /// Gets the activation code manager service
        /// </summary>
        [ServiceDependency]
        private IActivationCodeManagerService ActivationCodeManagerService { get; set; }

        /// <summary>
        /// Gets the device status service
        /// </summary>
        [ServiceDependency]
        private IDeviceStatusService DeviceStatusService { get; set; }

        /// <summary>
        /// View Activated 
        /// </summary>
        private void View_Activated(object sender, EventArgs e)
        {
            View.ShowBusyMessage(Strings.PleaseWait);
            // The list is built off the calling thread; the busy message stays up until the action
            // invoked at the end of UpdateViewThread hides it.
            ThreadPool.QueueUserWorkItem(UpdateViewThread);
        }

        /// <summary>
        /// Update view thread
        /// </summary>
        /// <param name="state">The state</param>
        private void UpdateViewThread(object state)
        {
            // Items appear in the view in the order they are added here.
            var items = new List<SelectableItem>();
            items.Add(new SelectableItem(string.Format(Strings.OrgName, DeviceStatusService.OrgName)));
            items.Add(new SelectableItem(string.Format(Strings.OrgReference, DeviceStatusService.OrgReference)));
            items.Add(new SelectableItem(string.Format(Strings.DeviceNickname, DeviceStatusService.DeviceNickname)));
            items.Add(new SelectableItem(string.Format(Strings.DeviceSerialNumber, ActivationCodeManagerService.SerialNumber)));
            items.Add(new SelectableItem(string.Format(Strings.OsVersion, PocketIQRegistry.OsVersion)));
            items.Add(new SelectableItem(string.Format(Strings.BootLoaderVersion, PocketIQRegistry.BootLoaderVersion)));
            items.Add(new SelectableItem(string.Format(Strings.ColdfireVersion, Dorvodor.IQ.Platform.UsbDev2.UsbDev2Manager.FirmwareVersion)));
            items.Add(new SelectableItem(string.Format(Strings.SystemBundleVersion, 
                ActivationCodeManagerService.SystemBundleInformation.Version)));
            items.Add(new SelectableItem(string.Format(Strings.SystemBundlePatch, 
                ActivationCodeManagerService.ServicePackNumber)));
            // An empty item acts as a blank spacer line before the application section.
            items.Add(new SelectableItem(string.Empty));

            // A null or empty cache result goes to the NoInstalledApps branch instead.
            IList<VehicleApplication> installedApplications = ActivationCodeManagerService.GetInstalledApplicationsFromCache();
            if ((installedApplications != null) && (installedApplications.Count > 0))
            {
                IList<VehicleApplication> unregisteredEvaluations = new List<VehicleApplication>();
                items.Add(new SelectableItem(Strings.Applications) { ShowSeparator = true });
                items.Add(new SelectableItem(string.Empty));
                foreach (VehicleApplication application in installedApplications)
                {
                    // For example, an application that is NotRegistered with MaxUsageCount 3 goes
                    // to the first group, while one that is NotRegistered with MaxUsageCount 0 is
                    // deferred to the second.
                    if ((application == null) || (application.RegistrationStatus == RegistrationStatus.Hidden)) continue;
                    if ((application.RegistrationStatus == RegistrationStatus.Registered) || 
                        (application.MaxUsageCount != 0))
                    {
                        AddApplicationToItemsList(items, application);
                    }
                    else
                    {
                        // These are collected and added only after all first-group entries, so
                        // they appear after them under SupportedApplications.
                        unregisteredEvaluations.Add(application);
                    }
                }

                // The SupportedApplications heading is added only when at least one application
                // was deferred.
                if (unregisteredEvaluations.Count > 0)
                {
                    items.Add(new SelectableItem(Strings.SupportedApplications) { ShowSeparator = true });
                    items.Add(new SelectableItem(string.Empty));
                    foreach (VehicleApplication application in unregisteredEvaluations)
                    {
                        AddApplicationToItemsList(items, application);
                    }
                }
            }
            else
            {
                items.Add(new SelectableItem(string.Empty));
                items.Add(new SelectableItem(Strings.NoInstalledApps));
            }

            // Update view items and hide busy dialog
            OpenNETCF.IoC.RootWorkItem.Invoke(new Action(() =>
                {
                    // Both view calls run inside the invoked action, and items is not changed
                    // after it is handed over.
                    View.DisplayItems(items);
                    View.HideBusyMessage();
                }
                    ));
        }

        /// <summary>
        /// Add an entry to the application items list
        /// </summary>
        /// <param name="items">List of selectable items to append the application to</param>
        /// <param name="application">VehicleApplication to add to the list</param>
        private void AddApplicationToItemsList(List<SelectableItem> items, VehicleApplication application)
        {
            // The two-space indent is joined to the format string before formatting, so the
            // version line is indented under the description.
            string versionFormat = string.Format(CultureInfo.CurrentCulture, 
                                                 "  " + Strings.VersionFormat, 
                                                 application.Version);

            // Add the application details (registration and description)
            string appDetails = versionFormat;
            string registrationStatus = GetRegistrationStatus(application);
            if (!string.IsNullOrEmpty(registrationStatus))
            {
                // The status goes on its own line under the version; an empty status adds no line.
                appDetails += string.Format("\r\n{0}", registrationStatus);
            }

            var item = new SelectableItem(application.Description) { SubText = appDetails };
            items.Add(item);

            // Add the sub-application details for suite applications
            if (application.IsSuite && application.ShowSuiteApplications)
            {
                // Suite members are listed only when the application is a suite and its
                // ShowSuiteApplications flag is set. They are indented four spaces, with their
                // version indented six.
                foreach (VehicleApplication suiteApplication in application.SuiteApplications)
                {
                    var subItem = new SelectableItem("    " + suiteApplication.Description) 
                    { SubText = string.Format("      " + Strings.VersionFormat, suiteApplication.Version) };
                    items.Add(subItem);
                }
            }

            // A blank item follows every application, after any suite members.
            items.Add(new SelectableItem(string.Empty));
        }

        /// <summary>
        /// Gets the registration status details for a license application
        /// </summary>
        /// <param name="application">The license application</param>
        /// <returns>Registration status</returns>
        private string GetRegistrationStatus(VehicleApplication application)
        {
            switch (application.RegistrationStatus)
            {
                case RegistrationStatus.Registered:
                    return "  " + Strings.Registered;

                case RegistrationStatus.NotRegistered:
                    // With a zero usage limit, no remaining-use text is built, so only the version
                    // line is shown.
                    if (application.MaxUsageCount == 0)
                    {
                        return string.Empty;
                    }

                    // Math.Max keeps the count from going negative. With MaxUsageCount 5 and
                    // UsageCount 4 the result is 1, which gives the single-evaluation text; with
                    // UsageCount 7 it is 0, which gives the multiple-evaluations text with 0.
                    int remainingUses = Math.Max((application.MaxUsageCount - application.UsageCount), 0);
                    if (remainingUses == 1)
                    {
                        return "  " + Strings.UnregisteredSingleEvaluationRemaining;
                    }
                    return String.Format("  " + Strings.UnregisteredMultipleEvaluationsRemaining, remainingUses);

                // Any other status, Hidden included, gives no status line.
                default:
                    return string.Empty;
            }
        }
    }
}
