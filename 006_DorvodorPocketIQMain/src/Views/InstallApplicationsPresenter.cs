/*
 * Lists installable application packages from remote and USB manifests and installs the one the
 * user picks. Activation subscribes to both discovery services' refresh events, shows a wait
 * dialog and starts a remote refresh. Each refresh handler rebuilds the list only when the other
 * service is not refreshing. Picking an item subscribes to installer events for that install,
 * stores it in cabItem and starts it. Status changes update the task dialog, and completion
 * unsubscribes, refreshes registration and update services on success, and shows a result message,
 * with all UI work sent through RootWorkItem.Invoke.
 */
using System;
using System.Linq;
using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Entities;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;
using Timer=System.Threading.Timer;

using System.Collections.Generic;

namespace Dorvodor.PocketIQ.Main.Views
{
	internal class InstallApplicationsPresenter
	{
		public InstallApplicationsPresenter(IInstallApplicationsView view)
		{
			View = view;
			View.Activated += View_Activated;
			View.Deactivated += View_Deactivated;
			View.InstallItem += View_InstallItem;
		}

		#region View

		public IInstallApplicationsView View { get; private set; }

		#endregion

		#region Services

		[ServiceDependency]
		IActivationCodeManagerService ActivationCodeManagerService { get; set; }

		[ServiceDependency]
		ILocalManifestDiscoveryService LocalManifestDiscoveryService { get; set; }

		[ServiceDependency]
		IRemoteManifestDiscoveryService RemoteManifestDiscoveryService { get; set; }

		[ServiceDependency]
		IInstallerService InstallerService { get; set; }

		[ServiceDependency]
		IMessageDialogService MessageDialogService { get; set; }

		[ServiceDependency]
		ISoftwareRegistrationService SoftwareRegistrationService { get; set; }

		[ServiceDependency]
		ISoftwareUpdateService SoftwareUpdateService { get; set; }

		[ServiceDependency]
		ITaskDialogService TaskDialogService { get; set; }

		#endregion

		#region Event Handlers

		void View_Activated(object sender, EventArgs e)
		{
			// These subscriptions are removed in View_Deactivated, so stale refreshes never touch
			// a hidden view.
			LocalManifestDiscoveryService.ManifestItemsRefreshed += LocalManifestDiscoveryService_ManifestItemsRefreshed;
			RemoteManifestDiscoveryService.ManifestItemsRefreshed += RemoteManifestDiscoveryService_ManifestItemsRefreshed;

			TaskDialogService.Show(Strings.PleaseWait);
			// Only the remote service is asked to refresh here; the local list is whatever that
			// service already holds.
			RemoteManifestDiscoveryService.Refresh();
		}

		void View_Deactivated(object sender, EventArgs e)
		{
			LocalManifestDiscoveryService.ManifestItemsRefreshed -= LocalManifestDiscoveryService_ManifestItemsRefreshed;
			RemoteManifestDiscoveryService.ManifestItemsRefreshed -= RemoteManifestDiscoveryService_ManifestItemsRefreshed;
		}

		void View_InstallItem(object sender, GenericEventArgs<ManifestItem> e)
		{
			// These handlers are attached for each install and removed only in
			// InstallerService_InstallComplete; cabItem is replaced on each call, so completion
			// reports on the item started last.
			InstallerService.InstallComplete += InstallerService_InstallComplete;
			InstallerService.StatusChanged += InstallerService_StatusChanged;

			var cabItems = new List<CabItem>();
			cabItem = new CabItem(e.Value);
			cabItems.Add(cabItem);
			InstallerService.BeginInstallCabs(cabItems);
		}

		#endregion

		#region Event Handlers

		void LocalManifestDiscoveryService_ManifestItemsRefreshed(object sender, EventArgs e)
		{
			// Whichever service finishes last builds the list. For example, if remote finishes
			// while local is still refreshing, this handler skips; when local later finishes with
			// remote idle, the list is built once.
			if (RemoteManifestDiscoveryService.RefreshState == RefreshState.Refreshing)
				return;

			RootWorkItem.Invoke(new Action(() =>
			{
				UpdateInstallableApplicationsList();

				// The task dialog stays up during an install so its progress text is not hidden by
				// a refresh.
				if (!InstallerService.Installing)
					TaskDialogService.Hide();
			}));
		}

		void RemoteManifestDiscoveryService_ManifestItemsRefreshed(object sender, EventArgs e)
		{
			if (LocalManifestDiscoveryService.RefreshState == RefreshState.Refreshing)
				return;

			RootWorkItem.Invoke(new Action(() =>
			{
				UpdateInstallableApplicationsList();

				if (!InstallerService.Installing)
					TaskDialogService.Hide();
			}));
		}

		void InstallerService_InstallComplete(object sender, EventArgs e)
		{
			InstallerService.InstallComplete -= InstallerService_InstallComplete;
			InstallerService.StatusChanged -= InstallerService_StatusChanged;

			RootWorkItem.Invoke(new Action(() =>
			{
				// This reads the Status of the same item that was handed to BeginInstallCabs.
				if (cabItem.Status == CabStatus.InstallComplete)
				{
					SoftwareRegistrationService.Refresh();
					SoftwareUpdateService.Refresh(false);
					InstallerSucceededMessage();
				}
				else
				{
					InstallerFailedMessage();
				}
			}));
		}

