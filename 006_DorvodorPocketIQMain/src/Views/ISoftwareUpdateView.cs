/*
 * Installer list of ICabItem entries, refreshed singly through UpdateInstaller. Install carries no
 * payload, and TaskRunning is a read-write flag.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface ISoftwareUpdateView : ISmartPart, IPocketView
    {
        event EventHandler Install;

        bool TaskRunning { get; set; }
        void ShowInstallers(IEnumerable<ICabItem> installers);
        void UpdateInstaller(ICabItem installer);
    }
}
