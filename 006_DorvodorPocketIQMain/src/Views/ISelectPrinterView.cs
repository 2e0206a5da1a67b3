using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Print dialog. The caller supplies the printer list, a default printer and a caption.
    /// </summary>
    public interface ISelectPrinterView : ISmartPart, IPocketView
    {
        event EventHandler Cancel;
        event EventHandler Print;

        string Caption { get; set; }
        /// <summary>
        /// Printer and Copies are get-only, so the chosen printer and copy count can only be read
        /// back, never set from outside.
        /// </summary>
        Printer Printer { get; }
        int Copies { get; }

        void SetDefaultPrinter(Printer printer);

        void SetDisplayedPrinters(IEnumerable<Printer> printers);
    }
}
