/*
 * Fills the wireless options screen with two entries: one to pick a network, showing how many are
 * available, and one to configure the wireless adapter's IP settings. On activation it shows a
 * busy message, subscribes to the access point service's refresh event and starts the service. A
 * refresh builds the items and marshals them to the UI thread, where the presenter unsubscribes,
 * stops the service and hides the busy message. Selecting an entry navigates by comparing its text
 * with the strings used to build it.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Services;

namespace Dorvodor.PocketIQ.Main.Views
{
	internal class WirelessOptionsPresenter
	{
		#region Constructors

		public WirelessOptionsPresenter(IWirelessOptionsView view)
		{
			this.IWirelessOptionsView = view;
			((ISmartPart)this.IWirelessOptionsView).Activated += new EventHandler<GenericEventArgs<ISmartPart>>(IWirelessOptionsView_Activated);
			this.IWirelessOptionsView.ItemActivate += new EventHandler<GenericEventArgs<string>>(IWirelessOptionsView_ItemActivate);
		}

		#endregion Constructors

		#region Properties

		private IWirelessOptionsView IWirelessOptionsView { get; set; }

		#endregion Properties

		#region Dependencies

		[ServiceDependency]
		private IAccessPointService AccessPointService { get; set; }

		[ServiceDependency]
		private INetworkAdapterService NetworkAdapterService { get; set; }

		#endregion Dependencies

		#region Event Handlers

		private void AccessPointService_AccessPointsRefreshed(object sender, EventArgs e)
		{
			UpdateWirelessNetworksThread(null);
		}

		private void IWirelessOptionsView_Activated(object sender, GenericEventArgs<ISmartPart> e)
		{
			((IPocketView)this.IWirelessOptionsView).ShowBusyMessage(Strings.UpdatingNetworkInformation);
			this.AccessPointService.AccessPointsRefreshed += this.AccessPointService_AccessPointsRefreshed;
			this.AccessPointService.Start();
		}

		/// <summary>
		/// Matching is on display text, so each entry's text and this comparison must use the same
		/// string; any other text is ignored.
		/// </summary>
		private void IWirelessOptionsView_ItemActivate(object sender, GenericEventArgs<string> e)
		{
			if (e.Value == Strings.SelectWirelessNetwork)
			{
				NavigationService.ShowWirelessNetworksView();
			}
			else if (e.Value == Strings.ConfigureIPSettings)
			{
				NavigationService.ShowConfigureWirelessAdapterView(this.NetworkAdapterService.WirelessAdapter);
			}
		}

		#endregion Event Handlers

		private void UpdateWirelessNetworksThread(object state)
		{
			string networksFoundText = Strings.NotConnected;
			List<NetworkItem> networkItems = new List<NetworkItem>();
			int networkCount = this.AccessPointService.AvailableNetworks.Count;
			// Every count other than one, including zero, uses the plural text: 0 gives "0"
			// followed by NetworksAvailable, and 1 gives "1" followed by NetworkAvailable.
			if (networkCount != 1)
			{
				networksFoundText = string.Format("{0} {1}", networkCount, Strings.NetworksAvailable);
			}
			else
			{
				networksFoundText = string.Format("{0} {1}", networkCount, Strings.NetworkAvailable);
			}
			
			NetworkItem selectNetwork = new NetworkItem(Strings.SelectWirelessNetwork);
			selectNetwork.SubText = networksFoundText;
			NetworkItem configureIPSettings = new NetworkItem(Strings.ConfigureIPSettings);

			networkItems.Add(selectNetwork);
			networkItems.Add(configureIPSettings);

			// Hands the finished list to UpdateWirelessNetworksComplete through
			// RootWorkItem.Invoke, so the view is changed on the UI thread rather than from the
			// refresh event.
			RootWorkItem.Invoke(new Action(() => UpdateWirelessNetworksComplete(networkItems)));
		}

		private void UpdateWirelessNetworksComplete(List<NetworkItem> items)
		{
			// Unsubscribing here limits each activation to one refresh; the next activation
			// subscribes and starts the service again.
			this.AccessPointService.AccessPointsRefreshed -= this.AccessPointService_AccessPointsRefreshed;
			this.AccessPointService.Stop();

			this.IWirelessOptionsView.DisplayItems(items);
			((IPocketView)this.IWirelessOptionsView).HideBusyMessage();
		}
	}
}
