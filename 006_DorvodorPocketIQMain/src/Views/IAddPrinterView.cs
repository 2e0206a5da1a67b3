/*
 * Declares a printer edit view that is given a printer and a list of supported models to show. It
 * raises add, update, delete and print-page events, each carrying a Printer, and exposes whether
 * the printer is on USB.
 */
using System.Collections;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Views;
using System;
using Dorvodor.PocketIQ.Main.Model;
using System.Collections.Generic;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal interface IAddPrinterView : IPocketView, ISmartPart, IDisposable
    {
        event EventHandler<GenericEventArgs<Printer>> AddPrinter;

        event EventHandler<GenericEventArgs<Printer>> UpdatePrinter;

        event EventHandler<GenericEventArgs<Printer>> DeletePrinter;

        event EventHandler<GenericEventArgs<Printer>> PrintPage;

        void DisplayPrinter(Printer item);

        void DisplaySupportedModels(IEnumerable<PrinterItem> items);

        bool IsUsbPrinter { get; set; }
    }
}
