using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Entities
{
    /// <summary>
    /// A vehicle defined in an LMT configuration file.
    /// </summary>
    public interface ILmtConfigVehicle : ILmtConfigItem
    {
        /// <summary>
        /// The list of modules in this vehicle configuration.
        /// </summary>
        List<ILmtConfigModule> Modules { get; }
    }
}
