/*
 * Shows the diagnostic fault codes of the selected vehicle module on an IFaultsView, merging the
 * module's own codes with those of any non-visible modules whose ParentModuleId matches it.
 * Handlers on ModuleService and XvdsClient are attached when the view is activated and detached
 * when it is deactivated, and each handler reaches the view through RootWorkItem.Invoke. Clearing
 * runs on a thread-pool thread and then posts a completion step that hides the busy message and
 * lists any failed module. The same fault gathering fills the report built for the print/save
 * workflow.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Reports;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class FaultsPresenter
    {
        /// <summary>
        /// Only the view's own events are hooked here; the service and client handlers are attached
        /// per activation in View_Activated.
        /// </summary>
        public FaultsPresenter(IFaultsView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.ClearFaults += View_ClearFaults;
            View.Deactivated += View_Deactivated;
            View.SaveReport += View_SaveReport;
            View.SelectedModuleItemChanged += View_SelectedModuleItemChanged;
            View.ShowFaultDetails += View_ShowFaultDetails;
        }

        public IFaultsView View { get; private set; }

        [ServiceDependency]
        private ConnectionService ConnectionService { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        private ModuleService ModuleService { get; set; }

        /// <summary>
        /// The presenter's own remembered selection, which GetSelectedModuleItem prefers over
        /// ModuleService's selection.
        /// </summary>
        public ModuleItem SelectedModuleItem { get; set; }

        [ServiceDependency]
        private IOwnerSettings OwnerSettings { get; set; }

        /// <summary>
        /// Passed to View.ShowFaults only when activation rebuilds the view's lists.
        /// </summary>
        public bool ShowActiveFaults { get; set; }

        [ServiceDependency]
        private XvdsClient XvdsClient { get; set; }

        /// <summary>
        /// Runs on a thread-pool thread queued by View_ClearFaults, so it only acts on the selected
        /// module and can record at most one failed name.
        /// </summary>
        private void ClearFaultsThread(object state)
        {
            var failedModules = new StringBuilder();
            if (ModuleService.SelectedModuleItem != null)
            {
                Module module = ModuleService.SelectedModuleItem.Module;
				if ( module.CanClearAllFaults )
				{
					// Fault group subscriptions are dropped before the clear and restored
					// afterwards, on both the success and the failure path.
					module.UnsubscribeFaultCodeGroups();
					
					if ( module.ClearFaultCodes() )
					{
						// The view is updated through RootWorkItem.Invoke because this method is
						// not running on the thread that owns the view.
						RootWorkItem.Invoke( new System.Action( () => View.ClearDisplayedFaults( module ) ) );

						ModuleService.UpdateModuleItem( module );
					}
					else
					{
						failedModules.AppendLine( module.Name );
					}
					
					module.SubscribeFaultCodeGroups();
				}
            }

            // Posted on every path, including when nothing is selected, so the busy message shown
            // by View_ClearFaults is always hidden; an empty string means no module failed.
            RootWorkItem.Invoke(new System.Action(() => ClearFaultsComplete(failedModules.ToString())));
        }

        private void ClearFaultsComplete(string failedModules)
        {
            View.HideBusyMessage();

            if (string.IsNullOrEmpty(failedModules) == false)
            {
                // Failed module names arrive as lines from AppendLine and are placed into the
                // ClearFaultsFailed format.
                MessageViewHelper.Show(string.Format(Strings.ClearFaultsFailed, failedModules), Strings.Faults, MessageViewButtons.Ok, MessageViewType.Error);
            }
        }

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // These subscriptions must stay paired with the removals in View_Deactivated; an extra
            // activation without a deactivation would deliver each event twice.
            ModuleService.ModuleItemChanged += ModuleService_ModuleItemChanged;
            XvdsClient.FaultCodeReceived += XvdsClient_FaultCodeReceived;
            
            ModuleItem selectedModuleItem = GetSelectedModuleItem();
            // Returning from the fault details screen refreshes the existing rows in place instead
            // of rebuilding the lists, so the view keeps its current selection.
            if (Constants.CommonWorkspaces.Body.PreviousActiveSmartPart is IFaultDetailsView)
            {
                foreach (ModuleItem moduleItem in ModuleService.ModuleItems)
                {
                    View.UpdateModuleItem(moduleItem);
                }

                foreach (FaultCode faultCode in selectedModuleItem.Module.FaultCodes)
                {
                    View.UpdateFault(faultCode);
                }
            }
            else
            {
                // Any other activation rebuilds the module list, selects the item chosen by
                // GetSelectedModuleItem and applies ShowActiveFaults.
                View.SetDisplayedModuleItems(ModuleService.ModuleItems);
                View.SetSelectedModuleItem(selectedModuleItem);
                View.ShowFaults(ShowActiveFaults);
            }
        }

        private void View_ClearFaults(object sender, System.EventArgs e)
        {
			// Nothing is cleared when no module has been selected.
			if ( ModuleService.SelectedModuleItem == null )
			{
				return;
			}
			if ( ModuleService.SelectedModuleItem.Module.CanClearAllFaults )
			{
				// The busy message stays up until ClearFaultsComplete hides it after the
				// background clear finishes.
				View.ShowBusyMessage( Strings.ClearingFaults, 1000 );
				ThreadPool.QueueUserWorkItem( ClearFaultsThread );
			}
			else
			{
				// Modules that cannot clear all faults at once get an informational dialog and
				// nothing is queued.
				MessageDialogService.Show( Strings.FaultsClearedIndividually, Strings.Faults, MessageViewButtons.Ok, MessageViewType.Default );
			}
        }

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            ModuleService.ModuleItemChanged -= ModuleService_ModuleItemChanged;
            XvdsClient.FaultCodeReceived -= XvdsClient_FaultCodeReceived;
        }

        private void View_SaveReport(object sender, System.EventArgs e)
        {
            // The report carries faults and specifications only; live data, parameters and trip
            // data are switched off.
            var selections = new ReportSelections
                                 {
                                     Faults = true,
                                     LiveData = false,
                                     Parameters = false,
                                     Specifications = true,
                                     TripData = false
                                 };

            // GetReport is handed over as a callback and builds the report when the workflow
            // supplies its print controller.
            NavigationService.StartPrintSaveReportWorkflow(selections, GetReport);
        }

        private void View_SelectedModuleItemChanged(object sender, GenericEventArgs<ModuleItem> e)
        {
            // The choice is stored both locally and in ModuleService, because ClearFaultsThread,
            // XvdsClient_FaultCodeReceived and GetReport all read ModuleService's selection.
            SelectedModuleItem = ModuleService.SelectedModuleItem = e.Value;

            var faultCodes = new List<FaultCode>();
            faultCodes.AddRange(ModuleService.SelectedModuleItem.Module.FaultCodes);

            Module singleModule = ModuleService.SelectedModuleItem.Module;
            // For example, a selected module with two non-visible children lists its own faults
            // first, then each child's faults in the order XvdsClient.Modules yields them.
            IEnumerable<Module> subModules = from o in XvdsClient.Modules where o.ParentModuleId == singleModule.ModuleId && !o.Visible select o;
            foreach (Module module in subModules)
            {
                faultCodes.AddRange(module.FaultCodes);
            }

            View.SetDisplayedFaults(faultCodes);
            View.SetClearFaultsText(Strings.FaultsPresenterClearModuleFaults);
        }

        private void View_ShowFaultDetails(object sender, GenericEventArgs<FaultCode> e)
        {
            ShowFaultDetailsView(e.Value);
        }

        private void ModuleService_ModuleItemChanged(object sender, GenericEventArgs<ModuleItem> e)
        {
            // Module updates are passed to the view through RootWorkItem.Invoke before the view is
            // touched.
            RootWorkItem.Invoke(new System.Action(() => View.UpdateModuleItem(e.Value)));
        }

        private void XvdsClient_FaultCodeReceived(object sender, FaultCodeReceivedEventArgs e)
        {
			// With no selected module, every received fault code goes to the view; with one, only
			// codes from that module or its non-visible children do.
			if ( ModuleService.SelectedModuleItem != null )
			{
				Module module = ModuleService.SelectedModuleItem.Module;
				if ( module != null )
				{
					IEnumerable<Module> subModules = from o in XvdsClient.Modules where o.ParentModuleId == module.ModuleId && !o.Visible select o;

					if ( module == e.FaultCode.Module || subModules.Contains( e.FaultCode.Module ) )
					{
						RootWorkItem.Invoke( new System.Action( () => View.UpdateFault( e.FaultCode ) ) );
					}
				}
			}
			else
			{
				RootWorkItem.Invoke( new System.Action( () => View.UpdateFault( e.FaultCode ) ) );
			}
        }

        /// <summary>
        /// Fallback order: the presenter's own selection, then ModuleService's, then the first
        /// module item, else null when the list is empty.
        /// </summary>
        private ModuleItem GetSelectedModuleItem()
        {
            if (SelectedModuleItem != null)
            {
                return SelectedModuleItem;
            }
            if (ModuleService.SelectedModuleItem != null)
            {
                return ModuleService.SelectedModuleItem;
            }
            if (ModuleService.ModuleItems.Count > 0)
            {
                return ModuleService.ModuleItems[0];
            }

            return null;
        }

        private IReport GetReport(IPrintController controller)
        {
            var report = new DefaultReport(controller);

            var faultCodes = new List<FaultCode>();
            // Without a selection, the report covers the faults of every module in
            // XvdsClient.Modules.
            if (ModuleService.SelectedModuleItem == null)
            {
                foreach (Module module in XvdsClient.Modules)
                {
                    faultCodes.AddRange(module.FaultCodes);
                }
            }
            else
            {
                // With a selection, the faults are gathered the same way as in
                // View_SelectedModuleItemChanged: the module first, then its non-visible children.
                faultCodes.AddRange(ModuleService.SelectedModuleItem.Module.FaultCodes);

                IEnumerable<Module> subModules = from o in XvdsClient.Modules where o.ParentModuleId == ModuleService.SelectedModuleItem.Module.ModuleId && !o.Visible select o;
                foreach (Module module in subModules)
                {
                    faultCodes.AddRange(module.FaultCodes);
                }
            }

            report.Faults = faultCodes;
            report.Specifications = ModuleService.GetSpecifications();
            report.Owner = OwnerSettings.Owner;
            report.VehicleId = ModuleService.VehicleId;
            report.Vin = ModuleService.Vin;
            return report;
        }

        private void ShowFaultDetailsView(FaultCode faultCode)
        {
            // OnRemoveFaultCode is passed as the callback through which the details screen can ask
            // this view to drop a fault.
            NavigationService.ShowFaultDetailsView(faultCode, OnRemoveFaultCode);
        }

        private void OnRemoveFaultCode(FaultCode faultCode)
        {
            // A null fault code is ignored, leaving the displayed list unchanged.
            if (faultCode != null)
            {
                View.RemoveFault(faultCode);
            }
        }
    }
}
