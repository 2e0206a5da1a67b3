/*
 * Remote access is switched by two separate events, enable and disable, alongside a
 * RemoteAccessEnabled flag and a DeviceName that the caller sets.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IRemoteAccessView : ISmartPart, IPocketView
    {
        event EventHandler EnableRemoteAccess;
        event EventHandler DisableRemoteAccess;

        string DeviceName { get; set; }
        bool RemoteAccessEnabled { get; set; }
    }
}
