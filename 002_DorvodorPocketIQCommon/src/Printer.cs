namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// A configured printer.
    /// </summary>
    public class Printer
    {
        public string Name { get; set; }

        /// <summary>
        /// Value of Dorvodor.IQ.Reporting.PrinterType.
        /// </summary>
        public int Driver { get; set; }

        /// <summary>
        /// Value of Dorvodor.IQ.Reporting.Port (see <see cref="Ports"/>).
        /// </summary>
        public int Port { get; set; }

        public string Location { get; set; }
        public bool RequiresAuthentication { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }
        public bool IsDefault { get; set; }
    }
}
