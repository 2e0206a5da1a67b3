/*
 * Declares background removal of ICabItem entries through BeginUninstallApplications, with
 * StatusChanged carrying an ICabItem in GenericEventArgs. Unlike IInstallerService, it has no
 * completion event.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Removes installed applications in the background.
    /// </summary>
    public interface IUninstallerService
    {
        event EventHandler<GenericEventArgs<ICabItem>> StatusChanged;

        void BeginUninstallApplications(IEnumerable<ICabItem> installers);
    }
}
