/*
 * Connects a printer selection view to the printer settings. Activation fills the list and
 * preselects the default printer, Cancel leaves the print/save report workflow, and Print hands
 * the chosen printer and copy count to the OnContinue callback.
 */
using System;
using System.Linq;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
	public class SelectPrinterPresenter
	{
		public SelectPrinterPresenter(ISelectPrinterView view)
		{
			View = view;

			View.Activated += View_Activated;
			View.Cancel += View_Cancel;
			View.Print += View_Print;
		}

		public ISelectPrinterView View
		{
			get;
			private set;
		}

		/// <summary>
		/// Optional; when it is unset, Print does nothing.
		/// </summary>
		public Action<Printer, int> OnContinue { get; set; }

		/// <summary>
		/// Must be injected before the view raises Activated, because View_Activated reads it.
		/// </summary>
		[ServiceDependency]
		Dorvodor.PocketIQ.Common.IPrinterSettings PrinterSettings { get; set; }

		private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
		{
			View.SetDisplayedPrinters(PrinterSettings.Printers);
			// Null when no printer is marked default; SingleOrDefault throws if more than one is.
			Printer defaultPrinter = PrinterSettings.Printers.SingleOrDefault(p => p.IsDefault);
			View.SetDefaultPrinter(defaultPrinter);
		}

		private void View_Cancel(object sender, EventArgs e)
		{
			NavigationService.ExitPrintSaveReportWorkflow();
		}

		private void View_Print(object sender, EventArgs e)
		{
			if (OnContinue != null)
			{
				OnContinue(View.Printer, View.Copies);
			}
		}
	}
}
