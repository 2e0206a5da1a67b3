/*
 * Builds the printer list that a view shows and sends the user's pick to another screen. On the
 * view's Activated event, the presenter reads the injected printer settings, puts default printers
 * first, adds three action entries and passes the list to the view. On ItemActivate, the item's
 * text is matched against those action strings or a stored printer's name. The match opens either
 * the default-printer screen or the add-printer screen through NavigationService. PrinterSettings
 * is read on each activation, so it must be set by then.
 */
using OpenNETCF.IoC;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.PocketIQ.Common;
using NavigationService = Dorvodor.PocketIQ.Main.Services.NavigationService;

namespace Dorvodor.PocketIQ.Main.Views
{
	class PrintersPresenter
	{
		public PrintersPresenter(IPrintersView view)
		{
			View = view;

			View.Activated += View_Activated;
			View.ItemActivate += View_ItemActivate;
		}

		public IPrintersView View { get; set; }

		[ServiceDependency]
		private IPrinterSettings PrinterSettings { get; set; }

		private void UpdateView() {
			var printers = new List<Printer>();
			
			foreach (var p in PrinterSettings.Printers) {
				if (p.IsDefault) {
					// Inserting at index 0 moves a default printer to the front, so [A,
					// B(default), C] becomes [B, A, C]; if several are default, the last one found
					// ends up first.
					printers.Insert(0, p);
				} else {
					printers.Add(p);
				}
			}

			// Action entries are Printer objects with only a Name, so the view lists them like
			// printers; View_ItemActivate tells them apart only by this text.
			printers.Add(new Printer() { Name = Strings.AddNetworkPrinter });
			printers.Add(new Printer() { Name = Strings.AddUsbPrinter });
			printers.Add(new Printer() { Name = Strings.SetDefaultPrinter });

			View.DisplayItems(printers);
		}

		void View_Activated(object sender, System.EventArgs e)
		{
			UpdateView();
		}

		void View_ItemActivate(object sender, GenericEventArgs<string> e)
		{
			if (e.Value == Strings.SetDefaultPrinter)
			{
				NavigationService.ShowSelectDefaultPrinterView(View);
				return;
			}

			bool isUsb = false;
			Printer printer = null;

			if (e.Value == Strings.AddNetworkPrinter)
			{
				isUsb = false;
				printer = null;
			}
			else if (e.Value == Strings.AddUsbPrinter)
			{
				isUsb = true;
				printer = null;
			}
			else
			{
				// SingleOrDefault throws if two stored printers share the name; with no match,
				// printer stays null and isUsb false, which opens the same screen as adding a
				// network printer.
				printer = PrinterSettings.Printers.SingleOrDefault(p => p.Name == e.Value);
				isUsb = printer != null ? printer.Port == Dorvodor.PocketIQ.Common.Ports.USB : false;
			}

			NavigationService.ShowAddPrinterView(isUsb, printer, View);
		}
	}
}
