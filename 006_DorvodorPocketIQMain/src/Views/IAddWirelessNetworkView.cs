/*
 * Declares a view for adding a wireless network. The user enters a name, a password, a hidden flag
 * and authentication and encryption modes, using the Wlan enums from NativeWifi. The view raises
 * AuthenticationSelected and Connect, and a presenter supplies the mode lists and reports the
 * connection result.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Views;
using NativeWifi;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal interface IAddWirelessNetworkView : IPocketView, ISmartPart, IDisposable
    {
        event EventHandler AuthenticationSelected;

        event EventHandler Connect;

        string ConnectionResult { get; set; }

        string NetworkName { get; set; }

        string Password { get; set; }

        Wlan.Dot11AuthAlgorithm AuthenticationMode { get; set; }

        Wlan.Dot11CipherAlgorithm EncryptionMode { get; set; }

        bool Hidden { get; set; }

        void DisplayAuthenticationModes(IEnumerable<Wlan.Dot11AuthAlgorithm> modes);

        void DisplayEncryptionModes(IEnumerable<Wlan.Dot11CipherAlgorithm> modes);

        void DisplayConnectResult(string message);
    }
}
