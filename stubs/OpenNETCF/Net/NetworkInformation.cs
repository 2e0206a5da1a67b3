// Stand-in for OpenNETCF.Net.NetworkInformation: the adapters of this machine, read through
// System.Net.NetworkInformation, plus any simulated adapter that another stand-in adds. An
// adapter's TCP/IP settings are kept where the device keeps them, in the registry key
// HKLM\Comm\<adapter>\Parms\TcpIp (kept across a restart); an adapter set to a static address
// reports what was set for it, one on DHCP what it has. This machine's own network is left alone.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using Sys = System.Net.NetworkInformation;

namespace OpenNETCF.Net.NetworkInformation
{
    public enum NetworkInterfaceType
    {
        Unknown = 1,
        Ethernet = 6,
        Loopback = 24,
        Wireless80211 = 71
    }

    public enum InterfaceOperationalStatus
    {
        NonOperational = 0,
        Unreachable = 1,
        Disconnected = 2,
        Connecting = 3,
        Connected = 4,
        Operational = 5
    }

    public enum OperationalStatus
    {
        Up = 1,
        Down = 2,
        Testing = 3,
        Unknown = 4,
        Dormant = 5,
        NotPresent = 6,
        LowerLayerDown = 7
    }

    /// <summary>
    /// A network adapter.
    /// </summary>
    public interface INetworkInterface
    {
        string Id { get; }
        string Name { get; }
        string Description { get; }
        NetworkInterfaceType NetworkInterfaceType { get; }
        InterfaceOperationalStatus InterfaceOperationalStatus { get; }
        OperationalStatus OperationalStatus { get; }

        /// <summary>
        /// The adapter's first IPv4 address, or IPAddress.Any when it has none; on a static
        /// address, the one set.
        /// </summary>
        IPAddress CurrentIpAddress { get; set; }

        /// <summary>
        /// True while the adapter takes its address from DHCP; setting it clears the static
        /// address, mask, gateway and DNS server.
        /// </summary>
        bool DhcpEnabled { get; set; }

        /// <summary>
        /// Null when there is none; likewise DefaultGateway and DnsServer.
        /// </summary>
        IPAddress CurrentSubnetMask { get; set; }

        IPAddress DefaultGateway { get; set; }

        IPAddress DnsServer { get; set; }
    }

    /// <summary>
    /// A network adapter of this machine; the base of a simulated one.
    /// </summary>
    public class NetworkInterface : INetworkInterface
    {
        private static readonly List<INetworkInterface> simulated = new List<INetworkInterface>();
        private static readonly string[] StaticValues = { "IpAddress", "SubnetMask", "DefaultGateway", "DNS" };

        private readonly Sys.NetworkInterface adapter;

        protected NetworkInterface(Sys.NetworkInterface adapter)
        {
            this.adapter = adapter;
        }

