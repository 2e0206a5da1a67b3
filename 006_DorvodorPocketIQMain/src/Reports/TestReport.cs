/*
 * Prints a one-page test document that confirms a printer's setup, drawing each line of text
 * through the injected print controller. The first block shows the configured printer's name,
 * driver, port and location. After a blank line, a system information block shows the device
 * serial number, bundle version and patch, OS, boot loader and firmware versions. Printer must be
 * assigned before Print is called, because Print reads its fields directly.
 */
using Dorvodor.IQ.Reporting;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;
using System;
using Dorvodor.IQ.Platform.UsbDev2;
using System.Drawing;

namespace Dorvodor.PocketIQ.Main.Reports
{
    internal class TestReport : IReport
    {
        private IPrintController printController;
        private Printer printer;

        public TestReport(IPrintController printController)
        {
            this.printController = printController;
        }

        public Printer Printer
        {
            get { return printer; }
            set { printer = value; }
        }

        public IPrintController PrintController
        {
            get { return printController; }
            set { printController = value; }
        }

        public void Print()
        {
            // The activation code service is fetched from the root IoC container each time Print
            // runs, not held by the report.
            var activationCodeManagerService = RootWorkItem.Services.Get<IActivationCodeManagerService>();
            var defaultFont = new Font("Arial", 10, FontStyle.Regular);
            var headerFont = new Font("Arial", 10, FontStyle.Bold);

            // If StartDocument returns false, a PrintException is thrown before any page is
            // started, so nothing is drawn.
            if (!printController.StartDocument())
            {
                throw new PrintException("Could not start the document");
            }
            printController.StartPage();

            printController.DrawText("Congratulations, your printer has been configured successfully", headerFont);

            printController.DrawText(string.Format("Name: {0}", printer.Name), defaultFont);
            // Driver and Port are cast to the PrinterType and Port enums so the formatted text
            // shows the enum member name, or the number when the value has no defined member.
            printController.DrawText(string.Format("Driver: {0}", (PrinterType)printer.Driver), defaultFont);
            printController.DrawText(string.Format("Port: {0}", (Port)printer.Port), defaultFont);
            printController.DrawText(string.Format("Location: {0}", printer.Location), defaultFont);
            // Drawing an empty string separates the printer block from the system information
            // block.
            printController.DrawText(string.Empty, defaultFont);

            printController.DrawText("System Information", headerFont);
            // Each line uses a format string from the Strings resources, filled from the
            // activation code service, the registry or the USB device manager.
            printController.DrawText(string.Format(Strings.DeviceSerialNumber, activationCodeManagerService.SerialNumber), defaultFont);
            printController.DrawText(string.Format(Strings.SystemBundleVersion, activationCodeManagerService.SystemBundleInformation.Version), defaultFont);
            printController.DrawText(string.Format(Strings.SystemBundlePatch, activationCodeManagerService.ServicePackNumber), defaultFont);
            printController.DrawText(string.Format(Strings.OsVersion, PocketIQRegistry.OsVersion), defaultFont);
            printController.DrawText(string.Format(Strings.BootLoaderVersion, PocketIQRegistry.BootLoaderVersion), defaultFont);
            printController.DrawText(string.Format(Strings.ColdfireVersion, UsbDev2Manager.FirmwareVersion), defaultFont);

            printController.EndDocument();
        }
    }
}
