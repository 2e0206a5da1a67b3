using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.CE;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Dialogs;
using Dorvodor.PocketIQ.Main.Entities;
using Dorvodor.PocketIQ.Main.Services;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using ConnectionService = Dorvodor.PocketIQ.Main.Services.ConnectionService;
using System.Linq;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Presenter class responsible for coordinating management of the connection state of
    /// a vehicle.
    /// </summary>
    internal class ScanPresenter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ScanPresenter(IScanView view)
        {
            // The view is assigned before the event subscriptions, so the handlers can use View
            // from the first activation.
            View = view;
            // Service dependencies are not used here, because they are injected after
            // construction. They are first touched in the Activated handler.
            View.Activated +=
                new EventHandler<GenericEventArgs<ISmartPart>>(View_Activated);
            // Deactivation detaches everything that activation attaches. The two handlers form a
            // pair.
            View.Deactivated +=
                new EventHandler<GenericEventArgs<ISmartPart>>(View_Deactivated);
        }

        /// <summary>
        /// Gets the view interface.
        /// </summary>
        public IScanView View
        {
            get;
            private set;
        }

        /// <summary>
        /// The connection <see cref="Service"/>.
        /// </summary>
        [ServiceDependency]
        private ConnectionService ConnectionService
        {
            get;
            set;
        }

        /// <summary>
        /// The GUI extension <see cref="Service"/>.
        /// </summary>
        [ServiceDependency]
        private GuiExtensionService GuiExtensionService
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="IInstallerService"/> used by this presenter.
        /// </summary>
        [ServiceDependency]
        private IInstallerService InstallerService
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="IKeypadService"/> used by this presenter.
        /// </summary>
        [ServiceDependency]
        private IKeypadService KeypadService
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="IMessageDialogService"/> used by this presenter.
        /// </summary>
        [ServiceDependency]
        private IMessageDialogService MessageDialogService
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="IScanVehicleService"/> used by this presenter.
        /// </summary>
        [ServiceDependency]
        private IScanVehicleService ScanVehicleService
        {
            get;
            set;
        }

        /// <summary>
        /// Handles the view being activated.
        /// </summary>
        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Disable keypad navigation
            KeypadService.NavigationEnabled = false;

            // Attach to service events
            ConnectionService.ConnectionTypeChanged +=
                new EventHandler(ConnectionService_ConnectionTypeChanged);
            // Each handler added here is removed in View_Deactivated. Activating twice without
            // deactivating would subscribe it twice.
            ConnectionService.ConnectVehicleStateChanged +=
                new Infrastructure.Entities.ConnectVehicleEventHandler(ConnectionService_ConnectVehicleStateChanged);
            // Both proceed events expect a bool result. These handlers block the raising thread
            // while they marshal to the GUI.
            ConnectionService.ProceedToLoadFallbackApplications +=
                new ProceedWithModulesEventHandler(ConnectionService_ProceedToLoadFallbackApplications);
            // Returning false from this handler cancels the connection. The raising thread waits
            // on any prompt shown here.
            ConnectionService.ProceedWithFailedModules +=
                new ProceedWithModulesEventHandler(ConnectionService_ProceedWithFailedModules);
            // Scan state changes drive module selection and connecting through
            // VerifyModulesDetected.
            ScanVehicleService.ScanVehicleStateChanged +=
                new ScanVehicleEventHandler(ScanVehicleService_ScanVehicleStateChanged);

            // Update initial status
            View.UpdateConnectionStatus(ConnectionService.ConnectionType);
            // The view is synchronised with the current state immediately, because changes that
            // happened while it was inactive raised no events here.
            View.UpdateScanVehicleStatus(ScanVehicleService.ScanState);
        }

        /// <summary>
        /// Handles the view being deactivated.
        /// </summary>
        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Get the GUI extension service
            GuiExtensionService guiExtensionService =
                RootWorkItem.Services.Get<GuiExtensionService>();

            // Re-enable the back key (only during DPF operations)
            if (ScanVehicleService.ScanMode == AutoIdScanMode.DpfAutoScan &&
                guiExtensionService.TestRunning)
            {
                // During a running DPF test only the back key is restored, and navigation stays
                // disabled while the test keeps using this view.
                KeypadService.BackEnabled = true;
            }
            else
            {
                // Re-enable keypad navigation
                KeypadService.NavigationEnabled = true;
            }

            // Detach from service events
            ConnectionService.ConnectionTypeChanged -=
                new EventHandler(ConnectionService_ConnectionTypeChanged);
            // Must mirror the subscriptions in View_Activated exactly, or handlers keep firing for
            // an inactive view.
            ConnectionService.ConnectVehicleStateChanged -=
                new Infrastructure.Entities.ConnectVehicleEventHandler(ConnectionService_ConnectVehicleStateChanged);
            // Removes the fallback prompt handler added in View_Activated.
            ConnectionService.ProceedToLoadFallbackApplications -=
                new ProceedWithModulesEventHandler(ConnectionService_ProceedToLoadFallbackApplications);
            // Removes the failed-module prompt handler added in View_Activated.
            ConnectionService.ProceedWithFailedModules -=
                new ProceedWithModulesEventHandler(ConnectionService_ProceedWithFailedModules);
            // After this, scan completion no longer triggers LoadAutoIdItems from this presenter.
            ScanVehicleService.ScanVehicleStateChanged -=
                new ScanVehicleEventHandler(ScanVehicleService_ScanVehicleStateChanged);
        }

        /// <summary>
        /// Handles the connection type changing.
        /// </summary>
        private void ConnectionService_ConnectionTypeChanged(object sender, EventArgs e)
        {
            // Connection events may arrive off the GUI thread, so view updates, dialogs and
            // navigation below are all marshalled through the root work item.
            RootWorkItem.Invoke
            (
                (Action)(() =>
                {
                    // The status is refreshed before the Connected and Disconnected checks, so it
                    // updates even when navigation follows.
                    View.UpdateConnectionStatus(ConnectionService.ConnectionType);

                    // Go to home view once the connection is made
                    if (ConnectionService.ConnectionType == ConnectionType.Connected)
                    {
                        // DPF scanning uses scan view for output and does not allow
                        // return to the home view after completion
                        if (ScanVehicleService.ScanMode == AutoIdScanMode.DpfAutoScan)
                        {
                            // Get the XVDS client from the DI container
                            XvdsClient xvdsClient = RootWorkItem.Services.Get<XvdsClient>();

                            // Get the DPF auto scan module
                            Module module = xvdsClient.Modules[0];

                            // Get the DPF auto scan datapoint
                            Datapoint datapoint = module.GetDatapoint((Udi)20000);

                            // If datapoint is null, then DPF block activation is not supported
                            if (datapoint == null)
                            {
                                // Show message
                                MessageDialogService.Show
                                (
                                    Strings.DpfRegenNotSupported,
                                    Strings.DpfRegen,
                                    Infrastructure.BusinessObjects.MessageViewButtons.Ok,
                                    Infrastructure.BusinessObjects.MessageViewType.Check
                                );

                                // Ensure we clean up resources used during the DPF regeneration
                                OnDpfRegenerationEnded();
                            }
                            else
                            {
                                // Set busy message
                                View.ShowBusyMessage(Strings.LoadingDpfRegen);

                                // Queue thread for running test
                                System.Threading.ThreadPool.QueueUserWorkItem(StartTestThread, datapoint);
                            }
                        }
                        else
                        {
                            // Outside DPF auto scan, a made connection takes the user on to the
                            // home view.
                            NavigationService.ShowHomeView();
                        }
                    }
                    
                    // Go to initial view if connection is closed
                    else if (ConnectionService.ConnectionType == ConnectionType.Disconnected)
                    {
                        // Because the initial view is known, we are interested in the
                        // closed connection state
                        OnScanDisconnected();
                    }
                })
            );
        }

        /// <summary>
        /// Starts the DPF test thread.
        /// </summary>
        private void StartTestThread(object state)
        {
            // Always null at the check below, so the lambda is created every time this thread
            // reaches the no-result path.
            Action onDpfRegenerationEndedAction = null;

            // Get the datapoint passed in the thread state
            Datapoint datapoint = (Datapoint)state;

            // Attach to extensions events
            GuiExtensionService.TestStarted +=
                new EventHandler(GuiExtensionService_TestStarted);
            // Subscribed on the pool thread before RunTest, so TestStarted and TestEnded raised
            // during the run reach this presenter. OnDpfRegenerationEnded is the only place that
            // detaches them.
            GuiExtensionService.TestEnded +=
                new EventHandler(GuiExtensionService_TestEnded);

            // Run the extension
            GxArchitecture retVal = GuiExtensionService.RunTest(datapoint,
                CommonWorkspaces.Body.ActiveSmartPart);

            // If the extension returned no result, perform the cleanup action here
            if (retVal == GxArchitecture.None)
            {
                // Instantiate action
                if (onDpfRegenerationEndedAction == null)
                {
                    // Cleanup unsubscribes events, disconnects and navigates, so it is marshalled
                    // to the GUI thread rather than run on this pool thread.
                    onDpfRegenerationEndedAction = () =>
                    {
                        // Ensure we clean up resources used during the DPF regeneration
                        OnDpfRegenerationEnded();
                    };
                }

                // Invoke the action
                RootWorkItem.Invoke(onDpfRegenerationEndedAction);
            }
        }

        /// <summary>
        /// Called when the DPF regeneration has ended.
        /// </summary>
        private void OnDpfRegenerationEnded()
        {
            // Detach from extensions events
            GuiExtensionService.TestStarted -=
                new EventHandler(GuiExtensionService_TestStarted);
            // Both handlers are detached with fresh delegates. Delegate equality is by target and
            // method, so this removes the instances added in StartTestThread.
            GuiExtensionService.TestEnded -=
                new EventHandler(GuiExtensionService_TestEnded);

            // Close connection
            ConnectionService.BeginDisconnect();

            // Go back to scan view
            NavigationService.ShowScanView();
        }

        /// <summary>
        /// Handles the DPF test ending.
        /// </summary>
        private void GuiExtensionService_TestEnded(object sender, EventArgs e)
        {
            // Ensure we clean up resources used during the DPF regeneration
            OnDpfRegenerationEnded();
        }

        /// <summary>
        /// Handles the DPF test starting.
        /// </summary>
        private void GuiExtensionService_TestStarted(object sender, EventArgs e)
        {
            // Hide busy message
            View.HideBusyMessage();
        }

        /// <summary>
        /// Handles the Connect Vehicle state changing.
        /// </summary>
        private void ConnectionService_ConnectVehicleStateChanged(
            object sender,
            ConnectVehicleEventArgs e)
        {
            // The parent list keeps only modules whose ParentModuleId is 0. Any state other than
            // Authenticated with at least one module sends null modules to the view.
            RootWorkItem.Invoke
            (
                (Action)(() =>
                {
                    // Update view
                    if (e.State == ConnectVehicleState.Authenticated && 
                        e.Modules != null && 
                        e.Modules.Count > 0)
                    {
                        // Create master list of parent modules
                        Module[] parentModules = (from m in e.Modules where m.ParentModuleId == 0 select m).ToArray();

                        // Update view
                        View.UpdateConnectVehicleState(e.State, parentModules, ScanVehicleService.ScanMode);
                    }
                    else
                    {
                        // The view receives null, not an empty array, whenever the state is not
                        // Authenticated or no modules were reported.
                        View.UpdateConnectVehicleState(e.State, null, ScanVehicleService.ScanMode);
                    }
                })
            );
        }

        /// <summary>
        /// Asks the presenter whether to proceed with fallback applications that failed to load.
        /// </summary>
        /// <param name="modules">Details of the failed Fallback applications.</param>
        /// <returns><c>True</c> to proceed, <c>false</c> to cancel.</returns>
        private bool ConnectionService_ProceedToLoadFallbackApplications(IList<Module> modules)
        {
            // Handle DPF auto scan case
            if (ScanVehicleService.ScanMode == AutoIdScanMode.DpfAutoScan)
            {
                // Invoke
                RootWorkItem.Invoke
                (
                    (Action)(() =>
                    {
                        // Show DPF fallback load failure message
                        MessageViewHelper.Show
                        (
                            Strings.DpfAppFailedToRegister,
                            Strings.Error,
                            Infrastructure.BusinessObjects.MessageViewButtons.Ok,
                            Infrastructure.BusinessObjects.MessageViewType.Error
                        );
                    })
                );

                // Cancel the rest of this operation
                return false;
            }

            // Loop through error list
            foreach (Module module in modules)
            {
                // Was this a Fallback module?
                if (module.FallbackModuleId > 0)
                {
                    // Invoke
                    RootWorkItem.Invoke
                    (
                        (Action)(() =>
                        {
                            // Show Fallback load failure message
                            MessageViewHelper.Show
                            (
                                Strings.OemAppsFailedToRegister,
                                Strings.Error,
                                Infrastructure.BusinessObjects.MessageViewButtons.Ok,
                                Infrastructure.BusinessObjects.MessageViewType.Error
                            );
                        })
                    );

                    // No sense in reporting second failure
                    break;
                }
            }

            // Only DPF auto scan cancels here. Fallback failures in other modes are reported at
            // most once, and loading then continues.
            return true;
        }

        /// <summary>
        /// Asks the presenter whether to proceed with modules that failed to load.
        /// </summary>
        /// <param name="parentModules">List of parent module info.</param>
        /// <returns><c>True</c> to proceed, <c>false</c> to cancel.</returns>
        private bool ConnectionService_ProceedWithFailedModules(IList<Module> parentModules)
        {
            // Starts true, so the connection proceeds unless a manual load fails or the user
            // answers anything other than Yes to the prompt.
            var retVal = true;

            // Manual load gets too much information, so we will handle that case last
            if (ScanVehicleService.ScanMode == AutoIdScanMode.ManualLoad)
            {
                // Build up list of modules
                var manualLoadFailList = new System.Text.StringBuilder();
                // The header and two line breaks come before the per-module lines, so the module
                // list appears as a separate block under the heading.
                manualLoadFailList.Append(Strings.ManualLoadFail);
                manualLoadFailList.Append(EnvironmentEx.NewLine);
                manualLoadFailList.Append(EnvironmentEx.NewLine);

                // Loop through modules
                foreach (Module module in parentModules)
                {
                    // Get DTCs for parent module
                    manualLoadFailList.AppendFormat(
                        Strings.ManualLoadFailDescription,
                        module.ModuleId,
                        module.RegistrationResult);

                    // Append new line
                    manualLoadFailList.Append(EnvironmentEx.NewLine);
                }

                // Show message
                RootWorkItem.Invoke((Action)(() => MessageViewHelper.Show(manualLoadFailList.ToString(), 
                    string.Empty,
                    Infrastructure.BusinessObjects.MessageViewButtons.Ok,
                    Infrastructure.BusinessObjects.MessageViewType.Error)));

                // Cancel connection
                retVal = false;
            }
            else
            {
                // Truncate the list of modules
                var sb = new System.Text.StringBuilder();

                // Loop through modules
                foreach (Module module in parentModules)
                {
                    // One "Name: ApplicationName" line per parent module. An empty list still
                    // produces the prompt, with nothing between the surrounding text.
                    sb.Append(string.Format("{0}: {1}", module.Name, module.ApplicationName));
                    sb.Append(EnvironmentEx.NewLine);
                }

                // Build the query
                var message = string.Format(Strings.PromptUnregisteredModules, sb);

                // Invoke and wait
                RootWorkItem.Invoke
                (
                    (Action)(() =>
                    {
                        // Prompt user
                        if (MessageViewHelper.Show(message, 
                            string.Empty, 
                            Infrastructure.BusinessObjects.MessageViewButtons.YesNo,
                            Infrastructure.BusinessObjects.MessageViewType.Yield) !=
                            Infrastructure.BusinessObjects.MessageViewResult.Yes)
                        {
                            // Assigned from inside the marshalled delegate. The value returned
                            // below is only correct if RootWorkItem.Invoke waits for the delegate
                            // to finish before returning.
                            retVal = false;
                        }
                    })
                );
            }

            // The manual load branch always returns false. The other branch returns true only when
            // the user explicitly chose Yes.
            return retVal;
        }

        /// <summary>
        /// Loads the autoid items.
        /// </summary>
        private void LoadAutoIdItems()
        {
            // Create list for selected items
            var autoIdItems = new List<AutoIdItem>();

            // Invoke
            RootWorkItem.Invoke
            (
                (Action)(() =>
                {
                    // Check for special cases
                    switch (ScanVehicleService.ScanMode)
                    {
                        // Both modes show the same selection dialog, built from the scanned items.
                        case AutoIdScanMode.UserPreference:
                        case AutoIdScanMode.SpecificTest:
                            using (AutoIdSelectionDialog autoIdSelectionDialog =
                                new AutoIdSelectionDialog
                                {
                                    DisplayedAutoIdItems = ScanVehicleService.AutoIdItems,
                                })
                            {
                                // If the dialog is cancelled, the list stays empty, so the caller
                                // below navigates back instead of connecting.
                                if (autoIdSelectionDialog.ShowDialog() == DialogResult.OK)
                                {
                                    // Replaces the empty list with the dialog's selection. An
                                    // empty selection still leads to navigating back.
                                    autoIdItems = autoIdSelectionDialog.SelectedAutoIdItems;
                                }
                            }
                            // Ends the case after the selection dialog's using block has disposed
                            // the dialog.
                            break;
                        // Manual load uses its own dialog. Failures in this mode are listed by
                        // module ID and cancel the connection.
                        case AutoIdScanMode.ManualLoad:
                            using (ManualLoadDialog manualLoadDialog =
                                new ManualLoadDialog(ScanVehicleService.AutoIdItems))
                            {
                                if (manualLoadDialog.ShowDialog() == DialogResult.OK)
                                {
                                    // As with the selection dialog, only an OK result replaces the
                                    // empty list.
                                    autoIdItems = manualLoadDialog.ManualIdItems;
                                }
                            }
                            // Ends the case after the manual load dialog's using block has
                            // disposed the dialog.
                            break;
                        default:
                            // All other modes connect to every scanned item without asking.
                            autoIdItems = ScanVehicleService.AutoIdItems;
                            break;
                    }
                })
            );

            // Check list
            if (autoIdItems.Count > 0)
            {
                // Runs after Invoke returns, so the dialog's result must already be assigned. This
                // relies on Invoke waiting for the delegate to finish.
                ConnectionService.BeginConnect(autoIdItems);
            }
            else
            {
                // Go back to previous view
                NavigationService.ShowPreviousView();
            }
        }

        /// <summary>
        /// Handles the scan vehicle view state changing.
        /// </summary>
        private void ScanVehicleService_ScanVehicleStateChanged(object sender,
            ScanVehicleEventArgs e)
        {
            // Both the status update and the module check run on the GUI thread, because the
            // module check can open dialogs or navigate.
            RootWorkItem.Invoke
            (
                (Action)(() =>
                {
                    // Update the scan icon
                    View.UpdateScanVehicleStatus(e.State);

                    // Verify that modules exist
                    VerifyModulesDetected(e);
                })
            );
        }

        /// <summary>
        /// Handles the scan view being disconnected.
        /// </summary>
        private void OnScanDisconnected()
        {
            // Go back to previous view
            NavigationService.ShowHomeView();
        }

        /// <summary>
        /// Verifies that modules exist.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        private void VerifyModulesDetected(ScanVehicleEventArgs e)
        {
            // Check for these states
            if (e.State == ScanVehicleState.DetectModuleFailed ||
                e.State == ScanVehicleState.Completed)
            {
                // Check for any modules detected
                if (e.AutoIdItems == null || e.AutoIdItems.Count == 0)
                {
                    // Go back to previous view
                    NavigationService.ShowPreviousView();
                }
                else if (e.State == ScanVehicleState.Completed)
                {
                    // Only a Completed scan with at least one detected item moves on to selection.
                    // DetectModuleFailed with items present does nothing further here.
                    LoadAutoIdItems();
                }
            }
        }

        /// <summary>
        /// Check to see if a connection to a vehicle or module is pending.
        /// </summary>
        /// <returns><see langword="true"/> if a connection is pending, otherwise
        /// <see langword="false"/>.</returns>
        public bool CheckForConnectionPending()
        {
            // Marshall call to GUI thread if necessary
            if (RootWorkItem.InvokeRequired)
            {
                // Starts false so that, if the marshalled call never assigns it, the caller is
                // told no connection is pending.
                bool retVal = false;
                RootWorkItem.Invoke
                (
                    (Action)(() =>
                    {
                        // Re-enters this method on the GUI thread, where InvokeRequired is false,
                        // so the checks below run against the UI state. The value is read back
                        // after Invoke returns.
                        retVal = CheckForConnectionPending();
                    })
                );
                return retVal;
            }

            // Ignore connections for DBA
            if (CommonWorkspaces.Body.ActiveSmartPart is BusDiagnosticsView)
            {
                // Connections made while the bus diagnostics view is active are never reported as
                // pending.
                return false;
            }

            // Ignore connections if software install is in progress
            if (InstallerService.Installing)
            {
                // An install in progress also suppresses the pending report, whatever the
                // connection state.
                return false;
            }

            // Check if connection pending
            if (!ConnectionService.ConnectPending)
            {
                // Reached only when neither the bus diagnostics view nor an install suppresses the
                // check, so the answer comes down to ConnectPending alone.
                return false;
            }

            // A connection is reported as pending only when all three checks above pass.
            return true;
        }
    }
}
