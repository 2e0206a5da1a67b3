/*
 * Drives the live data screen for the selected module. It shows the module items and the
 * datapoints of the selected item's data list category, keeps the shown datapoints subscribed, and
 * pushes received values into the view. Activation attaches to ModuleService and XvdsClient events
 * and redisplays the data. Deactivation unsubscribes every module's datapoints and detaches those
 * events, so each activation must be balanced by a deactivation. The displayed category and the
 * connection session ID are kept between activations to decide whether to rebuild the view or only
 * refresh it.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Linq;
using OpenNETCF.IoC;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Main.Entities;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Reports;
using Dorvodor.PocketIQ.Main.Services;

#endregion

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// The presenter for the live data view.
    /// </summary>
    class LiveDataPresenter
    {
        #region Member Variables

        /// <summary>
        /// Category whose datapoints the view holds; it is compared with the selected item's
        /// category to choose between rebuilding the list and refreshing it.
        /// </summary>
        private Category displayedCategory;
        /// <summary>
        /// Connection session the module item list was last loaded for; if
        /// ConnectionService.SessionId differs on activation, the list is loaded again.
        /// </summary>
        private Guid sessionId;

        #endregion

        #region Constructors
        
        public LiveDataPresenter(ILiveDataView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.ChangeSession += View_ChangeSession;
            View.Deactivated += View_Deactivated;
            View.DisplayedDatapointsChanged += View_DisplayedDatapointsChanged;
            View.DisplayedDatapointsChanging += View_DisplayedDatapointsChanging;
            View.SaveReport += View_SaveReport;
            View.SelectedModuleItemChanged += View_SelectedModuleItemChanged;
            View.ShowDatapointDetails += View_ShowDatapointDetails;
            View.ShowGraph += View_ShowGraph;
        }

        #endregion
        
        #region Services

        public ILiveDataView View
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Set by the OpenNETCF.IoC container through ServiceDependency; like the other injected
        /// services, it is used by the handlers without a null check.
        /// </summary>
        [ServiceDependency]
        private ConnectionService ConnectionService
        {
            get;
            set;
        }

        [ServiceDependency]
        private ModuleService ModuleService
        {
            get;
            set;
        }

        [ServiceDependency]
        private IOwnerSettings OwnerSettings
        {
            get;
            set;
        }

        [ServiceDependency]
        private XvdsClient XvdsClient
        {
            get;
            set;
        }

        #endregion
        
        #region Private Methods
        
        private void DisplayCategoryDatapoints()
        {
            IList<Datapoint> datapoints;

            // A newly selected category is fetched fresh. When the category is the same, as when
            // the view is activated again, the shown list is kept and only refreshed and
            // resubscribed.
            if (displayedCategory != ModuleService.SelectedModuleItem.DataListCategory)
            {
                if (ModuleService.SelectedModuleItem.DataListCategory != null)
                {
                    ModuleService.SelectedModuleItem.DataListCategory.Select();
                    datapoints = GetDisplayableDatapoints();
                    View.SetDisplayedSessionName(ModuleService.SelectedModuleItem.DataListCategory.Description);
                    View.SetDisplayedDatapoints(datapoints);
                }
                else
                {
                    View.SetDisplayedSessionName(null);
                    View.SetDisplayedDatapoints(new List<Datapoint>());
                }
                // Recorded even when null, so a later call with a still-null category takes the
                // refresh branch on the current list.
                displayedCategory = ModuleService.SelectedModuleItem.DataListCategory;
            }
            else
            {
                // Copied to an array so one snapshot is refreshed, pushed to the view and
                // resubscribed; resubscribing is needed because deactivation unsubscribed every
                // module.
                Datapoint[] datapoints2 = View.DisplayedDatapoints.ToArray();
                foreach (Datapoint datapoint in datapoints2)
                {
                    datapoint.UpdateAttributes(DatapointAttributes.ReadValue | DatapointAttributes.WriteValue);
                    View.UpdateDatapoint(datapoint);
                }
                ModuleService.SelectedModuleItem.Module.SubscribeDatapoints(datapoints2);
            }
        }

        /// <summary>
        /// Dereferences DataListCategory, so callers need a selected item that has a category.
        /// </summary>
        private IList<Datapoint> GetDisplayableDatapoints()
        {
            return ModuleService.SelectedModuleItem.DataListCategory.GetDatapoints(DatapointAttributes.ReadValue | DatapointAttributes.WriteValue);
        }

        /// <summary>
        /// Passed as a callback to the print/save workflow, which supplies the controller; live
        /// data is fetched again from the selected category rather than taken from the view's list.
        /// </summary>
        private IReport GetReport(IPrintController controller)
        {
            IReport report = new DefaultReport(controller)
            {
                LiveData = GetDisplayableDatapoints(),
                Specifications = ModuleService.GetSpecifications(),
                Owner = OwnerSettings.Owner,
                VehicleId = ModuleService.VehicleId,
                Vin = ModuleService.Vin,
            };

            return report;
        }

        private void UnsubscribeDatapoints()
        {
            // Covers every module XvdsClient holds, not only the selected one; each module is
            // asked to drop its whole subscribed set.
            foreach (Module module in XvdsClient.Modules)
            {
                module.UnsubscribeDatapoints(module.SubscribedDatapoints);
            }
        }

        #endregion

        #region Event Handlers
        
        private void View_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            // Detached in View_Deactivated; the new delegate created there still removes this one,
            // because delegates to the same method and target compare equal.
            ModuleService.ModuleItemChanged += new EventHandler<GenericEventArgs<ModuleItem>>(moduleService_ModuleItemChanged);
            XvdsClient.DatapointReceived += new DatapointReceivedEventHandler(xvdsClient_DatapointReceived);

            // A changed session means the module list may differ, so the items are set anew;
            // otherwise the existing entries are updated in place.
            if (sessionId != ConnectionService.SessionId)
            {
                sessionId = ConnectionService.SessionId;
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
            
            DisplayCategoryDatapoints();
        }

        private void View_ChangeSession(object sender, System.EventArgs e)
        {
            NavigationService.ShowChangeSessionView(CategoryType.Unknown, Strings.LiveData, (OpenNETCF.IoC.UI.ISmartPart)View);
        }

        private void View_Deactivated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            // Unsubscribing stops datapoint traffic while the view is hidden; View_Activated
            // resubscribes through DisplayCategoryDatapoints.
            UnsubscribeDatapoints();
            
            ModuleService.ModuleItemChanged -= new EventHandler<GenericEventArgs<ModuleItem>>(moduleService_ModuleItemChanged);
            XvdsClient.DatapointReceived -= new DatapointReceivedEventHandler(xvdsClient_DatapointReceived);
        }

        /// <summary>
        /// Paired with View_DisplayedDatapointsChanging, which unsubscribed everything. The new set
        /// gets its names refreshed and is subscribed, while an empty set subscribes nothing.
        /// </summary>
        private void View_DisplayedDatapointsChanged(object sender, EventArgs e)
        {
            Datapoint[] datapoints = View.DisplayedDatapoints.ToArray();
            if (datapoints.Length > 0)
            {
                foreach (Datapoint datapoint in datapoints)
                {
                    datapoint.UpdateAttributes(DatapointAttributes.Name);
                    View.UpdateDatapoint(datapoint);
                }
                ModuleService.SelectedModuleItem.Module.SubscribeDatapoints(datapoints);
            }
        }

        private void View_DisplayedDatapointsChanging(object sender, EventArgs e)
        {
            UnsubscribeDatapoints();
        }

        private void View_SaveReport(object sender, System.EventArgs e)
        {
            ReportSelections selections = new ReportSelections
            {
                Faults = false,
                LiveData = true,
                Parameters = false,
                Specifications = true,
                TripData = false,
            };
            NavigationService.StartPrintSaveReportWorkflow(selections, GetReport);
        }

        private void View_SelectedModuleItemChanged(object sender, GenericEventArgs<ModuleItem> e)
        {
            // Selecting the item that is already selected does nothing. An item without a category
            // sends the user to choose a session instead of showing a list.
            if (ModuleService.SelectedModuleItem != e.Value)
            {
                ModuleService.SelectedModuleItem = e.Value;

                if (ModuleService.SelectedModuleItem.DataListCategory == null)
                {
                    NavigationService.ShowChangeSessionView(CategoryType.Unknown, Strings.LiveData, (OpenNETCF.IoC.UI.ISmartPart)View);
                }
                else
                {
                    DisplayCategoryDatapoints();
                }
            }
        }

        private void View_ShowDatapointDetails(object sender, GenericEventArgs<Datapoint> e)
        {
            NavigationService.ShowLiveDataDetailsView(e.Value);
        }

        private void View_ShowGraph(object sender, EventArgs e)
        {
            NavigationService.ShowGraphDataView(ModuleService.SelectedModuleItem.DataListCategory);
        }

        /// <summary>
        /// Service events are marshalled to the UI thread through RootWorkItem.Invoke before the
        /// view is touched.
        /// </summary>
        void moduleService_ModuleItemChanged(object sender, GenericEventArgs<ModuleItem> e)
        {
            RootWorkItem.Invoke(new Action(() => { View.UpdateModuleItem(e.Value); }));
        }

        /// <summary>
        /// Each received value is pushed to the view on the UI thread in the same way.
        /// </summary>
        void xvdsClient_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            RootWorkItem.Invoke(new Action(() => { View.UpdateDatapoint(e.Datapoint); }));
        }
        
        #endregion
    }
}
