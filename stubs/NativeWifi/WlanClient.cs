// Stand-in for the NativeWifi managed wrapper (WlanClient): one simulated Wi-Fi interface whose
// visible networks come from a text file (see wlan-networks.txt). The file is read again on
// every Scan, so editing it changes what the program sees. The radio's stored networks and the
// one it is connected to are the Connection Manager's (Dorvodor.CE.Net.CM), which the file's
// "profile" and "connected" flags fill when the interface is first made: a network has a profile
// while the Connection Manager has a config of its name, and is connected while that config is.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Dorvodor.CE.Net.CM;
using OpenNETCF.Net.NetworkInformation;

namespace NativeWifi
{
    public class WlanClient
    {
        /// <summary>
        /// Environment variable naming the networks file; without it, wlan-networks.txt beside
        /// this assembly is read.
        /// </summary>
        public const string NetworksFileVariable = "NATIVEWIFI_NETWORKS";

        private static readonly object sync = new object();
        private static WlanInterface simulatedInterface;

        public delegate void WlanNotificationEventHandler(Wlan.WlanNotificationData notifyData);

        /// <summary>
        /// Interface arrival and removal; the simulated interface never comes or goes.
        /// </summary>
        public event WlanNotificationEventHandler WlanNotification;

        public WlanClient()
        {
            lock (sync)
            {
                if (simulatedInterface == null)
                {
                    simulatedInterface = new WlanInterface(NetworksFile());
                    NetworkInterface.AddSimulatedInterface(simulatedInterface.NetworkInterface);
                }
            }
        }

        public WlanInterface[] Interfaces
        {
            // This stub always returns exactly one interface, shared by every WlanClient in the
            // process; the Native Wifi wrapper lists the system's interfaces, which can be none or
            // several.
            get { return new WlanInterface[] { simulatedInterface }; }
        }

