/*
 * Shows one adapter's state as an alias, a connected flag and address strings set by the caller.
 * ExitRequested is the only thing reported back.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface INetworkAdapterStatusView : ISmartPart, IPocketView
    {
        event EventHandler ExitRequested;

        string AdapterAlias { get; set; }
        bool Connected { get; set; }
        string Address { get; set; }
        string SubnetMask { get; set; }
        string DefaultGateway { get; set; }
    }
}
