/*
 * Form for joining one wireless network. It carries the network name, NativeWifi authentication
 * and cipher values, an IP address, a password, a result string and a preferred flag, and raises
 * payload-free connect and forget requests.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;
using NativeWifi;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IConnectWirelessNetworkView : ISmartPart, IPocketView
    {
        event EventHandler ConnectNetwork;
        event EventHandler ForgetNetwork;

        string NetworkName { get; set; }
        Wlan.Dot11AuthAlgorithm Authentication { get; set; }
        Wlan.Dot11CipherAlgorithm Encryption { get; set; }
        string IPAddress { get; set; }
        /// <summary>
        /// The two visibility flags let the caller hide the IP address and password fields
        /// independently of their values.
        /// </summary>
        bool IPAddressVisible { get; set; }
        string Password { get; set; }
        bool PasswordVisible { get; set; }
        string ConnectionResult { get; set; }
        bool IsPreferred { get; set; }
    }
}