		void InstallerService_StatusChanged(object sender, GenericEventArgs<ICabItem> e)
		{
			// Failed and InstallComplete are left to the completion handler, which reports them in
			// a message dialog.
			if (e.Value.Status != CabStatus.Failed && e.Value.Status != CabStatus.InstallComplete)
			{
				RootWorkItem.Invoke(new Action(() =>
				{
					var statusDescription = GetStatusDescription(e.Value);
					// An empty description leaves the dialog's current text in place.
					if (!string.IsNullOrEmpty(statusDescription))
						TaskDialogService.Show(statusDescription);
				}));
			}
		}

		#endregion

		#region Private Methods

		void InstallerSucceededMessage()
		{
			TaskDialogService.Hide();
			MessageDialogService.Show(
				string.Format(Strings.FormatInstallSucceeded, cabItem.ManifestItem.Description), Strings.InstallApplications,
				Dorvodor.PocketIQ.Infrastructure.BusinessObjects.MessageViewButtons.OK, Dorvodor.PocketIQ.Infrastructure.BusinessObjects.MessageViewType.Information);
		}

		void InstallerFailedMessage()
		{
			var statusDescription = GetStatusDescription(cabItem);

			TaskDialogService.Hide();
			MessageDialogService.Show(
				string.Format(Strings.FormatInstallFailed, statusDescription), Strings.InstallApplications,
				Dorvodor.PocketIQ.Infrastructure.BusinessObjects.MessageViewButtons.OK, Dorvodor.PocketIQ.Infrastructure.BusinessObjects.MessageViewType.Error);
		}

		void UpdateInstallableApplicationsList()
		{
			var itemList = new List<SelectableItem>();
			// Only applications are kept whose MinimumSystemBundle is at most the activated bundle
			// number. With bundle 3, an item needing 3 is listed and one needing 4 is not. Remote
			// items get the Online label and local items the Usb label.
			itemList.AddRange(RemoteManifestDiscoveryService.ManifestItems.Where(app => app.CabType == CabType.Application && app.MinimumSystemBundle <= ActivationCodeManagerService.SystemBundleInformation.Number)
														.Select(app => ManifestItem2SelectableItem(app, Strings.Online)));
			itemList.AddRange(LocalManifestDiscoveryService.ManifestItems.Where(app => app.CabType == CabType.Application && app.MinimumSystemBundle <= ActivationCodeManagerService.SystemBundleInformation.Number)
														.Select(app => ManifestItem2SelectableItem(app, Strings.Usb)));

			IEnumerable<SelectableItem> installableApps;
			// With nothing qualifying, a single placeholder item with no Tag is shown; otherwise
			// items are sorted by display text.
			if (itemList.Count == 0)
				installableApps = new[] { new SelectableItem(Strings.NoInstallableAppsFound) };
			else
				installableApps = itemList.OrderBy(i => i.Text);

			View.DisplayItems(installableApps);
		}

		SelectableItem ManifestItem2SelectableItem(ManifestItem app, string itemLocation)
		{
			// The text is the description followed by the location label in parentheses, and Tag
			// keeps the ManifestItem itself.
			return new SelectableItem(string.Format("{0} ({1})", app.Description, itemLocation))
			{
				Tag = app,
			};
		}

		string GetStatusDescription(ICabItem cabItem)
		{
			string statusDescription;

			switch (cabItem.Status)
			{
				case CabStatus.Installing:
					statusDescription = string.Format(Strings.FormatInstalling, cabItem.ManifestItem.Description);
					break;

				case CabStatus.InstallComplete:
					statusDescription = string.Empty;
					break;

				case CabStatus.Failed:
					// Error is either an Exception, whose message is shown, or an int code. Only
					// -1007 maps to a message; any other code gives an empty description.
					var exception = cabItem.Error as Exception;
					if (exception == null)
					{
						var errorCode = (int)cabItem.Error;
						if (errorCode == -1007)
							statusDescription = Strings.SetupError1007;
						else
							statusDescription = string.Empty;
					}
					else
					{
						statusDescription = exception.Message;
					}
					break;

				case CabStatus.Downloading:
					// Progress text is built from Transferred and Length by ProgressFormatter; the
					// Copying case does the same.
					statusDescription = string.Format(Strings.FormatDownloading, ProgressFormatter.GetProgressText(cabItem.Transferred, cabItem.Length));
					break;

				case CabStatus.Copying:
					statusDescription = string.Format(Strings.FormatCopying, ProgressFormatter.GetProgressText(cabItem.Transferred, cabItem.Length));
					break;

				default:
					// Any other status is described by CabItemStatusHelper.
					statusDescription = CabItemStatusHelper.GetStatusDescription(cabItem);
					break;
			}

			return statusDescription;
		}

		#endregion

		/// <summary>
		/// This is the item of the install in progress, or the last one started, read by the
		/// completion and message methods.
		/// </summary>
		private CabItem cabItem;
	}
}
