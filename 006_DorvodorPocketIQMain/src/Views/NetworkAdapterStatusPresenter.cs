/*
 * Presents the network adapter status view. On activation it labels the adapter as wireless or
 * Ethernet and sets whether it is connected; on exit it returns to the networks view and keeps
 * that view's back link. NetworkAdapterName must be set before the view is activated.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;
    using Dorvodor.PocketIQ.Main.Services;
    using System;
    using Dorvodor.PocketIQ.Infrastructure.Services;
    using Dorvodor.PocketIQ.Infrastructure.Constants;
    using Dorvodor.PocketIQ.Infrastructure.Views;

    internal class NetworkAdapterStatusPresenter
    {
        #region Constructors...

        public NetworkAdapterStatusPresenter(INetworkAdapterStatusView view)
        {
            this.View = view;

            // Wire up events from View...
            this.View.Activated += new EventHandler<GenericEventArgs<ISmartPart>>(this.View_Activated);
            this.View.ExitRequested += new EventHandler(this.View_ExitRequested);
        }

        #endregion


        #region Properties...

        public string NetworkAdapterName { get; set; }
                
        public INetworkAdapterStatusView View { get; private set; }

        /// <summary>
        /// Filled in by the OpenNETCF.IoC container, not by the constructor.
        /// </summary>
        [ServiceDependency]
        INetworkAdapterService NetworkAdapterService { get; set; } 

        #endregion


        #region Events Handlers...

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Activating the view with no adapter name throws InvalidOperationException.
            if (this.NetworkAdapterName == null)
            {
                throw new InvalidOperationException();
            }

            bool isWireless = this.NetworkAdapterService.IsWireless(this.NetworkAdapterName);
            this.View.AdapterAlias = (isWireless) ? Strings.Wireless : Strings.Ethernet;


            // Connectivity is queried only for the current wireless adapter, matched by name; any
            // other adapter is shown as not connected.
            if(this.NetworkAdapterService.WirelessAdapter != null && this.NetworkAdapterName == this.NetworkAdapterService.WirelessAdapter.Name)
            {
                // Query the wireless adapter for connectivity.
                this.View.Connected = this.NetworkAdapterService.IsAdapterConnectedToInternet(this.NetworkAdapterService.WirelessAdapter);
            }
            else
            {
                // Ethernet is never connected right now.
                this.View.Connected = false;
            }
        }

        private void View_ExitRequested(object sender, EventArgs e)
        {
            // The back chain is read before navigating, because ShowNetworksView changes the
            // active smart part: the current status view, then the network view behind it, then
            // the view behind that, which afterwards becomes the back target of the newly shown
            // view.
            var currentView = (IPocketView)CommonWorkspaces.Body.ActiveSmartPart;
            var networkView = (IPocketView)currentView.PreviousView;
            var previousView = networkView.PreviousView;

            // Show network view.
            NavigationService.ShowNetworksView();

            // Re-wire previous view.
            ((IPocketView)CommonWorkspaces.Body.ActiveSmartPart).PreviousView = previousView;
        }

        #endregion
    }
}
