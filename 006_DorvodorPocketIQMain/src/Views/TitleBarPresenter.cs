/*
 * Keeps the title bar in step with six injected services: connection type, vehicle power state,
 * wireless link and signal quality, software update progress and availability, and the device
 * nickname. While the view is active the presenter listens to the services' change events; each
 * handler ignores its arguments and posts the matching Update method, which re-reads the current
 * value from its service and writes it to the view. Activation subscribes and then pushes every
 * value once, and deactivation removes the same subscriptions. All writes to the view happen
 * inside the Update methods.
 */
using System;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;
using NativeWifi;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Title bar presenter (MVP): pushes the vehicle connection, wireless, power and software
    /// update state into the title bar.
    /// </summary>
    internal class TitleBarPresenter
    {
        /// <summary>
        /// Set once in the constructor; every Update method writes to it.
        /// </summary>
        public readonly ITitleBarView View;

        [ServiceDependency]
        private ConnectionService ConnectionService { get; set; }

        [ServiceDependency]
        private XvdsClient XvdsClient { get; set; }

        [ServiceDependency]
        private ISignalStrengthService SignalStrength { get; set; }

        [ServiceDependency]
        private INetworkAdapterService NetworkAdapters { get; set; }

        [ServiceDependency]
        private ISoftwareUpdateService SoftwareUpdateService { get; set; }

        [ServiceDependency]
        private IDeviceStatusService DeviceStatusService { get; set; }

        /// <summary>
        /// Default constructor (sets the view)
        /// </summary>
        /// <param name="view"></param>
        public TitleBarPresenter(ITitleBarView view)
        {
            View = view;
            // The view's two events are the only subscriptions held for the presenter's whole
            // life; every service subscription depends on the view being active.
            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;
        }

        #region Event Handlers

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Services are injected when the presenter is added to RootWorkItem, so they are
            // first used here; the current states are copied in after subscribing.
            ConnectionService.ConnectionTypeChanged += ConnectionService_ConnectionTypeChanged;
            XvdsClient.PowerNotificationReceived += XvdsClient_PowerNotificationReceived;
            SoftwareUpdateService.UpdatesRefreshed += SoftwareUpdateService_UpdatesRefreshed;
            DeviceStatusService.DeviceStatusRefreshed += DeviceStatusService_DeviceStatusRefreshed;

            // The signal and adapter events exist only on the concrete classes, so the injected
            // interfaces are cast; with another implementation the cast gives null, no wireless
            // events are heard, and UpdateWireless reports not connected and NoSignal.
            SignalStrengthService signalStrengthService = SignalStrength as SignalStrengthService;
            if (signalStrengthService != null)
            {
                signalStrengthService.SignalStrengthChanged += SignalStrengthService_SignalStrengthChanged;
            }

            NetworkAdapterService networkAdapterService = NetworkAdapters as NetworkAdapterService;
            if (networkAdapterService != null)
            {
                // Connect and disconnect share one handler, because UpdateWireless re-reads the
                // adapter state instead of using the event.
                networkAdapterService.WirelessAdapterConnected += NetworkAdapterService_WirelessAdapterChanged;
                networkAdapterService.WirelessAdapterDisconnected += NetworkAdapterService_WirelessAdapterChanged;
            }

            // These are the same methods the handlers post, called directly here so the bar shows
            // current values even if no event ever fires.
            UpdateConnectionType();
            UpdatePowerState();
            UpdateWireless();
            UpdateSoftwareUpdate();
            UpdateHint();
        }

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Must mirror the subscriptions in View_Activated.
            ConnectionService.ConnectionTypeChanged -= ConnectionService_ConnectionTypeChanged;
            // Removing a handler that is not attached does nothing in C#, but Activated and
            // Deactivated must alternate: two activations in a row attach every handler twice, and
            // one deactivation then removes only one copy.
            XvdsClient.PowerNotificationReceived -= XvdsClient_PowerNotificationReceived;
            SoftwareUpdateService.UpdatesRefreshed -= SoftwareUpdateService_UpdatesRefreshed;
            DeviceStatusService.DeviceStatusRefreshed -= DeviceStatusService_DeviceStatusRefreshed;

            SignalStrengthService signalStrengthService = SignalStrength as SignalStrengthService;
            if (signalStrengthService != null)
            {
                signalStrengthService.SignalStrengthChanged -= SignalStrengthService_SignalStrengthChanged;
            }

            NetworkAdapterService networkAdapterService = NetworkAdapters as NetworkAdapterService;
            if (networkAdapterService != null)
            {
                networkAdapterService.WirelessAdapterConnected -= NetworkAdapterService_WirelessAdapterChanged;
                networkAdapterService.WirelessAdapterDisconnected -= NetworkAdapterService_WirelessAdapterChanged;
            }
        }

        // The service events may be raised on a non-UI thread, so the view is updated through
        // RootWorkItem.BeginInvoke: posted, so a service thread that the UI thread joins on close
        // never waits for the UI thread.

        private void ConnectionService_ConnectionTypeChanged(object sender, EventArgs e)
        {
            // A burst of events posts one update each; since each update reads the service's
            // current value, the last one to run shows the latest state.
            RootWorkItem.BeginInvoke(new Action(UpdateConnectionType));
        }

        private void XvdsClient_PowerNotificationReceived(object sender, PowerNotificationReceivedEventArgs e)
        {
            RootWorkItem.BeginInvoke(new Action(UpdatePowerState));
        }

        /// <summary>
        /// The interface carried by the event is not used; UpdateWireless finds the adapter again
        /// itself.
        /// </summary>
        private void SignalStrengthService_SignalStrengthChanged(object sender, GenericEventArgs<WlanClient.WlanInterface> e)
        {
            RootWorkItem.BeginInvoke(new Action(UpdateWireless));
        }

        private void NetworkAdapterService_WirelessAdapterChanged(object sender, GenericEventArgs<WlanClient.WlanInterface> e)
        {
            RootWorkItem.BeginInvoke(new Action(UpdateWireless));
        }

        private void SoftwareUpdateService_UpdatesRefreshed(object sender, EventArgs e)
        {
            RootWorkItem.BeginInvoke(new Action(UpdateSoftwareUpdate));
        }

        private void DeviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
        {
            RootWorkItem.BeginInvoke(new Action(UpdateHint));
        }

        #endregion

        #region Private Methods

        private void UpdateConnectionType()
        {
            View.ConnectionType = ConnectionService.ConnectionType;
        }

        private void UpdatePowerState()
        {
            View.PowerState = XvdsClient.PowerState;
        }

        private void UpdateWireless()
        {
            // Connected means the wireless adapter is up with an address; no page is fetched, so
            // this is quick enough for the UI thread.
            bool connected = false;
            NetworkAdapterService networkAdapterService = NetworkAdapters as NetworkAdapterService;
            // With no wireless adapter, or an adapter service of another class, connected stays
            // false.
            if ((networkAdapterService != null) && (networkAdapterService.WirelessAdapter != null))
            {
                connected = networkAdapterService.IsAdapterConnected(networkAdapterService.WirelessAdapter);
            }

            SignalStrengthService signalStrengthService = SignalStrength as SignalStrengthService;
            View.WirelessConnected = connected;
            // Quality is reported only while connected. Example: adapter connected but signal
            // service not the concrete class gives WirelessConnected true with NoSignal; adapter
            // down gives false with NoSignal whatever the signal level.
            View.WirelessSignalQuality = (connected && (signalStrengthService != null)) ?
                signalStrengthService.SignalQuality : SignalQuality.NoSignal;
        }

        private void UpdateSoftwareUpdate()
        {
            // Downloading is true only while the refresh state is Refreshing; the two flags are
            // set independently, so the bar can show downloading and available at once.
            View.SoftwareUpdateDownloading = SoftwareUpdateService.RefreshState == RefreshState.Refreshing;
            // Null or empty Updates means none available; a Count of 2 gives true.
            View.SoftwareUpdateAvailable = (SoftwareUpdateService.Updates != null) && (SoftwareUpdateService.Updates.Count > 0);
        }

        /// <summary>
        /// The nickname is copied as it is, so a null or empty value passes straight to the view.
        /// </summary>
        private void UpdateHint()
        {
            // The hint names the device once its nickname is known.
            View.Hint = DeviceStatusService.DeviceNickname;
        }

        #endregion
    }
}
