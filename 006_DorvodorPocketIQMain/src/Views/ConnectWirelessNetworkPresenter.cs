/*
 * Shows one wireless network's settings for editing, then adds, connects to, or forgets that
 * network through the access point service. Activation fills the view from WirelessSettings and
 * subscribes to connection manager notifications, and deactivation unsubscribes. Connect and
 * forget requests show a busy message and run the slow service calls on the thread pool; view
 * updates are sent back through RootWorkItem.Invoke. pendingNetwork carries the SSID from
 * AddNetworkThread into ConnectNetworkThread and is cleared on failure. A successful acquire, or a
 * config-update notification for the current SSID, hides the busy message and returns to the
 * previous view.
 */
using System;
using System.Threading;
using Dorvodor.CE.Net;
using Dorvodor.CE.Net.CM;
using Dorvodor.CE.Net.CM.Enumerations;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Model;
using NativeWifi;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
	internal class ConnectWirelessNetworkPresenter
	{
		public ConnectWirelessNetworkPresenter(IConnectWirelessNetworkView view)
		{
			View = view;
			View.Activated += View_Activated;
			View.Deactivated += View_Deactivated;
			View.ConnectNetwork += View_ConnectNetwork;
			View.ForgetNetwork += View_ForgetNetwork;
		}

		#region Model

		/// <summary>
		/// Must be set before the view is activated, because View_Activated reads it without a null
		/// check.
		/// </summary>
		public WirelessSettings WirelessSettings { get; set; }

		#endregion

		#region View

		IConnectWirelessNetworkView View { get; set; }

		#endregion

		#region Services

		[ServiceDependency]
		IAccessPointService AccessPointService { get; set; }

		#endregion

		#region Event Handlers

		void View_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
		{
			// This subscription is paired with its removal in View_Deactivated, so notifications
			// reach this presenter only while the view is shown.
			AccessPointService.ConnectionManagerNotification += AccessPointService_ConnectionManagerNotification;

			View.NetworkName = WirelessSettings.Ssid;
			View.Authentication = WirelessSettings.Authentication;
			View.Encryption = WirelessSettings.Encryption;

			if(WirelessSettings.Address != null)
			{
				View.IPAddressVisible = true;
				View.IPAddress = WirelessSettings.Address.ToString();
			}
			else
			{
				View.IPAddressVisible = false;
				View.IPAddress = string.Empty;
			}

			// Preferred networks and networks with no cipher get an empty, hidden password field;
			// any other network shows its stored key.
			if (WirelessSettings.IsPreferred || WirelessSettings.Encryption == Wlan.Dot11CipherAlgorithm.None)
			{
				View.Password = string.Empty;
				View.PasswordVisible = false;
			}
			else
			{
				View.Password = WirelessSettings.Key;
				View.PasswordVisible = true;
			}

			View.IsPreferred = WirelessSettings.IsPreferred;
			View.ConnectionResult = string.Empty;
		}

		void View_Deactivated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
		{
			AccessPointService.ConnectionManagerNotification -= AccessPointService_ConnectionManagerNotification;
		}

		void View_ConnectNetwork(object sender, EventArgs e)
		{
			// The check applies only when the password field is visible, so a hidden field lets
			// the connect go ahead with an empty key.
			if (View.PasswordVisible && string.IsNullOrEmpty(View.Password))
			{
				View.ConnectionResult = "Password required";
				return;
			}

			View.ShowBusyMessage(string.Format(Strings.CmcsConnecting, WirelessSettings.Ssid));

			// The settings are copied out of the view on the UI thread, so the worker thread needs
			// no view access; IsHidden and IsPreferred come from the model instead.
			var wirelessSettings = new WirelessSettings(View.NetworkName)
			{
				Authentication = View.Authentication,
				Encryption = View.Encryption,
				IsHidden = WirelessSettings.IsHidden,
				IsPreferred = WirelessSettings.IsPreferred,
				Key = View.Password,
				KeyIndex = 0,
			};

			ThreadPool.QueueUserWorkItem(AddNetworkThread, wirelessSettings);
		}

		void View_ForgetNetwork(object sender, EventArgs e)
		{
			View.ShowBusyMessage(Strings.ForgettingNetwork);

			ThreadPool.QueueUserWorkItem(ForgetNetworkThread);
		}

		#endregion

		#region Connection Manager Event Handlers

		void AccessPointService_ConnectionManagerNotification(CM_NOTIFICATION notification)
		{
			// Other notification types, and config updates for any other connection name, are
			// ignored.
			if (notification.Type == CM_NOTIFICATION_CODE.CM_NOTIFICATION_TYPE_CONFIG_UPDATE)
			{
				if (notification.ConfigUpdate.szConnection == WirelessSettings.Ssid)
				{
					View.HideBusyMessage();
					CommonWorkspaces.Body.Show(View.PreviousView);
				}
			}
		}

		#endregion

		#region Connection Manager Threads

		void AddNetworkThread(object state)
		{
			var wirelessSettings = (WirelessSettings)state;

			// This is written on the pool thread and read by ConnectNetworkThread, which runs next
			// on the same thread.
			pendingNetwork = wirelessSettings.Ssid;

			var addOk =
				AccessPointService.AddNetwork(wirelessSettings.Ssid, wirelessSettings.Authentication,
												wirelessSettings.Encryption, wirelessSettings.Key, wirelessSettings.KeyIndex,
												wirelessSettings.IsHidden);

			if (addOk)
			{
				// The profile was successfully added
				var cmConnectionDetails = AccessPointService.GetConnectionDetails(pendingNetwork);
				// The network is connected explicitly only when there are no details or the state
				// is neither CONNECTED nor CONNECTING; otherwise the busy message stays until the
				// notification handler closes it.
				if (cmConnectionDetails == null || (cmConnectionDetails.State != CM_CONNECTION_STATE.CONNECTED && cmConnectionDetails.State != CM_CONNECTION_STATE.CONNECTING))
				{
					// This is called directly on the same worker thread, not queued, and the null
					// state argument is not used.
					ConnectNetworkThread(null);
				}
			}
			else
			{
				// Failed to add a profile
				Action errorAction = delegate
				{
					pendingNetwork = null;
					View.ConnectionResult = Strings.ErrorAddingNetwork;
					View.HideBusyMessage();
				};

				RootWorkItem.Invoke(errorAction);
			}
		}

		void ConnectNetworkThread(object state)
		{
			// If there is no pending name, or the details are not a WiFi connection with that
			// exact name, this returns without touching the view.
			if(!string.IsNullOrEmpty(pendingNetwork))
			{
				var cmConnectionDetails = AccessPointService.GetConnectionDetails(pendingNetwork);
				if (cmConnectionDetails != null &&
					cmConnectionDetails.Type == CM.CM_CSP_WIFI_TYPE &&
					cmConnectionDetails.szName == pendingNetwork)
				{
					var acquireOk = AccessPointService.AcquireNetwork(pendingNetwork);
					if (acquireOk)
					{
						// The network was successfully acquired
						Action successAction = delegate
						{
							View.HideBusyMessage();
							CommonWorkspaces.Body.Show(View.PreviousView);
						};

						RootWorkItem.Invoke(successAction);
					}
					else
					{
						// This is cleared on the worker thread before the error delegate runs; the
						// success path leaves pendingNetwork set.
						pendingNetwork = null;

						// Failed to acquire connection
						Action errorAction = delegate
						{
							View.ConnectionResult = Strings.ErrorConnectingNetwork;
							View.HideBusyMessage();
						};

						RootWorkItem.Invoke(errorAction);
					}
				}
			}
		}

		void ForgetNetworkThread(object state)
		{
			string result = null;
			// The model's SSID is used here, not the name currently shown in the view.
			if(!AccessPointService.ForgetNetwork(WirelessSettings.Ssid))
				result = Strings.ErrorForgettingNetwork;

			RootWorkItem.Invoke(
				new Action(() =>
							{
								ForgetNetworkComplete(result);
							}));
		}

		void ForgetNetworkComplete(string result)
		{
			// On success nothing happens here, so the busy message stays until the notification
			// handler sees a config update for this SSID.
			if (!string.IsNullOrEmpty(result))
			{
				View.ConnectionResult = result;
				View.HideBusyMessage();
			}
		}

		#endregion

		private string pendingNetwork;
	}
}
