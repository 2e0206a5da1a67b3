using System;
using System.Net;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.Net.NetworkInformation;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Shows and applies the TCP/IP settings of one network adapter. Ethernet and wireless each
    /// have their own instance (see NavigationService); the adapter itself keeps its settings.
    /// </summary>
    internal class ConfigureAdapterPresenter
    {
        private INetworkInterface networkAdapter;

        public ConfigureAdapterPresenter(IConfigureAdapterView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.NextRequested += View_NextRequested;
        }

        public IConfigureAdapterView View { get; private set; }

        [ServiceDependency]
        private INetworkAdapterService NetworkAdapterService { get; set; }

        /// <summary>
        /// Adapter being configured.
        /// </summary>
        public INetworkInterface NetworkAdapter
        {
            get { return networkAdapter; }
            set { networkAdapter = value; }
        }

        private void View_Activated(object sender, EventArgs e)
        {
            View.IsWireless = (networkAdapter != null) && (networkAdapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
            View.IsAdapterEnabled = (networkAdapter != null);
            View.IsDhcpEnabled = (networkAdapter == null) || networkAdapter.DhcpEnabled;

            // With DHCP the address fields stay empty; manual settings show what the adapter has.
            if (!View.IsDhcpEnabled)
            {
                View.Address = Text(networkAdapter.CurrentIpAddress);
                View.SubnetMask = Text(networkAdapter.CurrentSubnetMask);
                View.Gateway = Text(networkAdapter.DefaultGateway);
                View.PrimaryDns = Text(networkAdapter.DnsServer);
            }
        }

        private void View_NextRequested(object sender, EventArgs e)
        {
            // The view has checked the address formats before raising NextRequested. As on the
            // device, the adapter's TCP/IP settings take effect when it is bound again.
            if (networkAdapter != null)
            {
                networkAdapter.DhcpEnabled = View.IsDhcpEnabled;
                if (!View.IsDhcpEnabled)
                {
                    networkAdapter.CurrentIpAddress = Address(View.Address);
                    networkAdapter.CurrentSubnetMask = Address(View.SubnetMask);
                    networkAdapter.DefaultGateway = Address(View.Gateway);
                    networkAdapter.DnsServer = Address(View.PrimaryDns);
                }
                NetworkAdapterService.RebindInterface(networkAdapter.Name);
            }

            // Wireless ends here (Done); a wired adapter continues with the proxy settings, which
            // return to the screen before this one.
            bool isWireless = View.IsWireless;
            CommonWorkspaces.Body.Show(View.PreviousView);
            if (!isWireless)
            {
                NavigationService.ShowConfigureProxyView();
            }
        }

        /// <summary>
        /// Null for an empty (optional) field.
        /// </summary>
        private static IPAddress Address(string text)
        {
            return string.IsNullOrEmpty(text) ? null : IPAddress.Parse(text);
        }

        private static string Text(IPAddress address)
        {
            return address == null ? null : address.ToString();
        }
    }
}
