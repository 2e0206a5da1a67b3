/*
 * Drives the view that lists installed applications and uninstalls one of them on request. The
 * list comes from the activation code manager's installed-applications cache, sorted by
 * description, or is a single placeholder item when the cache is empty. A request from the view
 * sets the uninstalling flag, shows a busy dialog, wraps the VehicleApplication in a CabItem and
 * hands it to the uninstaller service. The service's StatusChanged events then drive the outcome.
 * On success the cache and software updates are refreshed first. Either result then finishes
 * through RootWorkItem.Invoke by clearing the flag, hiding the dialog, reporting the result and
 * rebuilding the list.
 */
using System;
using System.Linq;
using OpenNETCF.IoC;
using Dorvodor.PocketIQ.Main.Entities;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.IQ.CabSupport;
using Dorvodor.PocketIQ.Infrastructure.Entities;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Class that implements an uninstall applications presenter
    /// </summary>
    internal class UninstallApplicationsPresenter
    {
        #region Constructor

        public UninstallApplicationsPresenter(IUninstallApplicationsView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;
            View.UninstallItem += View_UninstallItem;
        }


        #endregion Constructor

        #region Private Properties

        public IUninstallApplicationsView View { get; private set; }

        [ServiceDependency]
        private IActivationCodeManagerService ActivationCodeManagerService { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        private ISoftwareUpdateService SoftwareUpdateService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        [ServiceDependency]
        private IUninstallerService UninstallerService { get; set; }

        #endregion Private Properties

        /// <summary>
        /// Set when an uninstall starts and cleared only in UninstallSucceeded or UninstallFailed.
        /// While it is true, deactivation keeps the StatusChanged subscription.
        /// </summary>
        private bool uninstalling;

        #region EventHandlers

        private void View_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            // Subscribes while the view is active, and stays subscribed while an uninstall it
            // started runs, so that uninstall's result still hides the busy dialog and refreshes the
            // cache. Removing first keeps a single subscription.
            UninstallerService.StatusChanged -= UninstallerService_StatusChanged;
            UninstallerService.StatusChanged += UninstallerService_StatusChanged;
            UpdateApplicationList();
        }

        private void View_Deactivated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            if (!uninstalling)
                UninstallerService.StatusChanged -= UninstallerService_StatusChanged;
        }

        private void View_UninstallItem(object sender, GenericEventArgs<VehicleApplication> e)
        {
            uninstalling = true;
            // The busy dialog stays up until UninstallSucceeded or UninstallFailed hides it.
            TaskDialogService.Show(string.Format(Strings.FormatUninstallingApplication, e.Value.Description));
            var application = ConvertVehicleApplicationToCabItem(e.Value);
            // The call returns nothing, so the outcome arrives later through StatusChanged rather
            // than here.
            UninstallerService.BeginUninstallApplications(new[] { application });
        }

        private void UninstallerService_StatusChanged(object sender, GenericEventArgs<ICabItem> e)
        {
            // Other statuses, such as Uninstalling, are ignored. The cache update and software
            // refresh run on the thread raising the event, before the UI work is queued, so
            // UninstallSucceeded rebuilds the list from the refreshed cache.
            if (e.Value.Status == CabStatus.UninstallSuccess)
            {
                ActivationCodeManagerService.UpdateInstalledApplicationsCache();
                SoftwareUpdateService.Refresh(false);
                RootWorkItem.Invoke(new Action(() => UninstallSucceeded()));
            }
            else if (e.Value.Status == CabStatus.UninstallFailed)
            {
                // The failed item is passed on so that its status description can go into the
                // error message.
                RootWorkItem.Invoke(new Action(() => UninstallFailed(e.Value)));
            }
        }

        #endregion EventHandlers


        #region Helper Methods

        private void UninstallSucceeded()
        {
            uninstalling = false;
            this.TaskDialogService.Hide();
            this.MessageDialogService.Show(Strings.UninstallSucceeded, this.View.Caption, MessageViewButtons.OK, MessageViewType.Information);
            UpdateApplicationList();
        }

        private void UninstallFailed(ICabItem cabItem)
        {
            uninstalling = false;
            this.TaskDialogService.Hide();
            this.MessageDialogService.Show(string.Format(Strings.FormatUninstallFailed, cabItem.GetStatusDescription()), this.View.Caption, MessageViewButtons.OK, MessageViewType.Error);
            UpdateApplicationList();
        }

        private void UpdateApplicationList()
        {
            var items = this.ActivationCodeManagerService.GetInstalledApplicationsFromCache()
                .Select(app => new SelectableItem(app.Description) { Tag = app });
            // Count() enumerates the Select once and OrderBy enumerates it again, creating fresh
            // SelectableItem objects each time. An empty cache yields one placeholder item with no
            // Tag.
            var sortedItems = items.Count() == 0 ? new[] { new SelectableItem(Strings.NoInstalledApps) }.AsEnumerable() : items.OrderBy(i => i.Text);
            this.View.DisplayItems(sortedItems);
        }

        private CabItem ConvertVehicleApplicationToCabItem(VehicleApplication application)
        {
            // Each cast to short keeps only the low 16 bits in an unchecked context, so a value
            // above 32767 wraps; for example, 40000 becomes -25536.
            var mi = new ManifestItem
            {
                ApplicationId = (short)application.ApplicationId,
                Description = application.Description,
                CabType = CabType.Application,
                Link = Dorvodor.IQ.Common.Paths.ApplicationDirectory,
                Major = (short)application.Version.Major,
                Minor = (short)application.Version.Minor,
                Build = (short)application.Version.Build,
                Revision = (short)application.Version.Revision
            };

            // The status starts as Unknown, and the VehicleApplication is attached because
            // UninstallerService reads its Name to perform the uninstall.
            return new CabItem(mi, Dorvodor.IQ.CabSupport.CabStatus.Unknown) { VehicleApplication = application };
        }

        #endregion Helper Methods

    }
}
