/*
 * Drives a view for adding a wireless network: it fills the authentication and encryption choices,
 * validates the name and key, then adds and connects the network on pool threads. Work is handed
 * off in two stages. AddNetworkThread adds the network and, if the connection manager reports it
 * connecting or connected, sets connectionWaitingAvailable. The notification handler then queues
 * ConnectNetworkThread to acquire it. pendingNetwork carries the SSID across these threads, and
 * notifications are handled only between View_Activated and View_Deactivated.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using Dorvodor.CE.Net;
using Dorvodor.CE.Net.CM;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Model;
using NativeWifi;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dot11AuthAlgorithm = NativeWifi.Wlan.Dot11AuthAlgorithm;
using Dot11CipherAlgorithm = NativeWifi.Wlan.Dot11CipherAlgorithm;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class AddWirelessNetworkPresenter
    {
        /// <summary>
        /// WEP keys must be 10 or 26 hex digits, or 5 or 13 printable ASCII characters, each
        /// bounded as a whole word.
        /// </summary>
        const string WepNetworkKeyPattern = @"\b[0-9A-Fa-f]{10}\b|\b[0-9A-Fa-f]{26}\b|\b[\x20-\x7e]{5}\b|\b[\x20-\x7e]{13}\b";
        /// <summary>
        /// Matches any run of 8 to 63 printable ASCII characters within the password, since the
        /// pattern has no anchors.
        /// </summary>
        const string TkipAesPassPhrasePattern = @"[\x20-\x7e]{8,63}";
        /// <summary>
        /// A raw WPA key is exactly 64 hex digits.
        /// </summary>
        const string TkipAesNetworkKeyPattern = @"\b[0-9A-Fa-f]{64}\b";

        #region Private Members

        /// <summary>
        /// SSID of the network being added. It is set on the add thread and read by the
        /// notification handler and the connect thread.
        /// </summary>
        string pendingNetwork;
        /// <summary>
        /// True only while waiting for a notification to start the connect step. It is cleared as
        /// soon as that step is queued, so later notifications do nothing.
        /// </summary>
        bool connectionWaitingAvailable;

        #endregion

        #region Constructors

        public AddWirelessNetworkPresenter(IAddWirelessNetworkView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.AuthenticationSelected += View_AuthenticationSelected;
            View.Connect += View_Connect;
            View.Deactivated += View_Deactivated;
        }

        #endregion

        #region Public Properties

        public IAddWirelessNetworkView View { get; private set; }

        #endregion

        #region Dependency Services

        [ServiceDependency]
        IAccessPointService AccessPointService { get; set; }

        #endregion

        #region Private Methods

        WirelessSettings GetWirelessSettingsFromView()
        {
            // The key index is fixed at 0 and the network is never marked preferred.
            return new WirelessSettings(View.NetworkName)
            {
                Authentication = View.AuthenticationMode,
                Encryption = View.EncryptionMode,
                Key = View.Password,
                KeyIndex = 0,
                IsHidden = View.Hidden,
                IsPreferred = false
            };
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, writing its message to
        /// ConnectionResult. With None encryption the key is not checked at all.
        /// </summary>
        bool ValidateSettings()
        {
            if(string.IsNullOrEmpty(View.NetworkName))
            {
                View.ConnectionResult = Strings.NetworkNameMustNotBeEmpty;
                return false;
            }
            // Make sure the length isn't too long
            if(View.NetworkName.Length > 32)
            {
                View.ConnectionResult = Strings.NetworkNameExceeds32Chars;
                return false;
            }

            // For example, a 10-digit hex key passes for WEP, while an 8-letter key such as
            // abcdefgh matches no alternative and fails. TKIP and CCMP accept either the
            // 64-hex-digit key or the passphrase pattern.
            if (View.EncryptionMode == Dot11CipherAlgorithm.WEP && !Regex.IsMatch(View.Password, WepNetworkKeyPattern))
            {
                View.ConnectionResult = Strings.PasswordInvalidForEncryptionType;
                return false;
            }
            else if((View.EncryptionMode == Dot11CipherAlgorithm.TKIP || View.EncryptionMode == Dot11CipherAlgorithm.CCMP) &&
                !(Regex.IsMatch(View.Password, TkipAesNetworkKeyPattern) || Regex.IsMatch(View.Password, TkipAesPassPhrasePattern)))
            {
                View.ConnectionResult = Strings.PasswordInvalidForEncryptionType;
                return false;
            }

            return true;
        }

        #endregion

        #region Event Handling

        void AccessPointService_ConnectionManagerNotification(CM.CM_NOTIFICATION notification)
        {
            // Only start, end and unavailable notifications can trigger the connect step, and only
            // for the pending SSID while its state is UNKNOWN.
            if(notification.Type == CM.CM_NOTIFICATION_TYPE.CONNECTION_START || notification.Type == CM.CM_NOTIFICATION_TYPE.CONNECTION_END || notification.Type == CM.CM_NOTIFICATION_TYPE.CONNECTION_UNAVAILABLE)
            {
                if(connectionWaitingAvailable && !string.IsNullOrEmpty(pendingNetwork) && notification.StateUpdate.szConnection == pendingNetwork && notification.StateUpdate.State == CM.CM_CONNECTION_STATE.UNKNOWN) // If the state is UNKNOWN, fire off the connect
                {
                    // Clear the state so that subsequent events will be correctly ignored
                    connectionWaitingAvailable = false;
                    // Acquisition runs on a pool thread rather than inside the notification
                    // callback.
                    ThreadPool.QueueUserWorkItem(ConnectNetworkThread);
                }
            }
            
            // Allow the UI to display
            switch(notification.Type)
            {
                case CM.CM_NOTIFICATION_TYPE.CONNECTION_END:
                    {
                        // An end notification for the pending SSID finishes the flow:
                        // pendingNetwork is cleared and the body workspace shows the previous view
                        // again.
                        if(pendingNetwork == notification.StateUpdate.szConnection)
                        {
                            pendingNetwork = null;
                            // Connection finished
                            RootWorkItem.Invoke(new Action(() =>
                            {
                                View.HideBusyMessage();
                                CommonWorkspaces.Body.Show(View.PreviousView);
                            }));
                        }
                    }
                    break;
            }
        }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Subscribed here and removed in View_Deactivated, so the presenter reacts to
            // connection events only while its view is active.
            AccessPointService.ConnectionManagerNotification += AccessPointService_ConnectionManagerNotification;

            // Clears earlier input and results each time the view is shown, and defaults
            // authentication to RSNA_PSK (WPA2 personal).
            View.ConnectionResult = null;
            View.NetworkName = null;
            View.Password = null;
            View.DisplayAuthenticationModes(new[] {
                Dot11AuthAlgorithm.IEEE80211_Open, 
                Dot11AuthAlgorithm.IEEE80211_SharedKey,
                Dot11AuthAlgorithm.WPA_PSK,
                Dot11AuthAlgorithm.RSNA_PSK });
            View.AuthenticationMode = Dot11AuthAlgorithm.RSNA_PSK;
        }

        void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            AccessPointService.ConnectionManagerNotification -= AccessPointService_ConnectionManagerNotification;
        }

        void View_AuthenticationSelected(object sender, EventArgs e)
        {
            // Open and shared-key authentication offer None and WEP, defaulting to WEP. Every
            // other mode offers CCMP and TKIP, defaulting to CCMP.
            var available = new System.Collections.Generic.List<Dot11CipherAlgorithm>();

            // On Windows XP, the WEP and None encryption types are mutually exclusive with WPA-PSK
            // and WPA:
            if (View.AuthenticationMode == Dot11AuthAlgorithm.IEEE80211_Open || View.AuthenticationMode == Dot11AuthAlgorithm.IEEE80211_SharedKey)
            {
                available.Add(Dot11CipherAlgorithm.None);
                available.Add(Dot11CipherAlgorithm.WEP);
            }
            else 
            {
                available.Add(Dot11CipherAlgorithm.CCMP);
                available.Add(Dot11CipherAlgorithm.TKIP);
            }

            View.DisplayEncryptionModes(available);
            if (View.AuthenticationMode == Dot11AuthAlgorithm.IEEE80211_Open || View.AuthenticationMode == Dot11AuthAlgorithm.IEEE80211_SharedKey)
                View.EncryptionMode = Dot11CipherAlgorithm.WEP;
            else
                View.EncryptionMode = Dot11CipherAlgorithm.CCMP;
        }

        void View_Connect(object sender, EventArgs e)
        {
            if (!ValidateSettings())
                return;

            var settings = GetWirelessSettingsFromView();
            // The busy message is shown before queuing, because the add itself runs off the UI
            // thread.
            View.ShowBusyMessage(string.Format(Strings.CmcsConnecting, settings.Ssid));

            ThreadPool.QueueUserWorkItem(AddNetworkThread, settings);
        }


        void AddNetworkThread(object state)
        {
            var settings = (WirelessSettings)state;

            // Set before AddNetwork, so an end notification raised during the add can already be
            // matched to this SSID.
            pendingNetwork = settings.Ssid;
            bool retVal = AccessPointService.AddNetwork(settings.Ssid, settings.Authentication, settings.Encryption, settings.Key, settings.KeyIndex, settings.IsHidden);
            if(retVal)
            {
                var details = AccessPointService.GetConnectionDetails(pendingNetwork);
                // A network that is neither connecting nor connected right after the add is
                // treated as finished, and the view closes without the connect step. Otherwise
                // connectionWaitingAvailable hands the next step to the notification handler.
                if(details == null || (details.State != CM.CM_CONNECTION_STATE.CONNECTING && details.State != CM.CM_CONNECTION_STATE.CONNECTED)) // If it isn't here now, probably not going to show up
                {
                    RootWorkItem.Invoke(new Action(() =>
                    {
                        View.HideBusyMessage();
                        CommonWorkspaces.Body.Show(View.PreviousView);
                    }));
                }
                else
                    connectionWaitingAvailable = true; // "hand off" the next connection step to the notifcation
            }
            else
            {
                // On failure the view stays open with an error, so the user can correct the
                // settings and try again.
                RootWorkItem.Invoke(new Action(() =>
                {
                    pendingNetwork = null;
                    View.ConnectionResult = Strings.ErrorAddingNetwork;
                    View.HideBusyMessage();
                }));
            }
        }

        void ConnectNetworkThread(object state)
        {
            // pendingNetwork may already have been cleared by a connection-end notification, in
            // which case nothing is done.
            if(!string.IsNullOrEmpty(pendingNetwork))
            {
                var details = AccessPointService.GetConnectionDetails(pendingNetwork);
                // Acquires the network only when the connection manager entry is Wi-Fi and its
                // name matches the pending SSID.
                if(details != null && details.Type == CM.CM_CSP_WIFI_TYPE && details.szName == pendingNetwork)
                {
                    bool retVal = AccessPointService.AcquireNetwork(pendingNetwork);
                    if(!retVal)
                    {
                        // Failure clears the pending SSID and shows an error. Success leaves
                        // pendingNetwork set, so the later CONNECTION_END notification closes the
                        // view.
                        pendingNetwork = null;
                        RootWorkItem.Invoke(new Action(() =>
                        {
                            View.HideBusyMessage();
                            View.ConnectionResult = Strings.ErrorConnectingNetwork;
                        }));
                    }
                }
            }
        }
        #endregion
    }
}
