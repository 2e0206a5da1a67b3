/*
 * Presents the device settings menu. Each time the view is activated, it fills the view with five
 * fixed item strings. When an item is chosen, it compares the chosen text against those same
 * strings and opens the matching screen through NavigationService. For Ethernet, it first searches
 * the device's adapters for a wired one, and shows a not-supported message when none is found.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.Net.NetworkInformation;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Lists the device settings screens and opens the chosen one.
    /// </summary>
    internal class ConfigurePresenter
    {
        public ConfigurePresenter(IConfigureView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.ItemActivate += View_ItemActivate;
        }

        public IConfigureView View { get; private set; }

        [ServiceDependency]
        private INetworkAdapterService NetworkAdapterService { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        private void View_Activated(object sender, EventArgs e)
        {
            // The texts here are also the keys that View_ItemActivate matches on, so a new entry
            // needs its own branch there as well.
            string[] items = { Strings.OwnerInformation, Strings.Language, Strings.Units, Strings.ScreenBrightness, Strings.Ethernet };
            View.DisplayItems(items);
        }

        /// <summary>
        /// A value that matches none of the five strings, including null, falls through every
        /// branch and does nothing.
        /// </summary>
        private void View_ItemActivate(object sender, GenericEventArgs<string> e)
        {
            if (e.Value == Strings.OwnerInformation)
            {
                NavigationService.ShowAccountDetailsView();
            }
            else if (e.Value == Strings.Language)
            {
                NavigationService.ShowLanguageView();
            }
            else if (e.Value == Strings.Units)
            {
                NavigationService.ShowUnitsView();
            }
            else if (e.Value == Strings.ScreenBrightness)
            {
                NavigationService.ShowScreenBrightnessView();
            }
            else if (e.Value == Strings.Ethernet)
            {
                // This is null when every adapter is either a loopback or reported wireless, which
                // leads to the message below instead of the adapter screen.
                INetworkInterface adapter = FindEthernetAdapter();
                if (adapter != null)
                {
                    NavigationService.ShowConfigureAdapterView(adapter);
                }
                else
                {
                    MessageDialogService.Show(Strings.NotSupported, Strings.Ethernet, MessageViewButtons.Ok, MessageViewType.Information);
                }
            }
        }

        /// <summary>
        /// First adapter that is neither the wireless one nor a loopback; null when there is none.
        /// </summary>
        private INetworkInterface FindEthernetAdapter()
        {
            foreach (INetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Whether an adapter is wireless is decided by the service from its name, not by
                // NetworkInterfaceType. When several adapters qualify, the enumeration order of
                // GetAllNetworkInterfaces decides which one is returned.
                if ((adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback) &&
                    !NetworkAdapterService.IsWireless(adapter.Name))
                {
                    return adapter;
                }
            }

            return null;
        }
    }
}
