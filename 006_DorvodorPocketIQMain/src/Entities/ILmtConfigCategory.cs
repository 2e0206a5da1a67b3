using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Entities
{
    /// <summary>
    /// A container type, representing a list of configuration categories.
    /// </summary>
    public interface ILmtConfigCategory : ILmtConfigItem
    {
        /// <summary>
        /// The name of the node in an LMT configuration file for a child of this instance.
        /// </summary>
        string ChildNodeName { get; }

        /// <summary>
        /// The items in this category.
        /// </summary>
        IList<ILmtConfigItem> Items { get; }
    }
}
