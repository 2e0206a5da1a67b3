using System.Collections.Generic;

namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// Stored printer list.
    /// </summary>
    public interface IPrinterSettings
    {
        List<Printer> Printers { get; }

        void Save();
    }
}
