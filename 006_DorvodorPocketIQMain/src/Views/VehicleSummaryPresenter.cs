using System.Collections.Generic;

using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;

using Dorvodor.PocketIQ.Common;

using Dorvodor.PocketIQ.Infrastructure.Entities;

using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Reports;
using Dorvodor.PocketIQ.Main.Services;

using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
	/// <summary>
	/// Fills the summary from the engine module on every activation. While the view is active, it
	/// keeps fault counts current from XVDS fault events.
	/// </summary>
	internal class VehicleSummaryPresenter
	{
		private System.Guid sessionId;

		public VehicleSummaryPresenter(IVehicleSummaryView view)
		{
			this.View = view;

			((OpenNETCF.IoC.UI.ISmartPart)this.View).Activated += this.View_Activated;
			((OpenNETCF.IoC.UI.ISmartPart)this.View).Deactivated += this.View_Deactivated;
			this.View.ShowModuleFaults += this.View_ShowModuleFaults;
			this.View.SaveVehicleReport += this.View_SaveVehicleReport;
		}

		#region View Events

		/// <summary>
		/// Sets up the module page items and fault counts when the view is activated.
		/// </summary>
		private void View_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
		{
			Module engineModule = this.ModuleService.GetEngineModule();
			if (engineModule != null)
			{
				// Module id 5 uses the OBDII layout, where Make shows the application name and the
				// engine label instead of the module name.
				if (engineModule.ModuleId == 5)
				{
					this.View.VehicleSummaryEngineDisplayMode = VehicleSummaryEngineDisplayMode.OBDII;
					this.View.Make = string.Format("{0} - {1}", engineModule.ApplicationName, Strings.Engine);
				}
				else
				{
					this.View.VehicleSummaryEngineDisplayMode = VehicleSummaryEngineDisplayMode.Standard;
					this.View.Make = string.Format("{0} - {1}", engineModule.Name, engineModule.ApplicationName);
				}
				
				// We always want to fetch VIN
				string vin = this.ModuleService.Vin != null ? this.ModuleService.Vin : Strings.NotApplicable;
				// Both a null and an empty VIN are shown as not applicable.
				this.View.Vin = string.IsNullOrEmpty(vin) ? Strings.NotApplicable : vin;

				// Model udi1
				Datapoint modelYear = engineModule.GetDatapoint((Udi)1);
				if (modelYear != null)
				{
					// Only Value is refreshed here, and the raw Value is shown. The other
					// datapoints also request Render and show ValueWithUnit.
					modelYear.UpdateAttributes(DatapointAttributes.Value);
					this.View.Model = modelYear.Value;
				}
				else
				{
					this.View.Model = Strings.NotApplicable;
				}

				// Engine Serial Number udi19
				Datapoint engineSerialNumberDP = engineModule.GetDatapoint((Udi)19);
				if (engineSerialNumberDP != null)
				{
					engineSerialNumberDP.UpdateAttributes(DatapointAttributes.Value | DatapointAttributes.Render);
					this.View.EngineSerialNumber = engineSerialNumberDP.ValueWithUnit;
				}
				else
				{
					this.View.EngineSerialNumber = Strings.NotApplicable;
				}

				// Max Vehicle Speed udi2
				Datapoint maxVehicleSpeedDP = engineModule.GetDatapoint((Udi)2);
				if (maxVehicleSpeedDP != null)
				{
					maxVehicleSpeedDP.UpdateAttributes(DatapointAttributes.Value | DatapointAttributes.Render);
					this.View.MaxVehicleSpeed = maxVehicleSpeedDP.ValueWithUnit;
				}
				else
				{
					this.View.MaxVehicleSpeed = Strings.NotApplicable;
				}

				// Max Cruise Speed udi3
				Datapoint maxCruiseSpeedDP = engineModule.GetDatapoint((Udi)3);
				if (maxCruiseSpeedDP != null)
				{
					maxCruiseSpeedDP.UpdateAttributes(DatapointAttributes.Value | DatapointAttributes.Render);
					this.View.MaxCruiseSpeed = maxCruiseSpeedDP.ValueWithUnit;
				}
				else
				{
					this.View.MaxCruiseSpeed = Strings.NotApplicable;
				}
			}
			else
			{
				// With no engine module, every field is set to null instead of the not-applicable
				// text.
				this.View.VehicleSummaryEngineDisplayMode = VehicleSummaryEngineDisplayMode.NotPresent;

				// Indicate that there was no data
				this.View.Vin = null;
				this.View.Make = null;
				this.View.Model = null;
				this.View.Model = null;
				this.View.EngineSerialNumber = null;
				this.View.MaxVehicleSpeed = null;
				this.View.MaxCruiseSpeed = null;
			}
			
			// Display the list of modules if this is a new session
			if (this.sessionId != this.ConnectionService.SessionId)
			{
				// The module list is rebuilt only when the connection session has changed since
				// the last activation. Otherwise the existing list stays and only the fault counts
				// are refreshed.
				this.View.SetDisplayedModuleItems(this.ModuleService.ModuleItems);
			}

			foreach (ModuleItem moduleItem in this.ModuleService.ModuleItems)
			{
				this.View.UpdateFaultCounts(moduleItem.Module);
			}

			// Recorded after the comparison so the next activation compares against this session.
			// Activation subscribes on every run and relies on Deactivated to unsubscribe in
			// between; two activations with no deactivation would handle each fault twice.
			this.sessionId = this.ConnectionService.SessionId;

			// Hook XVDS events
			this.XvdsClient.FaultCodeReceived += this.XvdsClient_FaultCodeReceived;
		}

		/// <summary>
		/// Unhooks XVDS events.
		/// </summary>
		private void View_Deactivated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
		{
			// Unhook XVDS events
			this.XvdsClient.FaultCodeReceived -= this.XvdsClient_FaultCodeReceived;
		}

		/// <summary>
		/// Displays the selected module's faults.
		/// </summary>
		void View_ShowModuleFaults(ModuleItem moduleItem, bool active)
		{
			this.ShowFaultsView(moduleItem, active);
		}

		/// <summary>
		/// Starts the print or save workflow for the sections this screen shows.
		/// </summary>
		void View_SaveVehicleReport(object sender, System.EventArgs e)
		{
			// The report matches what this screen shows: faults and specifications.
			var selections = new ReportSelections
			{
				Faults = true,
				LiveData = false,
				Parameters = false,
				Specifications = true,
				TripData = false
			};

			NavigationService.StartPrintSaveReportWorkflow(selections, this.GetReport);
		}

		#endregion View Events

		#region XVDS Events

		/// <summary>
		/// Updates the fault count for the module the fault is reported on.
		/// </summary>
		private void XvdsClient_FaultCodeReceived(object sender, FaultCodeReceivedEventArgs e)
		{
			// Make sure to marshal the event to the UI thread
			RootWorkItem.Invoke(new System.Action(() => View.UpdateFaultCounts(e.FaultCode.Module)));
		}

		#endregion XVDS Events

		#region Methods

		/// <summary>
		/// Depending upon the connection type, will determine whether to show faults or not
		/// </summary>
		private void ShowFaultsView(ModuleItem moduleItem, bool active)
		{
			// Only onboard connections open the faults view; other connection types return to the
			// home view.
			if (this.ConnectionService.ConnectionType == ConnectionType.Onboard)
			{
				NavigationService.ShowFaultsView(moduleItem, active);
			}
			else
			{
				NavigationService.ShowHomeView();
			}
		}

		/// <summary>
		/// The faults of every module and the specifications, as the summary lists them.
		/// </summary>
		private IReport GetReport(IPrintController controller)
		{
			var faultCodes = new List<FaultCode>();
			// Faults are gathered from every module XvdsClient holds, appended in module order.
			foreach (Module module in this.XvdsClient.Modules)
			{
				faultCodes.AddRange(module.FaultCodes);
			}

			return new DefaultReport(controller)
			{
				Faults = faultCodes,
				Specifications = this.ModuleService.GetSpecifications(),
				Owner = this.OwnerSettings.Owner,
				VehicleId = this.ModuleService.VehicleId,
				Vin = this.ModuleService.Vin,
			};
		}

		#endregion Methods

		#region Properties

		public IVehicleSummaryView View
		{
			get;
			private set;
		}

		#endregion Properties

		#region Service Dependencies

		[ServiceDependency]
		private ConnectionService ConnectionService { get; set; }

		[ServiceDependency]
		private ModuleService ModuleService { get; set; }

		[ServiceDependency]
		private XvdsClient XvdsClient { get; set; }

		[ServiceDependency]
		private IOwnerSettings OwnerSettings { get; set; }

		#endregion Service Dependencies
	}
}
