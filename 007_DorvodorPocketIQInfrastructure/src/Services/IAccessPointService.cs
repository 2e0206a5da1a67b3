/*
 * Declares the wireless-network contract: a Start and Stop lifetime, events for refreshed access
 * points and connection-manager notices, visible networks as NativeWifi entries, and calls that
 * add, acquire or forget a network by SSID.
 */
using System;
using System.Collections.Generic;
using Dorvodor.CE.Net.CM;
using NativeWifi;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Lists wireless networks and manages the preferred ones.
    /// </summary>
    public interface IAccessPointService
    {
        event EventHandler AccessPointsRefreshed;

        event CmNotificationHandler ConnectionManagerNotification;

        /// <summary>
        /// Entries use the NativeWifi WlanAvailableNetwork type, while AssociatedNetwork and
        /// PreferredNetworks give plain SSID strings.
        /// </summary>
        List<Wlan.WlanAvailableNetwork> AvailableNetworks { get; }

        string AssociatedNetwork { get; }

        List<string> PreferredNetworks { get; }

        bool AddNetwork(string ssid, Wlan.Dot11AuthAlgorithm authentication, Wlan.Dot11CipherAlgorithm encryption, string networkKey, int networkKeyIndex, bool hidden);

        bool AcquireNetwork(string ssid);

        bool ForgetNetwork(string ssid);

        CM_CONNECTION_DETAILS GetConnectionDetails(string ssid);

        void Start();

        void Stop();
    }
}
