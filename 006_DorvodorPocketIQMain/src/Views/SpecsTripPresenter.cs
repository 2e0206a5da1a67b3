/*
 * Presenter for the specifications and trip view. It cancels activation and returns to the home
 * view unless the connection service reports Connected. On activation it fills the view with specs
 * and trip data for each module that needs GUI support. On a save request it starts the print/save
 * workflow with selections limited to specifications and trip data, and hands GetReport to that
 * workflow as the callback that builds the report.
 */
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Reports;
using Dorvodor.PocketIQ.Main.Services;

using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

using System;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class SpecsTripPresenter
    {
        public readonly ISpecsTripView ISpecsTripView;  // Readonly
        
        /// <summary>
        /// Service fields are resolved from the root work item when the presenter is constructed,
        /// before the constructor body runs.
        /// </summary>
        private ConnectionService connectionService = RootWorkItem.Services.Get<ConnectionService>();
        private ModuleService moduleService = RootWorkItem.Services.Get<ModuleService>();
        private XvdsClient xvdsClient = RootWorkItem.Services.Get<XvdsClient>();

        public SpecsTripPresenter(ISpecsTripView specsTripView)
        {
            this.ISpecsTripView = specsTripView;

            this.ISpecsTripView.Activated += new EventHandler<GenericEventArgs<ISmartPart>>(ISpecsTripView_Activated);
            this.ISpecsTripView.Activating += new EventHandler<GenericCancelEventArgs<ISmartPart>>(ISpecsTripView_Activating);
            this.ISpecsTripView.SaveReport += new EventHandler(ISpecsTripView_SaveReport);
        }

        /// <summary>
        /// Marked for service injection; GetReport reads Owner from it.
        /// </summary>
        [ServiceDependency]
        private IOwnerSettings OwnerSettings
        {
            get;
            set;
        }

        private void ISpecsTripView_Activating(object sender, GenericCancelEventArgs<ISmartPart> e)
        {
            // Any state other than Connected, including Connecting, cancels activation.
            if (connectionService.ConnectionType != Infrastructure.Entities.ConnectionType.Connected)
            {
                e.Cancel = true;
                NavigationService.ShowHomeView();
            }
        }
        
        private void ISpecsTripView_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // The view is cleared first so a repeated activation starts from an empty view.
            ISpecsTripView.ClearSpecsAndTrip();

            foreach (var moduleItem in moduleService.ModuleItems)
            {
                if (moduleItem.Module.NeedsGuiSupport)
                {
                    var specs = moduleService.GetSpecifications(moduleItem.Module);
                    var tripData = moduleService.GetTripData(moduleItem.Module);
                    ISpecsTripView.DisplaySpecsAndTripByModule(moduleItem, specs, tripData);
                }
            }
        }

        private void ISpecsTripView_SaveReport(object sender, EventArgs e)
        {
            var reportSelections = new ReportSelections() 
            { 
                Faults = false, 
                LiveData = false, 
                Parameters = false, 
                Specifications = true, 
                TripData = true
            };

            NavigationService.StartPrintSaveReportWorkflow(reportSelections, new Func<IPrintController, IReport>(GetReport));
        }

        /// <summary>
        /// Uses the module service's overall specifications and trip data, not the per-module calls
        /// made on activation.
        /// </summary>
        private IReport GetReport(IPrintController controller)
        {
            var report = new DefaultReport(controller) 
            { 
                Specifications = moduleService.GetSpecifications(),
                TripData = moduleService.GetTripData(),
                Owner = OwnerSettings.Owner,
                VehicleId = moduleService.VehicleId,
                Vin = moduleService.Vin,
            };

            return report;
        }
    }
}
