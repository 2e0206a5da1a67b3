/*
 * Lists installed applications that are not registered and handles a request to activate one. When
 * storage cards exist, a thread-pool worker scans each card's top directory for .acf files. It
 * registers the first file whose serial number, application id and major version match this device
 * and application. If no file matches, reading fails or registration returns false, the manual
 * activation code view is shown instead. The worker returns results through
 * RootWorkItem.BeginInvoke, and both outcomes hide the busy dialog shown before the search.
 */
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class ActivateApplicationsPresenter
    {
        /// <summary>
        /// Passed to DirectoryInfo.GetFiles, which searches only the card's top directory.
        /// </summary>
        private const string ActivationCodeFileExtensionWildcard = "*.acf";

        /// <summary>
        /// The view must also be an ISmartPart, or the cast throws; the list is rebuilt each time
        /// the view is activated.
        /// </summary>
        public ActivateApplicationsPresenter(IActivateApplicationsView view)
        {
            View = view;
            ((ISmartPart)View).Activated += View_Activated;
            View.ActivateItem += View_ActivateItem;
        }

        public IActivateApplicationsView View { get; private set; }

        #region Service Dependencies

        /// <summary>
        /// These are set by the IoC container through ServiceDependency; the constructor does not
        /// use them.
        /// </summary>
        [ServiceDependency]
        private IActivationCodeManagerService ActivationCodeManagerService { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        #endregion

        private void View_Activated(object sender, EventArgs e)
        {
            UpdateApplicationList();
        }

        /// <summary>
        /// The card list is read here only to choose a path, and the worker reads it again. With no
        /// cards, the manual entry view opens directly.
        /// </summary>
        private void View_ActivateItem(object sender, GenericEventArgs<VehicleApplication> e)
        {
            StorageCard[] storageCards = StorageCard.GetStorageCards();

            if (storageCards.Length > 0)
            {
                // Search storage cards for an activation code file that matches this application
                TaskDialogService.Show(Strings.SearchingForACF);
                // e.Value travels as the work item state and is cast back to VehicleApplication in
                // the worker.
                ThreadPool.QueueUserWorkItem(FindActivationCodeFileThread, e.Value);
            }
            else
            {
                ShowActivationCodeView(e.Value);
            }
        }

        /// <summary>
        /// Reached on the UI thread through BeginInvoke from the worker, or directly from
        /// View_ActivateItem.
        /// </summary>
        private void ShowActivationCodeView(VehicleApplication app)
        {
            TaskDialogService.Hide();
            NavigationService.ShowActivationCodeView(app);
        }

        private void FindActivationCodeFileThread(object state)
        {
            VehicleApplication application = (VehicleApplication)state;
            // Read once and compared with each code's SerialNumber.
            int deviceId = ActivationCodeManagerService.SerialNumber;
            StorageCard[] storageCards = StorageCard.GetStorageCards();

            foreach (StorageCard storageCard in storageCards)
            {
                try
                {
                    // Search for files matching the ACF filename pattern
                    FileInfo[] files = storageCard.DirectoryInfo.GetFiles(ActivationCodeFileExtensionWildcard);

                    foreach (FileInfo fileInfo in files)
                    {
                        // Parse the activation code file
                        var code = ActivationCode.FromFile(fileInfo.FullName);

                        // A null result from FromFile skips the file. For example, a code for the
                        // same application with major 2 is ignored when the installed version is
                        // 3.x.
                        if (code != null
                            && deviceId == code.SerialNumber
                            && code.ApplicationId == application.ApplicationId
                            && code.Version.Major == application.Version.Major)
                        {
                            // Applying the code is a bit slow the first time because it
                            // triggers the loading of a couple assemblies
                            if (ActivationCodeManagerService.RegisterApplication(code))
                            {
                                // Import succeeded
                                ActivationCodeManagerService.UpdateInstalledApplicationsCache();
                                // The cache is updated on the worker before ActivationSucceeded
                                // rebuilds the list from it.
                                RootWorkItem.BeginInvoke((Action)(ActivationSucceeded));
                            }
                            else
                            {
                                // A matching file whose code is refused falls back to manual
                                // entry, and later files are not tried.
                                RootWorkItem.BeginInvoke((Action)(() => ShowActivationCodeView(application)));
                            }

                            // Done with this thread
                            return;
                        }
                    }
                }
                catch (DirectoryNotFoundException)
                {
                    // A missing directory or I/O error on one card ends the search of every card
                    // and opens manual entry.
                    RootWorkItem.BeginInvoke((Action)(() => ShowActivationCodeView(application)));
                    return;
                }
                catch (IOException)
                {
                    RootWorkItem.BeginInvoke((Action)(() => ShowActivationCodeView(application)));
                    return;
                }
            }

            // Reached when no card holds a matching file.
            RootWorkItem.BeginInvoke((Action)(() => ShowActivationCodeView(application)));
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke.
        /// </summary>
        private void ActivationSucceeded()
        {
            TaskDialogService.Hide();
            MessageDialogService.Show(Strings.ActivationSuccessful, Strings.ActivateApplications, MessageViewButtons.Ok, MessageViewType.Information);
            UpdateApplicationList();
        }

        private void UpdateApplicationList()
        {
            // The query is deferred: Count and OrderBy each enumerate it, so each calls
            // GetInstalledApplicationsFromCache.
            IEnumerable<SelectableItem> items = from app in ActivationCodeManagerService.GetInstalledApplicationsFromCache()
                                                where !app.IsRegistered
                                                select new SelectableItem(app.Description) { Tag = app };

            // With no unregistered apps, a single placeholder item with no Tag is shown; otherwise
            // items are sorted by text.
            View.DisplayItems(items.Count() == 0 ?
                                  new SelectableItem[] { new SelectableItem(Strings.NoUnregisteredApps) } :
                                  items.OrderBy(i => i.Text));
        }
    }
}
