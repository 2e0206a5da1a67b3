/*
 * Declares background installing of ICabItem packages, which BeginInstallCabs starts.
 * StatusChanged carries an ICabItem in GenericEventArgs, and there is an InstallComplete event
 * plus Installing and RebootRequired flags.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Downloads and installs packages in the background.
    /// </summary>
    public interface IInstallerService
    {
        event EventHandler InstallComplete;

        event EventHandler<GenericEventArgs<ICabItem>> StatusChanged;

        bool Installing { get; }

        bool RebootRequired { get; }

        void BeginInstallCabs(IEnumerable<ICabItem> cabItems);
    }
}
