// Stand-in for OpenNETCF.Net.NetworkInformation: the adapters of this machine, read through
// System.Net.NetworkInformation, plus any simulated adapter that another stand-in adds.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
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
        /// The adapter's first IPv4 address, or IPAddress.Any when it has none.
        /// </summary>
        IPAddress CurrentIpAddress { get; }
    }

    /// <summary>
    /// A network adapter of this machine.
    /// </summary>
    public class NetworkInterface : INetworkInterface
    {
        private static readonly List<INetworkInterface> simulated = new List<INetworkInterface>();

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

        public string Id
        {
            get { return adapter.Id; }
        }

        public string Name
        {
            get { return adapter.Name; }
        }

        public string Description
        {
            get { return adapter.Description; }
        }

        public NetworkInterfaceType NetworkInterfaceType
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

        public InterfaceOperationalStatus InterfaceOperationalStatus
        {
            get
            {
                return adapter.OperationalStatus == Sys.OperationalStatus.Up
                    ? InterfaceOperationalStatus.Operational
                    : InterfaceOperationalStatus.NonOperational;
            }
        }

        public OperationalStatus OperationalStatus
        {
            get { return (OperationalStatus)(int)adapter.OperationalStatus; }
        }

        public IPAddress CurrentIpAddress
        {
            get
            {
                foreach (Sys.UnicastIPAddressInformation address in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return address.Address;
                    }
                }
                return IPAddress.Any;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
