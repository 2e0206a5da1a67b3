/*
 * CalibrationsPresenter runs the parameter (calibration) view: it opens a calibration session on
 * the selected module's vehicle app, shows that module's parameters and programs the edited
 * values. Activation checks the connection and the module selection. It then runs
 * EnterCalibrationsThread on the thread pool, which enters parameters, begins calibration and
 * reads the pending list, and hands the result back through RootWorkItem.Invoke to
 * EnterCalibrationsComplete on the UI side. The flags calibrationStarted and startingTest, and the
 * pendingUpdates list, are shared between UI handlers and worker threads. StartCalibration must
 * succeed before pending lists or parameters are read. EndCalibration closes the session before a
 * module switch or before leaving for the home or change session views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Dialogs;
using Dorvodor.PocketIQ.Main.Entities;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Reports;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    class CalibrationsPresenter
    {
        /// <summary>
        /// Set by the BeginCalibration command through its ref argument, then passed to
        /// View.UpdateProgramButton.
        /// </summary>
        private bool batchUpdate;
        /// <summary>
        /// Written by GetNumberOfPendingParameters. The returned datapoint numbers are parsed only
        /// when this is true and the buffer is non-empty.
        /// </summary>
        private bool updatesPending;
        /// <summary>
        /// True between a successful BeginCalibration and EndCalibration. It stops a second begin
        /// or end, and it controls the subscription to the test started/ended events.
        /// </summary>
        private bool calibrationStarted;
        /// <summary>
        /// Set when a parameter is picked to start a test and cleared in OnTestEnded. While it is
        /// set, the activation and deactivation handlers skip their normal work, so opening and
        /// returning from the test view does not restart or tear down the session.
        /// </summary>
        private bool startingTest;
        /// <summary>
        /// Datapoints changed but not yet programmed. UpdateListOfPendingParameters clears and
        /// refills this list, both from worker threads and from UI handlers.
        /// </summary>
        private List<Datapoint> pendingUpdates;
        /// <summary>
        /// The ConnectionService session last seen by EnterCalibrationsComplete. A different value
        /// means a new connection, so the module list is rebuilt and displayedCategory is reset.
        /// </summary>
        private Guid sessionId;
        /// <summary>
        /// The category whose parameters are on screen. DisplayCategoryParameters compares against
        /// it to choose between a full repopulation and an in-place refresh.
        /// </summary>
        private Category displayedCategory;
        /// <summary>
        /// Captured on the UI thread when a test is requested, and handed to RunTest from the
        /// worker thread.
        /// </summary>
        private ISmartPart activeView;

        public CalibrationsPresenter(ICalibrationsView view)
        {
            View = view;

            View.Activated += new EventHandler<GenericEventArgs<ISmartPart>>(View_Activated);
            View.Activating += new EventHandler<GenericCancelEventArgs<ISmartPart>>(View_Activating);
            View.ChangeSession += new EventHandler(View_ChangeSession);
            View.Deactivated += new EventHandler<GenericEventArgs<ISmartPart>>(View_Deactivated);
            View.Deactivating += new EventHandler<GenericCancelEventArgs<ISmartPart>>(View_Deactivating);
            View.ParameterItemSelected += new EventHandler<GenericEventArgs<ParameterItem>>(View_ParameterItemSelected);
            View.SaveReport += new EventHandler(View_SaveReport);
            View.SelectedModuleItemChanged += new EventHandler<GenericEventArgs<ModuleItem>>(View_SelectedModuleItemChanged);
            View.UpdateAll += new EventHandler(View_UpdateAll);

            pendingUpdates = new List<Datapoint>();
        }

        public ICalibrationsView View { get; private set; }

        [ServiceDependency]
        private ConnectionService ConnectionService { get; set; }

        [ServiceDependency]
        private GuiExtensionService GuiExtensionService { get; set; }

        [ServiceDependency]
        private ModuleService ModuleService { get; set; }

        [ServiceDependency]
        private IOwnerSettings OwnerSettings { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialog { get; set; }

        private void View_Activating(object sender, GenericCancelEventArgs<ISmartPart> e)
        {
            // Returning from a test, or coming back with unsaved changes, keeps the open
            // calibration session. The enter sequence is skipped and View_Activated refreshes the
            // display instead.
            if (startingTest || GuiExtensionService.TestRunning || (pendingUpdates.Count > 0))
            {
                // Do not cancel navigation if a test is running or if we have pending updates.
                return;
            }

            if (ConnectionService.ConnectionType == ConnectionType.None)
            {
                // If not connected, there is nothing to do.
                NavigationService.ShowHomeView();
                e.Cancel = true;
                return;
            }

            if (sessionId != ConnectionService.SessionId)
            {
                // If the active module has changed since we last deactivated, then clear the active category pointer.
                displayedCategory = null;
            }

            if ((ModuleService.SelectedModuleItem == null) || (ModuleService.SelectedModuleItem.ProgrammableCategory == null))
            {
                // If no module is selected or it does not have an active category selected, then 
                // send the user to the change session view.

                // However, if the change session view came before this view, SelectedModuleItem will contain null. Avoid that by checking the previous workspace.
                if (Infrastructure.Constants.CommonWorkspaces.Body.PreviousActiveSmartPart is IChangeSessionView)
                {
                    // Finds the module item that owns the previously displayed category and
                    // reselects it with that category, so the view resumes the session it showed
                    // before.
                    if (displayedCategory != null)
                    {
                        // Set the displayed module the one we are returning to.
                        foreach (ModuleItem moduleItem in ModuleService.ModuleItems)
                        {
                            if (moduleItem.Module == displayedCategory.Module)
                            {
                                ModuleService.SelectedModuleItem = moduleItem;
                                break;
                            }
                        }

                        // Set the session back to the one we are returning to.
                        ModuleService.SelectedModuleItem.ProgrammableCategory = displayedCategory;
                    }
                    else
                    {
                        NavigationService.ShowHomeView();
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    NavigationService.ShowChangeSessionView(CategoryType.Parameter, Strings.Parameters, View);
                    e.Cancel = true;
                    return;
                }
            }

            // Navigation is not cancelled here: the view activates behind the wait dialog while
            // vehicle communication runs off the UI thread. EnterCalibrationsComplete hides the
            // dialog.
            TaskDialog.Show(Strings.EnteringCalibrations);
            ThreadPool.QueueUserWorkItem(new WaitCallback(EnterCalibrationsThread));
        }

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // For a starting or running test, View_Deactivated also skipped its unsubscribe, so
            // the ModuleItemChanged subscription from the earlier activation still stands.
            if (startingTest || GuiExtensionService.TestRunning || (pendingUpdates.Count > 0))
            {
                // Do not re-populate if a test is running or if we have pending updates.
                UpdateListOfPendingParameters();
                DisplayCategoryParameters();
                return;
            }

            // View_Deactivated removes this subscription again. The handler marshals the view
            // update through RootWorkItem.Invoke.
            ModuleService.ModuleItemChanged += new EventHandler<GenericEventArgs<ModuleItem>>(moduleService_ModuleItemChanged);
        }

        private void View_ChangeSession(object sender, EventArgs e)
        {
            NavigationService.ShowChangeSessionView(CategoryType.Parameter, Strings.Parameters, View);
        }

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Do not do anything if we are starting a test or if a test is running.
            if (startingTest || GuiExtensionService.TestRunning)
            {
                return;
            }

            ModuleService.ModuleItemChanged -= new EventHandler<GenericEventArgs<ModuleItem>>(moduleService_ModuleItemChanged);
        }

        private void View_Deactivating(object sender, GenericCancelEventArgs<ISmartPart> e)
        {
            // Only do these steps if we are navigating to either the Home or ChangeSession views.
            if ((Infrastructure.Constants.CommonWorkspaces.Body.PendingActiveSmartPart is IHomeView) ||
                (Infrastructure.Constants.CommonWorkspaces.Body.PendingActiveSmartPart is IChangeSessionView))
            {
                // There is only something to close when a calibration session is open.
                if (calibrationStarted)
                {
                    if (pendingUpdates.Count > 0)
                    {
                        // Prompt user to save, discard, or cancel their changes.
                        using (CalibrationsPendingDialog dialog = new CalibrationsPendingDialog())
                        {
                            dialog.PendingCount = pendingUpdates.Count;
                            dialog.ShowDialog();

                            // UpdateAll keeps the user on this view and programs in the
                            // background. Discard drops the changes and lets navigation continue.
                            // Back simply stays.
                            switch (dialog.Result)
                            {
                                case CalibrationsPendingResult.UpdateAll:
                                    // If we have pending parameter updates, then do the batch update.
                                    e.Cancel = true;
                                    BeginProgramPendingCalibrations();
                                    break;

                                case CalibrationsPendingResult.Discard:
                                    // User wants to discard the pending updates.
                                    pendingUpdates.Clear();
                                    break;

                                case CalibrationsPendingResult.Back:
                                    // User wants to continue making changes.
                                    e.Cancel = true;
                                    break;
                            }
                        }
                    }

                    // Navigation is going ahead, so the vehicle leaves parameter mode and the
                    // session closes. This pairs with the EnterParameters command sent in
                    // EnterCalibrationsThread.
                    if (!e.Cancel)
                    {
                        ModuleService.SelectedModuleItem.Module.RunVehicleAppCommand(IQ.Xvds.VehicleAppCommand.ExitParameters);
                        EndCalibration();
                    }
                }
            }
        }

        private void View_ParameterItemSelected(object sender, GenericEventArgs<ParameterItem> e)
        {
            if (!e.Value.Writable)
            {
                MessageViewHelper.Show(Strings.WriteParameterNotAllowed, Strings.Parameters);
                return;
            }

            // The flag is set before the worker is queued, so activation events caused by the test
            // view skip the normal enter and exit steps.
            startingTest = true;
            activeView = Infrastructure.Constants.CommonWorkspaces.Body.ActiveSmartPart;

            TaskDialog.Show(Strings.PleaseWait);

            // The selected datapoint goes to the worker as its state object. The wait dialog is
            // hidden by TestStarted, or by OnTestEnded.
            ThreadPool.QueueUserWorkItem(new WaitCallback(StartTestThread), e.Value.Datapoint);
        }

        private void View_SaveReport(object sender, EventArgs e)
        {
            // The report includes only parameters and specifications. GetReport is passed as the
            // callback that builds it.
            ReportSelections selections = new ReportSelections();

            selections.Faults = false;
            selections.LiveData = false;
            selections.Parameters = true;
            selections.Specifications = true;
            selections.TripData = false;

            NavigationService.StartPrintSaveReportWorkflow(selections, GetReport);
        }

        private void View_SelectedModuleItemChanged(object sender, GenericEventArgs<ModuleItem> e)
        {
            // Reselecting the current module does nothing. Otherwise the old module's session is
            // closed first, because calibrationStarted covers one module at a time.
            if (ModuleService.SelectedModuleItem != e.Value)
            {
                // Make sure that we write pending values or close out an existing parameter report.
                EndCalibration();

                ModuleService.SelectedModuleItem = e.Value;

                if (ModuleService.SelectedModuleItem.ProgrammableCategory == null)
                {
                    // If there's not a selected session, go to the ChangeSession view which will create a default session.
                    NavigationService.ShowChangeSessionView(CategoryType.Parameter, Strings.Parameters, View);
                    return;
                }

                // A session is started on the newly selected module. Only on success are the
                // pending list, the parameter display and the program button refreshed.
                if (StartCalibration())
                {
                    UpdateListOfPendingParameters();
                    DisplayCategoryParameters();
                    View.UpdateProgramButton(batchUpdate);
                }
                else
                {
                    // If we can't do parameters with the selected module, then go to the ChangeSession view to let the user pick a suitable category.
                    NavigationService.ShowChangeSessionView(CategoryType.Parameter, Strings.Parameters, View);
                }
            }
        }

        private void View_UpdateAll(object sender, EventArgs e)
        {
            // Programming starts only when the user confirms with OK.
            if (PromptProceedWithUpdate())
            {
                BeginProgramPendingCalibrations();
            }
        }

        private void GuiExtensionService_TestEnded(object sender, EventArgs e)
        {
            OnTestEnded();
        }

        private void GuiExtensionService_TestStarted(object sender, EventArgs e)
        {
            // Hides the wait dialog shown when the parameter was selected, now that the test has
            // begun.
            this.TaskDialog.Hide();
        }

        private void moduleService_ModuleItemChanged(object sender, GenericEventArgs<ModuleItem> e)
        {
            // The view is updated through RootWorkItem.Invoke, not directly from the event.
            RootWorkItem.Invoke(new Action(
                    delegate
                    {
                        View.UpdateModuleItem(e.Value);
                    }
                )
            );
        }

        #region Methods

        /// <summary>
        /// Runs on a thread pool thread. The three vehicle steps must go in this order: enter
        /// parameters, begin calibration, then read the pending list.
        /// </summary>
        private void EnterCalibrationsThread(object state)
        {
            // Tell the truck that we want to enter the parameters
            ModuleService.SelectedModuleItem.Module.RunVehicleAppCommand(IQ.Xvds.VehicleAppCommand.EnterParameters);

            // Start the calibration session if necessary
            bool result = StartCalibration();

            // Get the list of datapoints that have been modified since entering the session
            UpdateListOfPendingParameters();

            // The result is captured by the delegate so the UI-side completion can branch on it.
            RootWorkItem.Invoke(new Action(
                    delegate
                    {
                        EnterCalibrationsComplete(result);
                    }
                )
            );
        }

        private void EnterCalibrationsComplete(bool result)
        {
            this.TaskDialog.Hide();

            if (result)
            {
                View.UpdateProgramButton(batchUpdate);

                // A new connection session means the module list may have changed, so the full
                // list is pushed to the view. Otherwise the existing items are only refreshed.
                if (sessionId != ConnectionService.SessionId)
                {
                    // If the ConnectionService has created a new session, update the module item collection.
                    sessionId = ConnectionService.SessionId;
                    displayedCategory = null;
                    View.SetDisplayedModuleItems(ModuleService.ModuleItems);
                    View.SetSelectedModuleItem(ModuleService.SelectedModuleItem);
                }
                else
                {
                    View.SetSelectedModuleItem(ModuleService.SelectedModuleItem);

                    foreach (ModuleItem moduleItem in ModuleService.ModuleItems)
                    {
                        View.UpdateModuleItem(moduleItem);
                    }
                }

                // An empty category has already been removed, and DisplayCategoryParameters has
                // navigated to the change session view. The session is then closed and the
                // previous view shown.
                if (!DisplayCategoryParameters())
                {
                    EndCalibration();
                    NavigationService.ShowPreviousView();
                    return;
                }
            }
            else
            {
                // BeginCalibration failed, so the user is sent to pick a category that supports
                // parameters.
                NavigationService.ShowChangeSessionView(CategoryType.Parameter, Strings.Parameters, View);
            }
        }

        private IList<ParameterItem> GetDisplayedParameterItems()
        {
            // Each displayed datapoint becomes a ParameterItem whose writable flag is the inverse
            // of IsReadOnly. View_ParameterItemSelected refuses items with this flag unset.
            IList<Datapoint> datapoints = ModuleService.SelectedModuleItem.ProgrammableCategory.GetDatapoints(DatapointAttributes.Displayed |
                DatapointAttributes.Writable | DatapointAttributes.Descriptions | DatapointAttributes.ReadOnly);

            // Return all displayed datapoints.
            return datapoints.Select(d => new ParameterItem(d, true, false, !d.IsReadOnly, false)).ToList();
        }

        /// <summary>
        /// Called by the print/save workflow. It fills the report from the selected module's
        /// current category plus module-wide specifications and vehicle identity.
        /// </summary>
        private IReport GetReport(IPrintController controller)
        {
            DefaultReport report = new DefaultReport(controller);

            report.Parameters = ModuleService.SelectedModuleItem.ProgrammableCategory.GetDatapoints(DatapointAttributes.Displayed | DatapointAttributes.Writable);
            report.Specifications = ModuleService.GetSpecifications();
            report.Owner = OwnerSettings.Owner;
            report.VehicleId = ModuleService.VehicleId;
            report.Vin = ModuleService.Vin;

            return report;
        }

        private bool PromptProceedWithUpdate()
        {
            // The OK button text is formatted with the number of pending updates.
            MessageViewResult result = MessageViewHelper.Show(Strings.BatchUpdateRequired, Strings.Parameters,
                MessageViewButtons.OKCancel, MessageViewType.Info, null,
                string.Format(Strings.UpdateAll, pendingUpdates.Count), Strings.ChangeMoreParameters);

            return (result == MessageViewResult.OK);
        }

        /// <summary>
        /// Callback from the failed-calibrations view: it returns to the editing view and starts
        /// programming again.
        /// </summary>
        private void OnRetryUpdatePendingParameters()
        {
            // Send the user back to edit more values.
            NavigationService.ShowPreviousView();

            // Update all pending parameters.
            BeginProgramPendingCalibrations();
        }

        private void ShowUpdateSuccessView()
        {
            MessageViewHelper.Show(string.Empty, Strings.Parameters, MessageViewButtons.None, MessageViewType.Info, Strings.UpdateSuccessful);
        }

        private void UpdateListOfPendingParameters()
        {
            StringBuilder pendingUpdateDatapoints = new StringBuilder(256);
            // The list is emptied before the query, so an empty or negative answer leaves no
            // pending entries.
            this.pendingUpdates.Clear();
            ModuleService.SelectedModuleItem.Module.RunVehicleAppCommand(IQ.Xvds.VehicleAppCommand.GetNumberOfPendingParameters, pendingUpdateDatapoints, ref updatesPending);

            // Get the modified parameters
            if (updatesPending && (pendingUpdateDatapoints.Length > 0))
            {
                uint datapointNumber;
                // The buffer holds an XVDS message listing datapoint numbers. It is split into
                // single entries, and entries that fail to parse are skipped.
                string[] datapointNumbers = XvdsClient.SplitXvdsMessage(pendingUpdateDatapoints.ToString());

                foreach (string singleDatapointNumber in datapointNumbers)
                {
                    if (ParseHelper.TryParse(singleDatapointNumber, out datapointNumber))
                    {
                        // Each number becomes a datapoint from the current category, with
                        // attributes and descriptions loaded so the view can show it.
                        Datapoint datapoint = this.ModuleService.SelectedModuleItem.ProgrammableCategory.CreateDatapoint(datapointNumber);
                        datapoint.UpdateAttributes(DatapointAttributes.Displayed | DatapointAttributes.Writable);
                        datapoint.UpdateDescriptions();
                        pendingUpdates.Add(datapoint);
                    }
                }
            }
        }

        private void BeginProgramPendingCalibrations()
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(ProgramPendingCalibrationsThread));
        }

        private void ProgramPendingCalibrationsThread(object state)
        {
            // This stays false unless the UpdatePendingParameters command sets it through the ref
            // argument.
            bool result = false;

            // Update the parameters
            ModuleService.SelectedModuleItem.Module.RunVehicleAppCommand(IQ.Xvds.VehicleAppCommand.UpdatePendingParameters, ref result);

            // Get the pending updates list
            UpdateListOfPendingParameters();

            // The pending list is re-read before this call, so on failure the failed view gets the
            // datapoints that are still unprogrammed.
            RootWorkItem.Invoke(new Action(
                    delegate
                    {
                        ProgramPendingCalibrationsComplete(result);
                    }
                )
            );
        }

        private void ProgramPendingCalibrationsComplete(bool result)
        {
            // Update the display
            DisplayCategoryParameters();

            if (result)
            {
                ShowUpdateSuccessView();
            }
            else
            {
                NavigationService.ShowCalibrationsFailedView(pendingUpdates, OnRetryUpdatePendingParameters);
            }
        }

        private bool DisplayCategoryParameters()
        {
            // A different category needs a full reload: the category is selected on the module
            // first, then every displayed item is rebuilt.
            if (displayedCategory != ModuleService.SelectedModuleItem.ProgrammableCategory)
            {
                ModuleService.SelectedModuleItem.ProgrammableCategory.Select();

                IList<ParameterItem> parameterItems = GetDisplayedParameterItems();

                // A category with no displayable parameters is dropped from the change session
                // view and from the module, and the user is sent to choose another. Returning
                // false tells the caller to back out.
                if (parameterItems.Count == 0)
                {
                    MessageViewHelper.Show(string.Format(Strings.ParameterSessionWillBeRemoved, ModuleService.SelectedModuleItem.ProgrammableCategory.Description), Strings.Parameters);

                    // Remove the category from the ChangeSession view
                    RemoveCategoryFromChangeSessionView(ModuleService.SelectedModuleItem.ProgrammableCategory);

                    // Remove the category from the ModuleService
                    ModuleService.SelectedModuleItem.ProgrammableCategory = null;

                    // Head to the ChangeSession view to select a new parameter session.
                    NavigationService.ShowChangeSessionView(CategoryType.Parameter, Strings.Parameters, View);

                    return false;
                }

                View.SetDisplayedSessionName(ModuleService.SelectedModuleItem.ProgrammableCategory.Description);
                View.SetDisplayedParameterItems(parameterItems);

                displayedCategory = ModuleService.SelectedModuleItem.ProgrammableCategory;
            }
            else
            {
                // Just update the displayed items of any that have changed.
                IList<ParameterItem> parameterItems = GetDisplayedParameterItems();

                foreach (ParameterItem parameterItem in parameterItems)
                {
                    View.UpdateDisplayedParameterItem(parameterItem);
                }
            }

            // The pending markers are refreshed on both paths.
            View.SetPendingDatapoints(pendingUpdates);

            return true;
        }

        private void RemoveCategoryFromChangeSessionView(Category category)
        {
            // The change session presenter is touched only when it is registered under this key.
            if (RootWorkItem.Items.Contains("presenter:ChangeSession"))
            {
                ChangeSessionPresenter presenter = RootWorkItem.Items.Get<ChangeSessionPresenter>("presenter:ChangeSession");

                presenter.View.RemoveDisplayedCategory(category);
            }
        }

        private void EndCalibration()
        {
            if (calibrationStarted)
            {
                bool writtenParameters = false;

                // Exit the calibration session
                ModuleService.SelectedModuleItem.Module.RunVehicleAppCommand(IQ.Xvds.VehicleAppCommand.EndCalibration, ref writtenParameters);

                // Cleared after the end command, so a later StartCalibration begins a fresh
                // session and the event handlers are not removed twice.
                calibrationStarted = false;

                // Unsubscribe from GuiExtensionService test events.
                GuiExtensionService.TestEnded -= new EventHandler(GuiExtensionService_TestEnded);
                GuiExtensionService.TestStarted -= new EventHandler(GuiExtensionService_TestStarted);
            }
        }

        private bool StartCalibration()
        {
            if (!calibrationStarted)
            {
                // Start the calibration
                XvdsResult result = ModuleService.SelectedModuleItem.Module.RunVehicleAppCommand(
                    IQ.Xvds.VehicleAppCommand.BeginCalibration, ref batchUpdate);

                // Only XvdsResult.Success counts as started. The event subscriptions below are
                // made once per started session and are removed in EndCalibration.
                calibrationStarted = (result == XvdsResult.Success);

                if (calibrationStarted)
                {
                    // Subscribe to any test events in order to change the display accordingly when tests are running.
                    GuiExtensionService.TestEnded += new EventHandler(GuiExtensionService_TestEnded);
                    GuiExtensionService.TestStarted += new EventHandler(GuiExtensionService_TestStarted);
                }
            }

            // Returns true without contacting the vehicle when a session is already open.
            return calibrationStarted;
        }

        private void StartTestThread(object datapointObject)
        {
            Datapoint datapoint = (Datapoint)datapointObject;

            // Runs the test for the datapoint against the view that was active when it was
            // selected. The returned architecture decides who ends the test.
            GxArchitecture architecture = GuiExtensionService.RunTest(datapoint, activeView);

            if (architecture == GxArchitecture.Gx1)
            {
                Action action = new Action(
                    delegate()
                    {
                        OnTestEnded();
                    }
                );

                // For Gx1 tests, GuiExtensionService does not raise a TestEnded event so we need to do this here.
                RootWorkItem.Invoke(action);
            }
        }

        /// <summary>
        /// Reached from the TestEnded event, or directly for Gx1 tests. It re-enables normal
        /// activation handling and removes the wait dialog.
        /// </summary>
        private void OnTestEnded()
        {
            startingTest = false;
            this.TaskDialog.Hide();
        }

        #endregion
    }
}
