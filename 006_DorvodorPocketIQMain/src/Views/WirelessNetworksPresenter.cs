/*
 * Builds the list of wireless networks from the access point service's scan results and preferred
 * network names. It merges the two sources by SSID, ranks the entries and displays them with an
 * "add network" entry at the end. The view's Activated event starts the service and subscribes to
 * its refresh event, and Deactivated reverses both. Each refresh rebuilds the list, and the
 * remembered selection is restored by matching SSID text.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using OpenNETCF.IoC;

	using Dorvodor.PocketIQ.Infrastructure.Services;
	using Dorvodor.PocketIQ.Main.Model;
	using Dorvodor.PocketIQ.Main.Services;
	using NativeWifi;
	using System.Text;

	internal class WirelessNetworksPresenter
	{
		/// <summary>
		/// Last SSID the user selected; it is kept so the selection survives each rebuild of the
		/// list.
		/// </summary>
		private string selectedItemText;
		
		public WirelessNetworksPresenter(IWirelessNetworksView view)
		{
			View = view;
			View.Activated += View_Activated;
			View.Deactivated += View_Deactivated;
			View.ItemActivate += View_ItemActivate;
			View.SelectedItemChanged += View_SelectedItemChanged;
		}

		public IWirelessNetworksView View { get; set; }

		[ServiceDependency]
		private IAccessPointService AccessPointService { get; set; }

		[ServiceDependency]
		private INetworkAdapterService NetworkAdapterService { get; set; }

		[ServiceDependency]
		private ISignalStrengthService SignalStrengthService { get; set; }

		private void UpdateDisplayedAccessPoints()
		{
			List<WirelessSettings> settings = new List<WirelessSettings>();

			// Iterate over RF scan results, convert to settings, and add to list
			List<NativeWifi.Wlan.WlanAvailableNetwork> availableNetworks = AccessPointService.AvailableNetworks;
			if (availableNetworks != null)
			{
				foreach (var network in availableNetworks)
				{
					var availableNetwork = network;
					// Only the first SSIDLength bytes of the SSID buffer are decoded as ASCII.
					var ssid = Encoding.ASCII.GetString(availableNetwork.dot11Ssid.SSID, 0, (int)availableNetwork.dot11Ssid.SSIDLength);

					var wirelessSettings = new WirelessSettings(ssid, null,
																availableNetwork.dot11DefaultAuthAlgorithm, availableNetwork.dot11DefaultCipherAlgorithm)
					{
						IsConnected = ((availableNetwork.flags & Wlan.WlanAvailableNetworkFlags.Connected) == Wlan.WlanAvailableNetworkFlags.Connected),
						IsInRange = availableNetwork.networkConnectable,
						IsPreferred = ((availableNetwork.flags & Wlan.WlanAvailableNetworkFlags.HasProfile) == Wlan.WlanAvailableNetworkFlags.HasProfile),
						SignalQuality = (int)availableNetwork.wlanSignalQuality
					};
					settings.Add(wirelessSettings);
				}
			}


			// iterate over device preferred networks and add to display (only if they don't exist yet as availabe networks)
			List<string> preferredNetworks = AccessPointService.PreferredNetworks;
			if (preferredNetworks != null)
			{
				// Process configured networks
				foreach (String preferredNetwork in preferredNetworks)
				{
					// Preferred names are added after scan results, so the deduplication below
					// keeps the scan entry, with its signal and security data, when both exist.
					var wirelessSettings = new WirelessSettings(preferredNetwork) {IsPreferred = true};
					settings.Add(wirelessSettings);
				}
			}

			// Find unique list of all ssids detected
			settings = settings.GroupBy(x => x.Ssid).Select(y => y.First()).ToList();

			// The comparer ranks higher-priority entries as greater, and the Reverse below puts
			// them first. The order is connected, then in range and preferred, then in range only,
			// then preferred only, then the rest. Ties within a tier fall back to SSID order,
			// which the reverse turns descending. Example: connected "B", in-range "A" and
			// preferred-only "C" sort to C, A, B, which the reverse turns into B, A, C.
			settings.Sort((x, y) =>
			{
				if (x == null && y == null)
				{
					return 0;
				}
				if (x == null)
				{
					return -1;
				}
				if (y == null)
				{
					return 1;
				}

				if (x.IsConnected && y.IsConnected)
				{
					return x.Ssid.CompareTo(y.Ssid);
				}
				if (x.IsConnected || y.IsConnected)
				{
					return x.IsConnected ? 1 : -1;
				}

				bool xInRangeAndPreferred = x.IsInRange && x.IsPreferred;
				bool yInRangeAndPreferred = y.IsInRange && y.IsPreferred;
				if (xInRangeAndPreferred && yInRangeAndPreferred)
				{
					return x.Ssid.CompareTo(y.Ssid);
				}
				if (xInRangeAndPreferred || yInRangeAndPreferred)
				{
					return xInRangeAndPreferred ? 1 : -1;
				}

				if (x.IsInRange && y.IsInRange)
				{
					return x.Ssid.CompareTo(y.Ssid);
				}
				if (x.IsInRange || y.IsInRange)
				{
					return x.IsInRange ? 1 : -1;
				}

				if (x.IsPreferred && y.IsPreferred)
				{
					return x.Ssid.CompareTo(y.Ssid);
				}
				if (x.IsPreferred || y.IsPreferred)
				{
					return x.IsPreferred ? 1 : -1;
				}

				return x.Ssid.CompareTo(y.Ssid);
			});
			settings.Reverse();

			var items = new List<NetworkItem>();
			foreach (var setting in settings)
			{
				var itemSetting = new NetworkItem(setting.Ssid);
				itemSetting.IsConnected = setting.IsConnected;
				itemSetting.IsPreferred = setting.IsPreferred;
				itemSetting.IsSecure = setting.Encryption != NativeWifi.Wlan.Dot11CipherAlgorithm.None;
				itemSetting.Tag = setting;
				// Matching by SSID reselects the item the user had chosen before the refresh.
				itemSetting.IsSelected = setting.Ssid == selectedItemText;
				itemSetting.SignalStrength = setting.SignalQuality;
				items.Add(itemSetting);
			}

			// The add-network entry is appended after sorting, so it always sits at the bottom.
			var item = new NetworkItem(Strings.AddWirelessNetwork);
			items.Add(item);
			View.DisplayWirelessNetworks(items);
		}

		private void View_Activated(object sender, EventArgs e)
		{
			UpdateDisplayedAccessPoints();
			// The list is drawn once from the current data before subscribing, and later updates
			// come through the refresh event.
			AccessPointService.AccessPointsRefreshed += AccessPointService_AccessPointsRefreshed;
			AccessPointService.Start();
		}

		private void View_Deactivated(object sender, EventArgs e)
		{
			AccessPointService.AccessPointsRefreshed -= AccessPointService_AccessPointsRefreshed;
			AccessPointService.Stop();
		}

		private void View_ItemActivate(object sender, GenericEventArgs<NetworkItem> e)
		{
			if (e.Value.Text == Strings.AddWirelessNetwork)
			{
				NavigationService.ShowAddWirelessNetworkView();
			}
			else
			{
				// Tag holds the WirelessSettings attached when the list was built.
				var settings = e.Value.Tag as WirelessSettings;
				NavigationService.ShowConnectWirelessView(settings);
			}
		}

		private void View_SelectedItemChanged(object sender, GenericEventArgs<string> e)
		{
			selectedItemText = e.Value;
		}

		private void AccessPointService_AccessPointsRefreshed(object sender, EventArgs e)
		{
			// The rebuild runs through RootWorkItem.Invoke. An ObjectDisposedException thrown
			// during the rebuild is swallowed, so that failure ends quietly.
			RootWorkItem.Invoke(new Action(() =>
			{
				try
				{
					UpdateDisplayedAccessPoints();
				}
				catch (ObjectDisposedException)
				{
				}
			}));
		}
		
	}


}
