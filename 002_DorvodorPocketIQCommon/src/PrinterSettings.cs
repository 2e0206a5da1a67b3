/*
 * Loads the printer list from Printers.xml once at construction, or starts with an empty list.
 * Callers edit that same list in place, and Save writes it back whole.
 */
using System.Collections.Generic;

namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// Printer list kept in Printers.xml in the application directory.
    /// </summary>
    public class PrinterSettings : IPrinterSettings
    {
        private const string FileName = "Printers.xml";

        private readonly object lockObject = new object();
        private readonly List<Printer> printers;

        public PrinterSettings()
        {
            printers = SettingsFile.Deserialize<List<Printer>>(FileName) ?? new List<Printer>();
        }

        public List<Printer> Printers
        {
            get { return printers; }
        }

        public void Save()
        {
            lock (lockObject)
            {
                SettingsFile.Serialize(FileName, printers);
            }
        }
    }
}
