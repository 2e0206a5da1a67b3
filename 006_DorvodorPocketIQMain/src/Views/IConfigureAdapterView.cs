/*
 * Holds a network adapter's settings as read-write properties the caller works on directly, and
 * raises NextRequested when the user asks to continue.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IConfigureAdapterView : ISmartPart, IPocketView
    {
        event EventHandler NextRequested;

        bool IsAdapterEnabled { get; set; }
        bool IsWireless { get; set; }
        bool IsDhcpEnabled { get; set; }
        /// <summary>
        /// Address, mask, gateway and DNS are typed as strings, not parsed IP values.
        /// </summary>
        string Address { get; set; }
        string SubnetMask { get; set; }
        string Gateway { get; set; }
        string PrimaryDns { get; set; }
    }
}
