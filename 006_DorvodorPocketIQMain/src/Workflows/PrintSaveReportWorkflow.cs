using System;
using System.Collections.Generic;

using OpenNETCF.IoC;

using Dorvodor.IQ.Common;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Main.FileSupport;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Reports;
using Dorvodor.PocketIQ.Main.Services;
using Dorvodor.PocketIQ.Main.Views;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Main.Workflows
{
	/// <summary>
	/// Drives the print-or-save sequence: choose print or save, choose report sections, then either
	/// pick a printer and copy count or pick a drive and vehicle id, then print or write a PDF.
	/// </summary>
	internal class PrintSaveReportWorkflow : Workflow
	{
		private ModuleService moduleService = RootWorkItem.Services.Get<ModuleService>();
		private IOwnerSettings ownerSettings = RootWorkItem.Services.Get<IOwnerSettings>();
		private VehicleReportFileManager fileManager;
		private Func<IPrintController, IReport> getReport;
		private bool print;
		private string drive;
		private string driveAlias;
		private ReportSelections defaultReportSelections;
		private ReportSelections userReportSelections;

		/// <summary>
		/// Constructor
		/// </summary>
		public PrintSaveReportWorkflow()
		{
			fileManager = new VehicleReportFileManager();
			defaultReportSelections = new ReportSelections();
		}
		
		/// <summary>
		/// Gets or sets the initial report selections
		/// </summary>
		public ReportSelections DefaultReportSelections
		{
			get { return defaultReportSelections; }
			set { defaultReportSelections = value; }
		}

		/// <summary>
		/// Starts this workflow
		/// </summary>
		public override void Start()
		{
			Start(null);
		}

		/// <summary>
		/// Starts this workflow with the specified report
		/// </summary>
		public void Start(Func<IPrintController, IReport> getReport)
		{
			base.Start();
			// A null report factory is accepted; Start() with no arguments uses it, and the stored
			// value is not read anywhere in this flow.
			this.getReport = getReport;
			NavigationService.ShowPrintOrSaveView(OnPrintOrSaveSelected);
		}

		/// <summary>
		/// Exits this workflow
		/// </summary>
		public void Exit()
		{
			ShowPrevious();
		}

		/// <summary>
		/// Called when the user has selected print or save
		/// </summary>
		private void OnPrintOrSaveSelected(bool print)
		{
			this.print = print;

			// The active smart part is passed along so later views can return to it, and it is the
			// view that receives busy messages while printing.
			NavigationService.ShowSaveReportView(DefaultReportSelections, 
				OnReportSelectionsMade,
				CommonWorkspaces.Body.ActiveSmartPart);
		}

		/// <summary>
		/// Called when the user has made report selections
		/// </summary>
		private void OnReportSelectionsMade(ReportSelections selections)
		{
			userReportSelections = selections;
			
			if (print)
			{
				NavigationService.ShowSelectPrinterView(
					OnPrinterSelected,
					CommonWorkspaces.Body.ActiveSmartPart);
			}
			else
			{
				NavigationService.ShowSelectDriveView(
					OnDestinationSelected,
					CommonWorkspaces.Body.ActiveSmartPart);
			}
		}

		/// <summary>
		/// Called when the user has selected a destination drive
		/// </summary>
		private void OnDestinationSelected(string drive, string driveAlias)
		{
			this.drive = drive;
			this.driveAlias = driveAlias;

			NavigationService.ShowVehicleIdView(OnVehicleIdSelected, Strings.SaveNewFile,
				CommonWorkspaces.Body.ActiveSmartPart);
		}

		/// <summary>
		/// Called when the user has selected a printer 
		/// </summary>
		private void OnPrinterSelected(Printer printer, int copies)
		{
			(CommonWorkspaces.Body.ActiveSmartPart as IPocketView).ShowBusyMessage(Strings.Printing);

			// Stream to the selected printer
			using (PrintCEPrintController printController = new PrintCEPrintController())
			{
				printController.Port = (Port)printer.Port;
				printController.Printer = (PrinterType)printer.Driver;
				printController.Location = printer.Location;
				printController.RequiresAuthentication = printer.RequiresAuthentication;
				printController.Username = printer.Username;
				printController.Password = printer.Password;
				printController.Domain = printer.Domain;
				// Origin at margins makes page coordinates start inside the margins for both
				// printer and PDF output.
				printController.OriginAtMargins = true;

				DefaultReport report = new DefaultReport(printController);

				report.Owner = ownerSettings.Owner;
				report.VehicleId = moduleService.VehicleId;
				report.Vin = moduleService.Vin;

				SelectReportFieldFlags(report);

				try
				{
					for (int i = 0; i < copies; i++)
					{
						// A PrintException aborts the remaining copies, so a failure on copy 2 of
						// 3 leaves one printed copy; copies of zero or less prints nothing but
						// still returns to the previous view.
						report.Print();
					}
				}
				catch (PrintException e)
				{
					(CommonWorkspaces.Body.ActiveSmartPart as IPocketView).HideBusyMessage();

					MessageViewHelper.Show(String.Empty,
						Strings.PrintHeading,
						MessageViewButtons.OK,
						MessageViewType.Error,
						e.Message);
				}
			}

			(CommonWorkspaces.Body.ActiveSmartPart as IPocketView).HideBusyMessage();
			ShowPrevious();
		}

		/// <summary>
		/// Called when the user has selected a vehicle id
		/// </summary>
		private void OnVehicleIdSelected(string vehicleId)
		{
			// The selected vehicle id is not passed on; SaveReport reads moduleService.VehicleId
			// instead, so the file name comes from the module service.
			SaveReport();
		}

		/// <summary>
		/// Selects the appropriate fields on the specified report
		/// </summary>
		private void SelectReportFieldFlags(DefaultReport report)
		{
			Module root = moduleService.SelectedModuleItem.Module;

			// Faults
			if (userReportSelections.Faults)
			{
				report.Fields |= ReportFields.Faults;
				List<FaultCode> faults = new List<FaultCode>();
				faults.AddRange(root.FaultCodes);

				// Add faults from hidden child modules
				List<Module> hiddenModules = moduleService.GetHiddenChildrenModules(root);
				foreach (Module module in hiddenModules)
				{
					faults.AddRange(module.FaultCodes);
				}
				report.Faults = faults;
			}

			// Live Data
			if (userReportSelections.LiveData &&
				moduleService.SelectedModuleItem.DataListCategory != null)
			{
				report.Fields |= ReportFields.LiveData;
				report.LiveData = 
					moduleService.SelectedModuleItem.DataListCategory.GetDatapoints(DatapointAttributes.IsExternal | DatapointAttributes.IsReadOnly);
			}

			// Parameters
			if (userReportSelections.Parameters &&
				moduleService.SelectedModuleItem.ProgrammableCategory != null)
			{
				report.Fields |= ReportFields.Parameters;
				report.Parameters =
					moduleService.SelectedModuleItem.ProgrammableCategory.GetDatapoints(DatapointAttributes.IsExternal | DatapointAttributes.IsReadOnly);
			}

			// Specifications
			if (userReportSelections.Specifications)
			{
				report.Fields |= ReportFields.Specifications;
				List<Datapoint> specs = moduleService.GetSpecifications(root);
				// Specifications and trip data set their field flag even when the list is empty,
				// but an empty list is never assigned, so the report keeps whatever value it holds
				// by default.
				if (specs.Count > 0)
				{
					report.Specifications = specs;
				}
			}

			// Trip Data
			if (userReportSelections.TripData)
			{
				report.Fields |= ReportFields.TripData;
				List<Datapoint> tripData = moduleService.GetTripData(root);
				if (tripData.Count > 0)
				{
					report.TripData = tripData;
				}
			}		
		}

		/// <summary>
		/// Saves the report to the appropriate location
		/// </summary>
		private void SaveReport()
		{
			string directory = drive;

			string internalFilename = fileManager.GetFilename(moduleService.VehicleId);
			string externalFilename = fileManager.GetExternalFilename(internalFilename);
			if (directory == Paths.RootDirectory)
			{
				// Special handling for flash drive, needs to use filename that identifies whole report
				directory = System.IO.Path.Combine(fileManager.LocalPath, moduleService.VehicleId);
				// CreateDirectory is called before saving because the PDF controller writes to
				// this path and the per-vehicle folder may not exist yet.
				if (!System.IO.Directory.Exists(directory))
				{
					System.IO.Directory.CreateDirectory(directory);
				}

				// On the root drive the path ends in the internal filename inside a per-vehicle
				// folder under the folder saved reports are listed from, so reports for the same
				// vehicle collect in one folder.
				directory = System.IO.Path.Combine(directory, internalFilename);
			}
			else
			{
				// Otherwise use filename that identifies just this module
				directory = System.IO.Path.Combine(directory, externalFilename);	
			}

			// Save to external device
			using (PdfPrintController pdfPrintController = new PdfPrintController())
			{
				pdfPrintController.OriginAtMargins = true;

				DefaultReport report = new DefaultReport(pdfPrintController);

				report.Filename = directory;
				report.ReportName = externalFilename;
				report.Owner = ownerSettings.Owner;
				report.VehicleId = moduleService.VehicleId;
				report.Vin = moduleService.Vin;

				SelectReportFieldFlags(report);

				try
				{
					report.Print();

					MessageViewHelper.Show(
						String.Format(Strings.SaveSuccessful, driveAlias),
						Strings.SaveFile,
						MessageViewButtons.OK,
						MessageViewType.Information);
				}
				catch (Exception e)
				{
					MessageViewHelper.Show(
						e.Message,
						Strings.SaveFile,
						MessageViewButtons.OK,
						MessageViewType.Error,
						Strings.SaveFailed);
				}
			}

			ShowPrevious();
		}
	}
}