        private static string NetworksFile()
        {
            string path = Environment.GetEnvironmentVariable(NetworksFileVariable);
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Path.GetDirectoryName(typeof(WlanClient).Assembly.Location), "wlan-networks.txt");
            }
            return path;
        }

        /// <summary>
        /// The simulated wireless interface.
        /// </summary>
        public class WlanInterface
        {
            private readonly string path;
            private readonly object listLock = new object();
            private readonly SimulatedAdapter adapter;
            private readonly ConnectionManagerSession connectionManager = new ConnectionManagerSession();
            private List<Wlan.WlanAvailableNetwork> networks = new List<Wlan.WlanAvailableNetwork>();
            private string reportedSsid;

            public delegate void WlanNotificationEventHandler(Wlan.WlanNotificationData notifyData);

            /// <summary>
            /// ACM ScanComplete/Disconnected and MSM Connected/Disconnected notifications.
            /// </summary>
            public event WlanNotificationEventHandler WlanNotification;

            internal WlanInterface(string path)
            {
                this.path = path;
                adapter = new SimulatedAdapter(this);
                Load();

                // The file's flags give the radio's stored networks and connection at the start.
                foreach (Wlan.WlanAvailableNetwork network in networks)
                {
                    string ssid = Ssid(network);
                    if ((network.flags & (Wlan.WlanAvailableNetworkFlags.HasProfile | Wlan.WlanAvailableNetworkFlags.Connected)) != 0 &&
                        connectionManager.GetConnectionDetails(ssid) == null)
                    {
                        CM_CONNECTION_CONFIG config = new CM_CONNECTION_CONFIG(new byte[0]);
                        config.Version = 1;
                        config.szDescription = ssid;
                        config.Type = CM.CM_CSP_WIFI_TYPE;
                        config.fEnabled = true;
                        config.WiFiSpecificInfo.Version = 1;
                        config.WiFiSpecificInfo.InterfaceSpecific = true;
                        config.WiFiSpecificInfo.InterfaceGuid = InterfaceGuid;
                        connectionManager.AddConnectionConfiguration(ssid, config);
                    }
                }
                foreach (Wlan.WlanAvailableNetwork network in networks)
                {
                    if ((network.flags & Wlan.WlanAvailableNetworkFlags.Connected) != 0)
                    {
                        connectionManager.AcquireConnection(Ssid(network));
                    }
                }
                reportedSsid = ConnectedSsid();
            }

            public Guid InterfaceGuid { get; private set; }

            internal string Name { get; private set; }

            internal IPAddress Address { get; private set; }

            public INetworkInterface NetworkInterface
            {
                get { return adapter; }
            }

            public Wlan.WlanInterfaceState InterfaceState
            {
                // Only Connected or Disconnected in this stub; the Native Wifi wrapper queries the
                // radio and can report other states as well.
                get { return ConnectedNetwork() != null ? Wlan.WlanInterfaceState.Connected : Wlan.WlanInterfaceState.Disconnected; }
            }

            /// <summary>
            /// The connected network; throws Win32Exception when there is none.
            /// </summary>
            public Wlan.WlanConnectionAttributes CurrentConnection
            {
                get
                {
                    Wlan.WlanAvailableNetwork? network = ConnectedNetwork();
                    if (network == null)
                    {
                        throw new Win32Exception(5023, "The interface is not connected.");
                    }

                    Wlan.WlanConnectionAttributes attributes = new Wlan.WlanConnectionAttributes();
                    attributes.isState = Wlan.WlanInterfaceState.Connected;
                    attributes.wlanAssociationAttributes.dot11Ssid = network.Value.dot11Ssid;
                    attributes.wlanAssociationAttributes.wlanSignalQuality = network.Value.wlanSignalQuality;
                    return attributes;
                }
            }

            /// <summary>
            /// Reads the networks file again on a pool thread, then raises ScanComplete, and
            /// Connected or Disconnected when the connected network changed since the last scan.
            /// </summary>
            public void Scan()
            {
                // In Native Wifi the system raises connection notifications whenever the
                // connection changes; in this stub they come only from a scan, by comparing the
                // connected SSID now with the one recorded at the previous scan or at
                // construction. A move from one network to another gives both Disconnected
                // notifications, then Connected.
                ThreadPool.QueueUserWorkItem(delegate
                {
                    Load();
                    string after = ConnectedSsid();
                    string before = Interlocked.Exchange(ref reportedSsid, after);

                    Notify(Wlan.WlanNotificationSource.ACM, (int)Wlan.WlanNotificationCodeAcm.ScanComplete);
                    if (before != after)
                    {
                        if (before != null)
                        {
                            Notify(Wlan.WlanNotificationSource.MSM, (int)Wlan.WlanNotificationCodeMsm.Disconnected);
                            Notify(Wlan.WlanNotificationSource.ACM, (int)Wlan.WlanNotificationCodeAcm.Disconnected);
                        }
                        if (after != null)
                        {
                            Notify(Wlan.WlanNotificationSource.MSM, (int)Wlan.WlanNotificationCodeMsm.Connected);
                        }
                    }
                });
            }

            /// <summary>
            /// The networks in range, flagged as the Connection Manager has them.
            /// </summary>
            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags flags)
            {
                // The flags argument is ignored in this stub, unlike Native Wifi, which uses it to
                // add ad hoc and hidden network profiles to the list; each network line of the
                // file gives one entry, so repeated SSIDs give repeated entries.
                List<Wlan.WlanAvailableNetwork> list = new List<Wlan.WlanAvailableNetwork>();
                lock (listLock)
                {
                    foreach (Wlan.WlanAvailableNetwork inRange in networks)
                    {
                        Wlan.WlanAvailableNetwork network = inRange;
                        CM_CONNECTION_DETAILS details = connectionManager.GetConnectionDetails(Ssid(network));
                        // The file's own flags are replaced here by the Connection Manager's
                        // state, so they only count once, in the constructor. A network marked
                        // connected in a file that Scan reads again shows Connected only if its
                        // Connection Manager config is connected.
                        network.flags = Wlan.WlanAvailableNetworkFlags.None;
                        if (details != null)
                        {
                            network.flags |= Wlan.WlanAvailableNetworkFlags.HasProfile;
                            if (details.State == Dorvodor.CE.Net.CM.Enumerations.CM_CONNECTION_STATE.CONNECTED)
                            {
                                network.flags |= Wlan.WlanAvailableNetworkFlags.Connected;
                            }
                        }
                        list.Add(network);
                    }
                }
                return list.ToArray();
            }

            private void Notify(Wlan.WlanNotificationSource source, int code)
            {
                WlanNotificationEventHandler handler = WlanNotification;
                if (handler != null)
                {
                    Wlan.WlanNotificationData data = new Wlan.WlanNotificationData();
                    data.notificationSource = source;
                    data.notificationCode = code;
                    data.interfaceGuid = InterfaceGuid;
                    handler(data);
                }
            }

            private Wlan.WlanAvailableNetwork? ConnectedNetwork()
            {
                foreach (Wlan.WlanAvailableNetwork network in GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags.None))
                {
                    if ((network.flags & Wlan.WlanAvailableNetworkFlags.Connected) != 0)
                    {
                        return network;
                    }
                }
                return null;
            }

            private string ConnectedSsid()
            {
                Wlan.WlanAvailableNetwork? network = ConnectedNetwork();
                return network == null ? null : Ssid(network.Value);
            }

            private static string Ssid(Wlan.WlanAvailableNetwork network)
            {
                return Encoding.ASCII.GetString(network.dot11Ssid.SSID, 0, (int)network.dot11Ssid.SSIDLength);
            }

            /// <summary>
            /// Reads "interface GUID", "name NAME", "address IPV4" and
            /// "network SSID|AUTH|CIPHER|QUALITY|FLAGS" lines; '#' starts a comment.
            /// A missing file gives an interface that sees no network.
            /// </summary>
            private void Load()
            {
                Guid guid = Guid.Empty;
                string name = "WiFi";
                IPAddress address = IPAddress.Any;
                List<Wlan.WlanAvailableNetwork> list = new List<Wlan.WlanAvailableNetwork>();

                if (File.Exists(path))
                {
                    foreach (string rawLine in File.ReadAllLines(path))
                    {
                        string line = rawLine.Trim();
                        if (line.Length == 0 || line.StartsWith("#"))
                        {
                            continue;
                        }

                        int space = line.IndexOf(' ');
                        string key = space < 0 ? line : line.Substring(0, space);
                        string value = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
                        switch (key)
                        {
                            case "interface":
                                guid = new Guid(value);
                                break;
                            case "name":
                                name = value;
                                break;
                            case "address":
                                address = IPAddress.Parse(value);
                                break;
                            case "network":
                                list.Add(ParseNetwork(value));
                                break;
                            default:
                                throw new FormatException(path + ": unknown line '" + line + "'");
                        }
                    }
                }

                InterfaceGuid = guid;
                Name = name;
                Address = address;
                lock (listLock)
                {
                    networks = list;
                }
            }

            private static Wlan.WlanAvailableNetwork ParseNetwork(string value)
            {
                string[] parts = value.Split('|');
                if (parts.Length != 5)
                {
                    throw new FormatException("network line needs SSID|AUTH|CIPHER|QUALITY|FLAGS: " + value);
                }

                // The SSID buffer has the native fixed size of 32 bytes.
                byte[] ssid = new byte[32];
                // An SSID of more than 32 characters is cut to its first 32, and characters
                // outside ASCII become '?'; the stored length is the number of bytes written.
                int length = Encoding.ASCII.GetBytes(parts[0], 0, Math.Min(parts[0].Length, 32), ssid, 0);

                Wlan.WlanAvailableNetwork network = new Wlan.WlanAvailableNetwork();
                network.dot11Ssid.SSID = ssid;
                network.dot11Ssid.SSIDLength = (uint)length;
                network.dot11DefaultAuthAlgorithm = (Wlan.Dot11AuthAlgorithm)Enum.Parse(typeof(Wlan.Dot11AuthAlgorithm), parts[1].Trim());
                network.dot11DefaultCipherAlgorithm = (Wlan.Dot11CipherAlgorithm)Enum.Parse(typeof(Wlan.Dot11CipherAlgorithm), parts[2].Trim());
                network.wlanSignalQuality = uint.Parse(parts[3].Trim());
                // Every network is connectable in this stub, whereas the real list can mark a
                // network not connectable.
                network.networkConnectable = true;
                // Flags other than connected and profile, and an empty FLAGS field, are ignored
                // rather than rejected.
                foreach (string flag in parts[4].Split(','))
                {
                    switch (flag.Trim())
                    {
                        case "connected":
                            network.flags |= Wlan.WlanAvailableNetworkFlags.Connected;
                            break;
                        case "profile":
                            network.flags |= Wlan.WlanAvailableNetworkFlags.HasProfile;
                            break;
                    }
                }
                return network;
            }
        }

        /// <summary>
        /// The adapter seen through OpenNETCF.Net.NetworkInformation: up, with the file's
        /// address on DHCP, while a network is connected.
        /// </summary>
        private class SimulatedAdapter : NetworkInterface
        {
            private readonly WlanInterface owner;

            public SimulatedAdapter(WlanInterface owner)
                : base(null)
            {
                this.owner = owner;
            }

            private bool Connected
            {
                get { return owner.InterfaceState == Wlan.WlanInterfaceState.Connected; }
            }

            public override string Id
            {
                get { return owner.InterfaceGuid.ToString("B").ToUpperInvariant(); }
            }

            public override string Name
            {
                get { return owner.Name; }
            }

            public override string Description
            {
                get { return "Simulated Wi-Fi adapter"; }
            }

            public override NetworkInterfaceType NetworkInterfaceType
            {
                get { return NetworkInterfaceType.Wireless80211; }
            }

            public override InterfaceOperationalStatus InterfaceOperationalStatus
            {
                get { return Connected ? InterfaceOperationalStatus.Operational : InterfaceOperationalStatus.Disconnected; }
            }

            public override OperationalStatus OperationalStatus
            {
                get { return Connected ? OperationalStatus.Up : OperationalStatus.Down; }
            }

            protected override IPAddress DhcpAddress
            {
                get { return Connected ? owner.Address : IPAddress.Any; }
            }

            protected override IPAddress DhcpSubnetMask
            {
                get { return null; }
            }

            protected override IPAddress DhcpGateway
            {
                get { return null; }
            }

            protected override IPAddress DhcpDnsServer
            {
                get { return null; }
            }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
