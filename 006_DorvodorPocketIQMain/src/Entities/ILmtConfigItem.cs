using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Entities
{
    /// <summary>
    /// The base type for items defined in an LMT configuration file.
    /// </summary>
    public interface ILmtConfigItem
    {
        /// <summary>
        /// The default description for this instance.
        /// </summary>
        string Description { get; }
    }
}
