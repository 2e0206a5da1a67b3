// Stand-in for OpenNETCF.IoC.UI.ISmartPart and IWorkspace.
using System;
using OpenNETCF.IoC;

namespace OpenNETCF.IoC.UI
{
    /// <summary>
    /// A view shown in a workspace.
    /// </summary>
    public interface ISmartPart
    {
        event EventHandler<GenericCancelEventArgs<ISmartPart>> Activating;
        event EventHandler<GenericEventArgs<ISmartPart>> Activated;
        event EventHandler<GenericCancelEventArgs<ISmartPart>> Deactivating;
        event EventHandler<GenericEventArgs<ISmartPart>> Deactivated;

        /// <summary>
        /// The workspace that last showed the part.
        /// </summary>
        IWorkspace Workspace { get; set; }
    }

    /// <summary>
    /// A container that shows smart parts.
    /// </summary>
    public interface IWorkspace
    {
        ISmartPart ActiveSmartPart { get; }

        void Show(ISmartPart smartPart);

        void Close(ISmartPart smartPart);
    }
}
