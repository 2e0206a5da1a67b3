/*
 * Drives the software update screen: it finds updates, lists them, installs them all and then
 * refreshes activations. On activation it subscribes to UpdatesRefreshed and shows a searching
 * dialog. It also starts a refresh, unless one is already running. The first refresh result hides
 * the dialog and then either lists the sorted updates, reports an unreachable server, or says the
 * device is up to date and goes back. Install locks navigation and hands the whole list to the
 * installer, which reports progress and completion through events. Completion either soft-resets
 * the device or refreshes registrations and updates. Every service callback reaches the view
 * through RootWorkItem.Invoke.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Entities;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    class SoftwareUpdatePresenter
    {
        #region Private Fields

        /// <summary>
        /// This is set only in View_Activated. The first UpdatesRefreshed clears it, so later
        /// refresh events, such as the one after an install, are ignored until the view is
        /// activated again.
        /// </summary>
        bool refreshing;

        #endregion

        #region Private Fields

        /// <summary>
        /// Rebuilt by ShowUpdates and passed whole to BeginInstallCabs, so every listed update is
        /// installed together.
        /// </summary>
        List<ICabItem> installers = new List<ICabItem>();

        #endregion

        #region Dependency Properties

        [ServiceDependency]
        IInstallerService InstallerService { get; set; }

        [ServiceDependency]
        IKeypadService KeypadService { get; set; }

        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        ISoftwareRegistrationService SoftwareRegistrationService { get; set; }

        [ServiceDependency]
        ISoftwareUpdateService SoftwareUpdateService { get; set; }

        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }

        public ISoftwareUpdateView View { get; private set; }

        #endregion

        #region Construction

        public SoftwareUpdatePresenter(ISoftwareUpdateView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.BackKeyPressed += View_BackKeyPressed;
            View.Deactivated += View_Deactivated;
            View.Install += View_Install;
        }

        #endregion

        #region Private Methods

        void ShowUpdates()
        {
            // The list is cleared first so that a repeated refresh does not append duplicates of
            // earlier updates.
            installers.Clear();

            foreach (ManifestItem manifestItem in SoftwareUpdateService.Updates)
            {
                installers.Add(new CabItem(manifestItem, CabStatus.Available));
            }

            // The sort puts test plans first, then applications, then the rest by description and
            // newest version.
            installers.Sort(new CabItemComparer());

            View.ShowInstallers(installers);
        }

        void InstallerService_InstallComplete(object sender, EventArgs e)
        {
            // These handlers are attached again on every install, so they are detached here;
            // otherwise a second install would run each handler twice.
            InstallerService.InstallComplete -= InstallerService_InstallComplete;
            InstallerService.StatusChanged -= InstallerService_StatusChanged;

            RootWorkItem.Invoke(new Action(delegate
            {
                // This undoes the lock set in View_Install.
                KeypadService.NavigationEnabled = true;
                View.TaskRunning = false;

                if (InstallerService.RebootRequired)
                {
                    MessageDialogService.Show(Strings.RestartDeviceRequired, Strings.Restart,
                                              MessageViewButtons.OK, MessageViewType.Warning);

                    // The reset comes right after the warning, and the return skips the activation
                    // refresh that would otherwise follow.
                    PowerManagement.SoftReset();

                    return;
                }

                // The handler is attached before Refresh is called so that a quick Refreshed event
                // is not missed; the handler detaches itself.
                SoftwareRegistrationService.Refreshed += SoftwareRegistrationService_Refreshed;
                TaskDialogService.Show(Strings.SearchingForActivations);

                SoftwareRegistrationService.Refresh();
                // The update list is refreshed too, but refreshing is false by now, so this
                // presenter takes no action on the result.
                SoftwareUpdateService.Refresh(false);
            }));
        }

        void SoftwareRegistrationService_Refreshed(object sender, EventArgs e)
        {
            // Detaching here makes this a one-shot handler for each install.
            SoftwareRegistrationService.Refreshed -= SoftwareRegistrationService_Refreshed;

            RootWorkItem.Invoke(new Action(delegate
            {
                TaskDialogService.Hide();

                // The result is reported only when software was registered; each app adds a line
                // of the form "Description Version".
                if(SoftwareRegistrationService.RegisteredSoftware.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();

                    foreach (VehicleApplication app in SoftwareRegistrationService.RegisteredSoftware)
                    {
                        sb.AppendFormat("{0} {1}", app.Description, app.Version);
                        sb.AppendLine();
                    }

                    MessageDialogService.Show(string.Format(Strings.ApplicationsWereRegistered, sb),
                                              Strings.ActivationSuccessful, MessageViewButtons.OK, MessageViewType.Information);
                }
            }));
        }

        void InstallerService_StatusChanged(object sender, GenericEventArgs<ICabItem> e)
        {
            RootWorkItem.Invoke(new Action(delegate
            {
                // Updates the row for the item whose status changed.
                View.UpdateInstaller(e.Value);
            }));
        }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            SoftwareUpdateService.UpdatesRefreshed += SoftwareUpdateService_UpdatesRefreshed;

            // If a refresh is already running, no second refresh is started; the presenter just
            // waits for that refresh's UpdatesRefreshed.
            if (SoftwareUpdateService.RefreshState == RefreshState.InProgress)
            {
                refreshing = true;
                TaskDialogService.Show(Strings.SearchingForUpdates);

                return;
            }

            refreshing = true;
            TaskDialogService.Show(Strings.SearchingForUpdates);
            SoftwareUpdateService.Refresh();
        }

        void View_BackKeyPressed(object sender, CancelEventArgs e)
        {
            // Leaving the screen is blocked for as long as an install is running.
            e.Cancel = InstallerService.Installing;
        }
        
        void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Activated attaches this handler again, so detaching here keeps each visit to a
            // single subscription.
            SoftwareUpdateService.UpdatesRefreshed -= SoftwareUpdateService_UpdatesRefreshed;
        }

        void View_Install(object sender, EventArgs e)
        {
            KeypadService.NavigationEnabled = false;
            View.TaskRunning = true;
            InstallerService.InstallComplete += InstallerService_InstallComplete;
            InstallerService.StatusChanged += InstallerService_StatusChanged;
            InstallerService.BeginInstallCabs(installers);
        }

        void SoftwareUpdateService_UpdatesRefreshed(object sender, EventArgs e)
        {
            // Refresh events that this presenter did not wait for are ignored.
            if (refreshing)
            {
                refreshing = false;

                RootWorkItem.Invoke(new Action(delegate
                                                   {
                                                       TaskDialogService.Hide();

                                                       if(SoftwareUpdateService.RefreshState == RefreshState.ServerNotReachable)
                                                       {
                                                           MessageDialogService.Show(Strings.CouldNotConnectToServer,
                                                                                     Strings.UpdateDevice,
                                                                                     MessageViewButtons.OK,
                                                                                     MessageViewType.Error);

                                                           // Even when the server is unreachable, any updates
                                                           // the service already holds are still offered; with
                                                           // none, the view goes back.
                                                           if(SoftwareUpdateService.Updates.Count > 0)
                                                               ShowUpdates();
                                                           else
                                                               NavigationService.ShowPreviousView();

                                                           return;
                                                       }

                                                       // For any other state, the dialog is hidden and the
                                                       // view stays as it is.
                                                       if(SoftwareUpdateService.RefreshState == RefreshState.FinishedOk)
                                                       {
                                                           if(SoftwareUpdateService.Updates.Count > 0)
                                                            {
                                                                ShowUpdates();
                                                                return;
                                                            }
                                                            MessageDialogService.Show(Strings.DeviceUpToDate,
                                                                                      Strings.UpdateDevice,
                                                                                      MessageViewButtons.OK,
                                                                                      MessageViewType.Information);

                                                            NavigationService.ShowPreviousView();
                                                       }
                                                   }));
            }
        }

        #endregion
    }
}
