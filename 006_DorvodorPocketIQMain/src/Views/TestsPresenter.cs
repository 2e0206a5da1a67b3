/*
 * Drives the tests screen. Before the view may activate, it makes sure a module item with a test
 * category is selected, then fills the view with that category's datapoints. When the user picks a
 * parameter, it starts a test on a thread-pool thread. Entering from the home or change-session
 * view subscribes to the GUI extension's test start and end events, and leaving toward those views
 * unsubscribes and stops status updates. The startingTest flag and the running-test check stop the
 * test's own view switches from doing either. displayedCategory caches what is shown and is reset
 * when the connection's session id changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Entities;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class TestsPresenter
    {
        #region Public implementation

        public TestsPresenter(ITestsView view)
        {
            View = view;

            View.Activated += View_Activated;
            View.Activating += View_Activating;
            View.ChangeSession += View_ChangeSession;
            View.Deactivated += View_Deactivated;
            View.ParameterItemSelected += View_ParameterItemSelected;
            View.SelectedModuleItemChanged += View_SelectedModuleItemChanged;
        }

        public ITestsView View { get; private set; }

        #endregion

        #region Private implementation

        /// <summary>
        /// Category whose parameters the view currently shows; DisplayCategoryParameters skips the
        /// redraw while this equals the selected item's category.
        /// </summary>
        private Category displayedCategory;

        /// <summary>
        /// Last connection session seen; when it changes, displayedCategory is cleared so the list
        /// is rebuilt.
        /// </summary>
        private Guid sessionId;

        /// <summary>
        /// Set when a parameter is picked and cleared in OnTestEnded; while it is true, the
        /// activation and deactivation handlers do nothing.
        /// </summary>
        private bool startingTest;

        /// <summary>
        /// Smart part that was active when the test was requested; it is handed to RunTest.
        /// </summary>
        private ISmartPart activeView;

        [ServiceDependency]
        private ConnectionService ConnectionService { get; set; }

        [ServiceDependency]
        private GuiExtensionService GuiExtensionService { get; set; }

        [ServiceDependency]
        private ModuleService ModuleService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialog { get; set; }

        private void View_Activating(object sender, GenericCancelEventArgs<ISmartPart> e)
        {
            // Returning from the change-session view without a test category puts the last
            // displayed category back on the first module item whose module matches it, so backing
            // out keeps the previous session.
            if (Constants.CommonWorkspaces.Body.PreviousActiveSmartPart is IChangeSessionView)
            {
                if (ModuleService.SelectedModuleItem == null ||
                    ModuleService.SelectedModuleItem.TestCategory == null)
                {
                    if (displayedCategory != null)
                    {
                        foreach (var moduleItem in ModuleService.ModuleItems)
                        {
                            if (moduleItem.Module == displayedCategory.Module)
                            {
                                ModuleService.SelectedModuleItem = moduleItem;
                                break;
                            }
                        }

                        // If no module item matches the displayed category's module,
                        // SelectedModuleItem may still be null here and activation is cancelled below.
                        if (ModuleService.SelectedModuleItem != null)
                            ModuleService.SelectedModuleItem.TestCategory = displayedCategory;
                    }
                }
            }

            // If there is still no category, activation is cancelled: a return from change-session
            // goes home, and any other entry opens change-session so a category can be picked.
            if (ModuleService.SelectedModuleItem == null ||
                ModuleService.SelectedModuleItem.TestCategory == null)
            {
                e.Cancel = true;

                if (Constants.CommonWorkspaces.Body.PreviousActiveSmartPart is IChangeSessionView)
                    NavigationService.ShowHomeView();
                else
                    NavigationService.ShowChangeSessionView(CategoryType.Test, Strings.Tests, View);

                return;
            }

            // Must run before DisplayCategoryParameters, because clearing displayedCategory forces
            // the parameter list to be rebuilt for the new session.
            if (sessionId != ConnectionService.SessionId)
            {
                sessionId = ConnectionService.SessionId;

                displayedCategory = null;
            }

            if (!DisplayCategoryParameters())
            {
                e.Cancel = true;

                return;
            }

            // Only reached when activation proceeds; the matching StopStatus is sent in
            // View_Deactivated when leaving toward home or change-session.
            ModuleService.SelectedModuleItem.Module.RunVehicleAppCommand(VehicleAppCommand.UpdateStatus);
        }

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Returns early while a test is starting or running, so the test's own view switches
            // neither resubscribe nor reload the lists.
            if (startingTest)
                return;

            if (GuiExtensionService.TestRunning)
                return;

            // Subscribes only on entry from home or change-session, matching the unsubscribe
            // condition in View_Deactivated.
            if (Constants.CommonWorkspaces.Body.PreviousActiveSmartPart is IHomeView ||
                Constants.CommonWorkspaces.Body.PreviousActiveSmartPart is IChangeSessionView)
            {
                GuiExtensionService.TestEnded += GuiExtensionService_TestEnded;
                GuiExtensionService.TestStarted += GuiExtensionService_TestStarted;
            }

            View.SetDisplayedModuleItems(ModuleService.ModuleItems);
            View.SetSelectedModuleItem(ModuleService.SelectedModuleItem);

            // Shown only while the shared flag is false; setting the flag first means later
            // activations skip the message.
            if (!DisplayViewSettings.showSafetyMessageView)
            {
                DisplayViewSettings.showSafetyMessageView = true;
                NavigationService.ShowSafetyMessageView(Strings.WarningHtml, Strings.Caution, OnSafetyMessageDismissed);

            }
        }

        /// <summary>
        /// Runs after the user dismisses the safety message and closes that view if it is
        /// registered under this key.
        /// </summary>
        private void OnSafetyMessageDismissed()
        {
            SafetyMessageView view = RootWorkItem.SmartParts.Get<SafetyMessageView>("view:SafetyMessageView");
            if (view != null)
            {
                Constants.CommonWorkspaces.Body.Close(view);
            }
        }

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            if (startingTest)
                return;

            if (GuiExtensionService.TestRunning)
                return;

            // Checks the pending smart part, the view about to become active. Leaving to home or
            // change-session stops status and drops the test handlers; other destinations keep
            // them.
            if (Constants.CommonWorkspaces.Body.PendingActiveSmartPart is IHomeView ||
                Constants.CommonWorkspaces.Body.PendingActiveSmartPart is IChangeSessionView)
            {
                GuiExtensionService.TestEnded -= GuiExtensionService_TestEnded;
                GuiExtensionService.TestStarted -= GuiExtensionService_TestStarted;

                ModuleService.SelectedModuleItem.Module.RunVehicleAppCommand(VehicleAppCommand.StopStatus);
            }
        }

        private void View_ChangeSession(object sender, EventArgs e)
        {
            NavigationService.ShowChangeSessionView(CategoryType.Test, Strings.Tests, View);
        }

        /// <summary>
        /// Sets startingTest and records the active view before queueing, so the view changes
        /// caused by the test are ignored. The wait dialog stays up until the test starts or ends.
        /// </summary>
        private void View_ParameterItemSelected(object sender, GenericEventArgs<ParameterItem> e)
        {
            startingTest = true;

            activeView = Constants.CommonWorkspaces.Body.ActiveSmartPart;

            TaskDialog.Show(Strings.PleaseWait);

            ThreadPool.QueueUserWorkItem(StartTestThread, e.Value.Datapoint);
        }

        private void View_SelectedModuleItemChanged(object sender, GenericEventArgs<ModuleItem> e)
        {
            // Reselecting the current item does nothing. A newly selected item without a test
            // category sends the user to pick one; otherwise its parameters are shown.
            if (ModuleService.SelectedModuleItem != e.Value)
            {
                ModuleService.SelectedModuleItem = e.Value;

                if (ModuleService.SelectedModuleItem.TestCategory == null)
                {
                    NavigationService.ShowChangeSessionView(CategoryType.Test, Strings.Tests, View);
                }
                else
                {
                    DisplayCategoryParameters();
                }
            }
        }

        private void GuiExtensionService_TestEnded(object sender, EventArgs e)
        {
            OnTestEnded();
        }

        private void GuiExtensionService_TestStarted(object sender, EventArgs e)
        {
            // Hides the wait dialog opened in View_ParameterItemSelected once the test has
            // started.
            TaskDialog.Hide();
        }

        /// <summary>
        /// Returns true at once if the category is already shown. If the category has no
        /// datapoints, it tells the user, clears the item's category, opens change-session and
        /// returns false, which makes activation cancel. Select runs before the datapoints are
        /// read.
        /// </summary>
        private bool DisplayCategoryParameters()
        {
            if (displayedCategory != ModuleService.SelectedModuleItem.TestCategory)
            {
                ModuleService.SelectedModuleItem.TestCategory.Select();

                var parameterItems = GetDisplayedParameterItems();

                if (parameterItems.Count == 0)
                {
                    MessageViewHelper.Show(
                        string.Format(Strings.TestSessionWillBeRemoved, ModuleService.SelectedModuleItem.TestCategory.Description),
                        Strings.Tests,
                        MessageViewButtons.OK,
                        MessageViewType.Information);

                    ModuleService.SelectedModuleItem.TestCategory = null;

                    NavigationService.ShowChangeSessionView(CategoryType.Test, Strings.Tests, View);

                    return false;
                }

                View.SetDisplayedSessionName(ModuleService.SelectedModuleItem.TestCategory.Description);
                View.SetDisplayedParameterItems(parameterItems);

                displayedCategory = ModuleService.SelectedModuleItem.TestCategory;
            }

            return true;
        }

        /// <summary>
        /// Wraps each datapoint of the selected category in a ParameterItem with all four flags set
        /// to true; an empty category gives an empty list.
        /// </summary>
        private IList<ParameterItem> GetDisplayedParameterItems()
        {
            var all = ModuleService.SelectedModuleItem.TestCategory.GetDatapoints();

            return
                all
                .Select(d => new ParameterItem(d, true, true, true, true))
                .ToList();
        }

        /// <summary>
        /// For a native test, the end is signalled here by marshalling OnTestEnded to the UI thread
        /// through RootWorkItem.Invoke; otherwise OnTestEnded arrives through the TestEnded
        /// handler.
        /// </summary>
        private void StartTestThread(object datapointObject)
        {
            var d = (Datapoint)datapointObject;

            var gxArchitecture = GuiExtensionService.RunTest(
                d,
                activeView);

            if (gxArchitecture == GxArchitecture.Native)
                RootWorkItem.Invoke(new Action(OnTestEnded));
        }

        /// <summary>
        /// Clears startingTest so activation and deactivation handling resume, then closes the wait
        /// dialog.
        /// </summary>
        private void OnTestEnded()
        {
            startingTest = false;

            TaskDialog.Hide();
        }

        #endregion
    }
}
