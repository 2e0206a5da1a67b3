/*
 * Shows a network settings list with a wireless row and a proxy row. While the view is active, it
 * polls internet reachability and the associated network on a thread-pool timer. The timer is
 * created stopped, starts when the view activates and stops when it deactivates. Each tick runs
 * the URL check on the timer thread, then marshals the view update onto the UI thread through
 * RootWorkItem.Invoke. Picking a row opens the wireless options or the proxy view.
 */
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
	internal class NetworkPresenter
	{

		/// <summary>
		/// Poll period in milliseconds; it is also passed when stopping, where only the Infinite
		/// due time matters.
		/// </summary>
		private const int RefreshInternetConnectionInterval = 5000;
		private System.Threading.Timer timerNetworkView;
		
		public NetworkPresenter(INetworkView view)
		{
			View = view;
			View.Activated += View_Activated;
			View.ItemActivate += View_ItemActivate;
			View.Deactivated += View_Deactivated;
			// An Infinite due time keeps the timer silent until View_Activated calls Change.
			timerNetworkView = new System.Threading.Timer(NetworkViewTimerCallback, null, System.Threading.Timeout.Infinite, RefreshInternetConnectionInterval);
		}

		public INetworkView View { get; private set; }

		[ServiceDependency]
		private IAccessPointService AccessPointService { get; set; }

		[ServiceDependency]
		private INetworkAdapterService NetworkAdapterService { get; set; }

		private void NetworkViewTimerCallback(object state)
		{
			var ssid = Strings.NotAssociated;
			// Runs on the timer thread before marshalling, so the UI thread never waits on the
			// fetch.
			var connected = NetworkAdapterService.CanFetchUrl("http://www.google.com", 10000);
			RootWorkItem.Invoke(
				new System.Action(
					() =>
					{
						try
						{
							View.ConnectedToInternet = connected;
							// Falls back to the NotAssociated label when no network name is
							// reported.
							if (!string.IsNullOrEmpty(AccessPointService.AssociatedNetwork))
								ssid = AccessPointService.AssociatedNetwork;
							View.UpdateNetworkItem(new NetworkItem(Strings.Wireless, ssid));
						}
						catch (System.ObjectDisposedException)
						{
							// View was closed - OK
						}
					}
				)
			);
		}

		private void View_Activated(object sender, System.EventArgs e)
		{
			var items = new List<NetworkItem>();
			// The wireless row appears only when an adapter is present; the proxy row is always
			// added.
			if (NetworkAdapterService.WirelessAdapter != null)
				items.Add(new NetworkItem(Strings.Wireless, AccessPointService.AssociatedNetwork));
			items.Add(new NetworkItem(Strings.Proxy));
			View.DisplayItems(items);
			// A due time of 0 runs the first check immediately, then again every 5000 ms.
			timerNetworkView.Change(0, RefreshInternetConnectionInterval);
		}

		private void View_Deactivated(object sender, System.EventArgs e)
		{
			timerNetworkView.Change(System.Threading.Timeout.Infinite, RefreshInternetConnectionInterval);
		}

		private void View_ItemActivate(object sender, GenericEventArgs<string> e)
		{
			if (e.Value == Strings.Wireless)
			{
				if (NetworkAdapterService.WirelessAdapter != null)
					NavigationService.ShowWirelessOptionsView();
				else
					MessageViewHelper.Show(Strings.WirelessAdapterNotDetected, Strings.Ethernet, MessageViewButtons.OK, MessageViewType.Error);
			}
			else if (e.Value == Strings.Proxy)
				NavigationService.ShowConfigureProxyView();
		}

	}
}
