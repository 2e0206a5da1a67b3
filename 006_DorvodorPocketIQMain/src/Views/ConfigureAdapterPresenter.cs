using System;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.Net.NetworkInformation;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Shows and keeps the TCP/IP settings entered for one network adapter. Ethernet and wireless
    /// each have their own instance (see NavigationService), so each keeps its own settings.
    /// </summary>
    internal class ConfigureAdapterPresenter
    {
        private INetworkInterface networkAdapter;
        private bool isDhcpEnabled = true;
        private string address;
        private string subnetMask;
        private string gateway;
        private string primaryDns;

        public ConfigureAdapterPresenter(IConfigureAdapterView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.NextRequested += View_NextRequested;
        }

        public IConfigureAdapterView View { get; private set; }

        /// <summary>
        /// Adapter being configured; a different adapter starts again from automatic (DHCP)
        /// settings.
        /// </summary>
        public INetworkInterface NetworkAdapter
        {
            get { return networkAdapter; }
            set
            {
                if ((networkAdapter == null) || (value == null) || (networkAdapter.Name != value.Name))
                {
                    isDhcpEnabled = true;
                    address = null;
                    subnetMask = null;
                    gateway = null;
                    primaryDns = null;
                }

                networkAdapter = value;
            }
        }

        private void View_Activated(object sender, EventArgs e)
        {
            View.IsWireless = (networkAdapter != null) && (networkAdapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
            View.IsAdapterEnabled = (networkAdapter != null);
            View.IsDhcpEnabled = isDhcpEnabled;

            // With DHCP the address fields stay empty; manual settings show what was entered last.
            if (!isDhcpEnabled)
            {
                View.Address = address;
                View.SubnetMask = subnetMask;
                View.Gateway = gateway;
                View.PrimaryDns = primaryDns;
            }
        }

        private void View_NextRequested(object sender, EventArgs e)
        {
            // The view has checked the address formats before raising NextRequested.
            isDhcpEnabled = View.IsDhcpEnabled;
            address = View.Address;
            subnetMask = View.SubnetMask;
            gateway = View.Gateway;
            primaryDns = View.PrimaryDns;

            // Wireless ends here (Done); a wired adapter continues with the proxy settings, which
            // return to the screen before this one.
            bool isWireless = View.IsWireless;
            CommonWorkspaces.Body.Show(View.PreviousView);
            if (!isWireless)
            {
                NavigationService.ShowConfigureProxyView();
            }
        }
    }
}
