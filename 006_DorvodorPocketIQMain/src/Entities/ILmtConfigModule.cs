using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Entities
{
    /// <summary>
    /// A vehicle module defined in an LMT configuration file.
    /// </summary>
    public interface ILmtConfigModule : ILmtConfigItem
    {
        /// <summary>
        /// ModuleId, Protocol, BinFile, CanChannel and EcuId are read as they stand from the
        /// module's node in the configuration file.
        /// </summary>
        int ModuleId { get; }

        Protocol Protocol { get; }

        /// <summary>
        /// Sets how the module is scanned during automatic identification.
        /// </summary>
        AutoIdScanMode AutoIdScanMode { get; }

        string BinFile { get; }

        int CanChannel { get; }

        string EcuId { get; }
    }
}