        /// <summary>
        /// The machine's adapters followed by the simulated ones.
        /// </summary>
        public static INetworkInterface[] GetAllNetworkInterfaces()
        {
            List<INetworkInterface> list = new List<INetworkInterface>();
            try
            {
                foreach (Sys.NetworkInterface adapter in Sys.NetworkInterface.GetAllNetworkInterfaces())
                {
                    list.Add(new NetworkInterface(adapter));
                }
            }
            catch (Sys.NetworkInformationException)
            {
                // no adapter information on this platform
            }

            lock (simulated)
            {
                list.AddRange(simulated);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Adds a simulated adapter (used by the NativeWifi stand-in for its Wi-Fi interface).
        /// </summary>
        public static void AddSimulatedInterface(INetworkInterface networkInterface)
        {
            lock (simulated)
            {
                if (!simulated.Contains(networkInterface))
                {
                    simulated.Add(networkInterface);
                }
            }
        }

        public virtual string Id
        {
            get { return adapter.Id; }
        }

        public virtual string Name
        {
            get { return adapter.Name; }
        }

        public virtual string Description
        {
            get { return adapter.Description; }
        }

        public virtual NetworkInterfaceType NetworkInterfaceType
        {
            get
            {
                switch (adapter.NetworkInterfaceType)
                {
                    case Sys.NetworkInterfaceType.Ethernet:
                    case Sys.NetworkInterfaceType.Ethernet3Megabit:
                    case Sys.NetworkInterfaceType.FastEthernetT:
                    case Sys.NetworkInterfaceType.FastEthernetFx:
                    case Sys.NetworkInterfaceType.GigabitEthernet:
                        return NetworkInterfaceType.Ethernet;
                    case Sys.NetworkInterfaceType.Wireless80211:
                        return NetworkInterfaceType.Wireless80211;
                    case Sys.NetworkInterfaceType.Loopback:
                        return NetworkInterfaceType.Loopback;
                    default:
                        return NetworkInterfaceType.Unknown;
                }
            }
        }

        public virtual InterfaceOperationalStatus InterfaceOperationalStatus
        {
            get
            {
                return adapter.OperationalStatus == Sys.OperationalStatus.Up
                    ? InterfaceOperationalStatus.Operational
                    : InterfaceOperationalStatus.NonOperational;
            }
        }

        public virtual OperationalStatus OperationalStatus
        {
            get { return (OperationalStatus)(int)adapter.OperationalStatus; }
        }

        public IPAddress CurrentIpAddress
        {
            get { return DhcpEnabled ? DhcpAddress : (Read("IpAddress") ?? IPAddress.Any); }
            set { Write("IpAddress", value); }
        }

        public bool DhcpEnabled
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(TcpIpKey))
                {
                    return key == null || Convert.ToInt32(key.GetValue("EnableDHCP", 1)) != 0;
                }
            }
            set
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(TcpIpKey))
                {
                    key.SetValue("EnableDHCP", value ? 1 : 0, RegistryValueKind.DWord);
                    if (value)
                    {
                        foreach (string name in StaticValues)
                        {
                            key.DeleteValue(name, false);
                        }
                    }
                }
            }
        }

        public IPAddress CurrentSubnetMask
        {
            get { return DhcpEnabled ? DhcpSubnetMask : Read("SubnetMask"); }
            set { Write("SubnetMask", value); }
        }

        public IPAddress DefaultGateway
        {
            get { return DhcpEnabled ? DhcpGateway : Read("DefaultGateway"); }
            set { Write("DefaultGateway", value); }
        }

        public IPAddress DnsServer
        {
            get { return DhcpEnabled ? DhcpDnsServer : Read("DNS"); }
            set { Write("DNS", value); }
        }

        /// <summary>
        /// The first IPv4 address this machine gives the adapter, or IPAddress.Any.
        /// </summary>
        protected virtual IPAddress DhcpAddress
        {
            get
            {
                Sys.UnicastIPAddressInformation address = FirstIPv4Address();
                return address == null ? IPAddress.Any : address.Address;
            }
        }

        protected virtual IPAddress DhcpSubnetMask
        {
            get
            {
                Sys.UnicastIPAddressInformation address = FirstIPv4Address();
                return address == null ? null : address.IPv4Mask;
            }
        }

        protected virtual IPAddress DhcpGateway
        {
            get
            {
                foreach (Sys.GatewayIPAddressInformation gateway in adapter.GetIPProperties().GatewayAddresses)
                {
                    if (gateway.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return gateway.Address;
                    }
                }
                return null;
            }
        }

        protected virtual IPAddress DhcpDnsServer
        {
            get
            {
                foreach (IPAddress address in adapter.GetIPProperties().DnsAddresses)
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return address;
                    }
                }
                return null;
            }
        }

        private string TcpIpKey
        {
            get { return @"Comm\" + Name + @"\Parms\TcpIp"; }
        }

        private Sys.UnicastIPAddressInformation FirstIPv4Address()
        {
            foreach (Sys.UnicastIPAddressInformation address in adapter.GetIPProperties().UnicastAddresses)
            {
                if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    return address;
                }
            }
            return null;
        }

        private IPAddress Read(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(TcpIpKey))
            {
                string[] value = key == null ? null : key.GetValue(name) as string[];
                return value == null || value.Length == 0 ? null : IPAddress.Parse(value[0]);
            }
        }

        private void Write(string name, IPAddress value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(TcpIpKey))
            {
                key.SetValue(name, value == null ? new string[0] : new[] { value.ToString() }, RegistryValueKind.MultiString);
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
