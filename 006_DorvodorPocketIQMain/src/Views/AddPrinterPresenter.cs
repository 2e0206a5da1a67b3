/*
 * Drives the add/edit printer screen by handling the view's events, storing printer entries in the
 * injected printer settings and offering a test page. On activation it fills the view with a fixed
 * list of supported drivers and with the printer held in ExistingPrinter. Add and update reject a
 * name already used by another entry, save the settings, make the saved printer the new
 * ExistingPrinter, and then ask whether to print a test page. Deleting, declining the test page
 * and finishing a test print each return to the previous view through NavigationService.
 */
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Reporting;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Reports;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
    {
    internal class AddPrinterPresenter
        {
        /// <summary>
        /// Creates a new <see cref="AddPrinterPresenter"/>.
        /// </summary>
        /// <param name="view">The view controlled by this presenter.</param>
        public AddPrinterPresenter(IAddPrinterView view)
            {
            this.View = view;

            // None of these subscriptions are removed in this class, so the view keeps the
            // presenter reachable for as long as the view exists.
            this.View.Activated += this.View_Activated;
            this.View.AddPrinter += this.View_AddPrinter;
            this.View.DeletePrinter += this.View_DeletePrinter;
            this.View.PrintPage += this.View_PrintPage;
            this.View.UpdatePrinter += this.View_UpdatePrinter;
            }

        /// <summary>
        /// Gets the view controlled by this presenter.
        /// </summary>
        public IAddPrinterView View
            {
            get;
            private set;
            }

        /// <summary>
        /// Gets or sets the existing printer.
        /// </summary>
        public Printer ExistingPrinter
            {
            // The public setter lets whoever opens the view preset it, and a successful add or
            // update replaces it with the saved printer; update and delete read its Name and
            // IsDefault, so it must be set before those events fire.
            get;
            set;
            }

        /// <summary>
        /// Filled in by the OpenNETCF IoC container through the ServiceDependency attribute; it is
        /// never assigned in this class.
        /// </summary>
        [ServiceDependency]
        private IMessageDialogService MessageDialogService
            {
            get;
            set;
            }

        [ServiceDependency]
        private IPrinterSettings PrinterSettings
            {
            get;
            set;
            }

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
            {
            // The supported list is rebuilt on every activation, so the view always receives new
            // items.
            this.View.DisplaySupportedModels(CreateSupportedModelsList());
            this.View.DisplayPrinter(this.ExistingPrinter);
            }

        private void View_AddPrinter(object sender, GenericEventArgs<Printer> e)
            {
            // This is read before the new printer is added, so a null result means no stored
            // printer is the default yet.
            Printer defaultPrinter = this.PrinterSettings.Printers.SingleOrDefault(p => p.IsDefault);
            // SingleOrDefault throws if more than one entry matches, and the name checks in add
            // and update reject a new name that is already stored.
            Printer existingPrinter = PrinterSettings.Printers.SingleOrDefault(p => p.Name == e.Value.Name);

            if (existingPrinter != null)
                {
                this.MessageDialogService.Show(string.Format(Strings.PrinterNameExists, e.Value.Name), Strings.Error, Infrastructure.BusinessObjects.MessageViewButtons.Ok, Infrastructure.BusinessObjects.MessageViewType.Error);
                return;
                }

            // With no stored printers, for example, defaultPrinter is null, so the first printer
            // added becomes the default; later additions keep the IsDefault value they arrived
            // with.
            if (defaultPrinter == null)
                {
                e.Value.IsDefault = true;
                }

            this.PrinterSettings.Printers.Add(e.Value);
            this.PrinterSettings.Save();

            // Holding the saved instance lets the test page and any later update or delete act on
            // this printer.
            this.ExistingPrinter = e.Value;

            this.PromptToPrintTestPage();
            }

        private void View_DeletePrinter(object sender, GenericEventArgs<Printer> e)
            {
            this.PrinterSettings.Printers.Remove(this.ExistingPrinter);
            // If the removed printer was the default and others remain, the entry at index 0
            // becomes the default so the list still has one.
            if (ExistingPrinter.IsDefault && this.PrinterSettings.Printers.Count > 0)
                {
                 this.PrinterSettings.Printers[0].IsDefault = true;

                }
            this.PrinterSettings.Save();
            // Deleting skips the test page prompt and goes straight back.
            NavigationService.ShowPreviousView();
            }

        private void View_PrintPage(object sender, GenericEventArgs<Printer> e)
            {
            this.PrintTestPage(e.Value);
            }

        private void View_UpdatePrinter(object sender, GenericEventArgs<Printer> e)
            {
            // The duplicate check runs only when the name changed, because otherwise the search
            // would find the printer being edited and reject its unchanged name.
            if (this.ExistingPrinter.Name != e.Value.Name)
                {
                Printer existingPrinter = this.PrinterSettings.Printers.SingleOrDefault(p => p.Name == e.Value.Name);

                if (existingPrinter != null)
                    {
                    this.MessageDialogService.Show(string.Format(Strings.PrinterNameExists, e.Value.Name), Strings.Error, Infrastructure.BusinessObjects.MessageViewButtons.Ok, Infrastructure.BusinessObjects.MessageViewType.Error);
                    return;
                    }
                }

            // The edited printer inherits the stored printer's default flag, so editing never
            // changes which printer is the default.
            e.Value.IsDefault = this.ExistingPrinter.IsDefault;

            // The stored entry is swapped for the edited instance by removing the old one and
            // adding e.Value before saving.
            this.PrinterSettings.Printers.Remove(this.ExistingPrinter);
            this.PrinterSettings.Printers.Add(e.Value);
            this.PrinterSettings.Save();

            this.ExistingPrinter = e.Value;

            this.PromptToPrintTestPage();
           }

        /// <summary>
        /// Both answers end on the previous view: Yes goes there through PrintTestPage, which
        /// navigates back itself, and No goes there directly.
        /// </summary>
        private void PromptToPrintTestPage()
            {
            // Prompt users to print test page
            if (this.MessageDialogService.Show(Strings.PrinterInstallSucceeded, Strings.PrintTestPage, MessageViewButtons.YesNo, MessageViewType.Question, null, Strings.PrintTestPage, null) == MessageViewResult.Yes)
                {
                this.PrintTestPage(this.ExistingPrinter);
                }
            else
                {
                NavigationService.ShowPreviousView();
                }
            }

        /// <summary>
        /// Called by the prompt after an add or update and by the view's PrintPage event, and in
        /// each case the previous view is shown afterwards.
        /// </summary>
        private void PrintTestPage(Printer printer)
            {
            ((IPocketView)this.View).ShowBusyMessage(Strings.Printing);

            TestReport testReport;
            // The controller is set up from the printer's stored fields, with Driver and Port cast
            // to the printing library's enums, and it is disposed once printing ends.
            using (PrintCEPrintController controller = new PrintCEPrintController())
                {
                controller.Printer = (PrinterType)printer.Driver;
                controller.Port = (Port)printer.Port;
                controller.Location = printer.Location;
                controller.RequiresAuthentication = printer.RequiresAuthentication;
                controller.Username = printer.Username;
                controller.Password = printer.Password;
                controller.Domain = printer.Domain;

                // Cannot print page margins
                controller.OriginAtMargins = true;

                testReport = new TestReport(controller);
                testReport.Printer = printer;

                // Print test page
                try
                    {
                    // Both success and PrintException hide the busy message before a dialog is
                    // shown; the failure dialog passes the exception's message where success
                    // passes Strings.TestPageSent.
                    testReport.Print();
                    ((IPocketView)this.View).HideBusyMessage();
                    this.MessageDialogService.Show(string.Empty, Strings.PrintTestPage, MessageViewButtons.Ok, MessageViewType.Information, Strings.TestPageSent);
                    }
                catch (PrintException e)
                    {
                    ((IPocketView)this.View).HideBusyMessage();
                    this.MessageDialogService.Show(string.Empty, Strings.PrintTestPage, MessageViewButtons.Ok, MessageViewType.Error, e.Message);
                    }
                }

            // Reached whether printing succeeded or raised PrintException.
            NavigationService.ShowPreviousView();
            }

        /// <summary>
        /// Maps a driver value to the text shown in the model list, and any value not listed maps
        /// to an empty string.
        /// </summary>
        private static string GetPrinterDriverDescription(PrinterType driver)
            {
            switch (driver)
                {
                case PrinterType.None:
                    return "None";
                case PrinterType.HPPCL3:
                    return "HP PCL 3 / PCL 3 GUI";
                case PrinterType.EpsonESCP24:
                    return "Epson ESCP2";
                case PrinterType.EpsonStylusColor:
                    return "Epson Stylus Color";
                case PrinterType.PocketJet:
                    return "PocketJet II";
                case PrinterType.PocketJet200:
                    return "PocketJet 200";
                case PrinterType.Canon300:
                    return "Canon BJ 300dpi";
                case PrinterType.Canon360:
                    return "Canon BJ 360dpi";
                case PrinterType.Amtech:
                    return "Amtech";
                case PrinterType.Epson9pin:
                    return "Epson LX 9pin";
                case PrinterType.AdobePdf:
                    return "Adobe PDF";
                case PrinterType.MTEW40:
                    return "MTEW 40";
                case PrinterType.IP90:
                    return "Canon IP90";
                case PrinterType.MiniPos:
                    return "MI POS";
                case PrinterType.Standard8:
                    return "SPT 8";
                case PrinterType.IP100:
                    return "Canon IP100";
                case PrinterType.Zebra:
                    return "Zebra";
                case PrinterType.MP300:
                    return "MP 300";
                case PrinterType.ONeil4Inch:
                    return "ONeil 4 Inch";
                case PrinterType.ONeil3Inch:
                    return "ONeil 3 Inch";
                case PrinterType.HPPCL5e:
                    return "HP PCL 5e";
                default:
                    return string.Empty;
                }
            }

        /// <summary>
        /// Only some drivers are offered: None, Amtech and AdobePdf have descriptions but are not
        /// in this list. Items are grouped by maker, and each label comes from
        /// GetPrinterDriverDescription so the list and the mapping match.
        /// </summary>
        private static List<Model.PrinterItem> CreateSupportedModelsList()
            {
            return new List<Model.PrinterItem>
                {
                // HP
                new Model.PrinterItem(PrinterType.HPPCL3, GetPrinterDriverDescription( PrinterType.HPPCL3)), 
                new Model.PrinterItem(PrinterType.HPPCL5e, GetPrinterDriverDescription( PrinterType.HPPCL5e)),

                // Epson
                new Model.PrinterItem(PrinterType.EpsonESCP24, GetPrinterDriverDescription( PrinterType.EpsonESCP24)), 
                new Model.PrinterItem(PrinterType.EpsonStylusColor, GetPrinterDriverDescription( PrinterType.EpsonStylusColor)), 
                new Model.PrinterItem(PrinterType.Epson9pin, GetPrinterDriverDescription( PrinterType.Epson9pin)), 

                // Canon
                new Model.PrinterItem(PrinterType.Canon300, GetPrinterDriverDescription( PrinterType.Canon300)), 
                new Model.PrinterItem(PrinterType.Canon360, GetPrinterDriverDescription( PrinterType.Canon360)), 
                new Model.PrinterItem(PrinterType.IP90, GetPrinterDriverDescription( PrinterType.IP90)), 
                new Model.PrinterItem(PrinterType.IP100, GetPrinterDriverDescription( PrinterType.IP100)), 

                // Pocket Jet Series
                new Model.PrinterItem(PrinterType.PocketJet200, GetPrinterDriverDescription( PrinterType.PocketJet200)), 
                new Model.PrinterItem(PrinterType.PocketJet, GetPrinterDriverDescription( PrinterType.PocketJet)), 

                // ONeil
                new Model.PrinterItem(PrinterType.ONeil3Inch, GetPrinterDriverDescription( PrinterType.ONeil3Inch)),
                new Model.PrinterItem(PrinterType.ONeil4Inch, GetPrinterDriverDescription( PrinterType.ONeil4Inch)), 

                new Model.PrinterItem(PrinterType.MiniPos, GetPrinterDriverDescription( PrinterType.MiniPos)),
                new Model.PrinterItem(PrinterType.MP300, GetPrinterDriverDescription( PrinterType.MP300)), 
                new Model.PrinterItem(PrinterType.MTEW40, GetPrinterDriverDescription( PrinterType.MTEW40)), 
                new Model.PrinterItem(PrinterType.Standard8, GetPrinterDriverDescription( PrinterType.Standard8)),
                new Model.PrinterItem(PrinterType.Zebra, GetPrinterDriverDescription( PrinterType.Zebra))
                };
            }
        }
    }
