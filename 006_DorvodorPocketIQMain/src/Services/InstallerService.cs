/*
 * Installs a batch of CAB packages using three worker threads. One copies local files into the
 * install directory, one downloads http links there, and one installs each item in list order once
 * its transfer has finished. The threads coordinate only through each item's Status, which the
 * installer polls, and through a reset event. That event holds the copy and download threads at
 * non-OS items until the OS item has been processed. StatusChanged is raised on the worker
 * threads, and InstallComplete fires after the last item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;

using Dorvodor.IQ.Common;
using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Platform;
using InstallHelper = Dorvodor.IQ.Platform.InstallHelper;

using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Entities;

using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Services
{
	public class InstallerService : IInstallerService
	{
		private IEnumerable<ICabItem> cabItems;
		/// <summary>
		/// The item the copy thread is currently transferring, or null between items;
		/// ReportCopyProgress writes progress only into this item.
		/// </summary>
		private CabItem copyCabItem;
		/// <summary>
		/// The item the download thread is currently transferring, or null between items;
		/// ReportDownloadProgress writes only into this item.
		/// </summary>
		private CabItem downloadCabItem;
		private Thread copyThread;
		private Thread downloadThread;
		private Thread installThread;
		/// <summary>
		/// Starts signalled when the batch has no OS item; otherwise the install thread sets it
		/// after the OS item is installed or skipped.
		/// </summary>
		private ManualResetEvent osInstalledEvent;

		private bool installing;
		private bool rebootRequired;

		#region Events

		public event EventHandler InstallComplete;
		public event EventHandler<GenericEventArgs<ICabItem>> StatusChanged;

		#endregion Events

		#region Dependencies

		[ServiceDependency]
		private IActivationCodeManagerService ActivationCodeManagerService { get; set; }

		[ServiceDependency]
		private KeepAliveService KeepAliveService { get; set; }

		[ServiceDependency]
		private IMessageDialogService MessageDialogService { get; set; }

		[ServiceDependency]
		private ITaskDialogService TaskDialogService { get; set; }

		#endregion Dependencies

		public bool Installing
		{
			get
			{
				return this.installing;
			}
			set
			{
				// The keep-alive service starts on a change to true and stops on a change to
				// false; assigning the current value again does nothing.
				if (this.installing != value)
				{
					this.installing = value;
					if (this.installing)
					{
						KeepAliveService.Start();
					}
					else
					{
						KeepAliveService.Stop();
					}
				}
			}
		}

		public bool RebootRequired
		{
			get { return this.rebootRequired; }
		}

		public void BeginInstallCabs(IEnumerable<ICabItem> cabItems)
		{
			if (cabItems == null)
			{
				throw new ArgumentNullException();
			}

			this.cabItems = cabItems;

			Installing = true;

			// We shouldn't validate the OS VIN when installing the OS
			bool osIncluded = cabItems.Any(o => o.ManifestItem.CabType == InstallHelper.CabType.OS);
			// For a batch of [OS, App], the event starts unsignalled: the OS item is transferred
			// without waiting, and both threads then block at App until the install thread has
			// handled the OS cab. For [App] alone, it starts signalled and nothing waits.
			this.osInstalledEvent = new ManualResetEvent(!osIncluded);

			// Clear all cab items
			foreach (CabItem cabItem in cabItems)
			{
				// Resetting every item to None makes the install thread wait for a fresh copy or
				// download, instead of acting on a status left from an earlier batch.
				cabItem.Transferred = 0;
				SetStatus(cabItem, CabStatus.None);
			}

			// Copy local files
			this.copyThread = new Thread(CopyThread);
			this.copyThread.Name = "Copy CAB Files Thread";
			this.copyThread.Start();

			// Download remote files
			this.downloadThread = new Thread(DownloadThread);
			this.downloadThread.Name = "Download CAB Files Thread";
			this.downloadThread.Start();

			// Install files as they are copied/downloaded
			this.installThread = new Thread(InstallThread);
			this.installThread.Name = "Install CAB Files Thread";
			this.installThread.Start();
		}

		private static bool IsRemoteCab(CabItem cabItem)
		{
			if (cabItem == null || cabItem.ManifestItem == null || cabItem.ManifestItem.Link == null)
			{
				return false;
			}
			// Only a link beginning with "http" in any letter case counts as remote, which also
			// covers https; every other item is left to the copy thread.
			return cabItem.ManifestItem.Link.StartsWith("http", StringComparison.InvariantCultureIgnoreCase);
		}

		private void CopyThread()
		{
			foreach (CabItem cabItem in cabItems)
			{
				// Complete the OS install before continuing with the remaining copies
				if (cabItem.ManifestItem.CabType != InstallHelper.CabType.OS)
				{
					// OS items pass straight through; every other item waits here until the
					// install thread sets the event.
					this.osInstalledEvent.WaitOne();
				}

				if (!IsRemoteCab(cabItem))
				{
					this.copyCabItem = cabItem;

					// Copy file from removable media and notify status
					SetStatus(cabItem, CabStatus.Copying);
					string localCabFileName = Path.GetFileName(cabItem.ManifestItem.Link);
					string localCabPath = Path.Combine(Paths.InstallFiles, localCabFileName);

					// Create the directory - if it doesn't exist
					Install.CreateInstallDirectory();

					// Clears the read-only flag on any existing file at the target path before it
					// is written.
					FileHelper.SetReadonlyFlag(localCabPath, false);
					try
					{
						XCopy.Copy(cabItem.ManifestItem.Link, localCabPath, true, false, ReportCopyProgress);
						cabItem.LocalPath = localCabPath;
						SetStatus(cabItem, CabStatus.CopyComplete);
					}
					catch (Win32Exception)
					{
						FileHelper.DeleteFile(localCabPath);
						SetStatus(cabItem, CabStatus.CopyError);
					}
					this.copyCabItem = null;
				}
			}
		}

		private void DownloadThread()
		{
			foreach (CabItem cabItem in cabItems)
			{
				// Complete the OS install before continuing with the remaining downloads
				if (cabItem.ManifestItem.CabType != InstallHelper.CabType.OS)
				{
					this.osInstalledEvent.WaitOne();
				}

				if (IsRemoteCab(cabItem))
				{
					this.downloadCabItem = cabItem;

					// Download file from server and notify status
					SetStatus(cabItem, CabStatus.Downloading);
					string localCabFileName = Path.GetFileName(cabItem.ManifestItem.Link);
					string localCabPath = Path.Combine(Paths.InstallFiles, localCabFileName);

					// Create the directory - if it doesn't exist
					Install.CreateInstallDirectory();

					FileHelper.SetReadonlyFlag(localCabPath, false);
					WebDownloader downloader = new WebDownloader(cabItem.ManifestItem.Link);

					try
					{
						downloader.Download(localCabPath, ReportDownloadProgress);
					}
					finally
					{
						if (downloader.Error == null)
						{
							cabItem.LocalPath = localCabPath;
							SetStatus(cabItem, CabStatus.DownloadComplete);
						}
						else
						{
							FileHelper.DeleteFile(localCabPath);
							SetStatus(cabItem, CabStatus.DownloadError, downloader.Error);
						}
					}
					this.downloadCabItem = null;
				}
			}
		}

		private void InstallThread()
		{
			foreach (CabItem cabItem in cabItems)
			{
				// Wait for the download/copy to complete.
				while (cabItem.Status == CabStatus.None || cabItem.Status == CabStatus.Copying || cabItem.Status == CabStatus.Downloading)
				{
					Thread.Sleep(100);
				}

				// Items that ended in CopyError or DownloadError are not installed and keep that
				// status.
				if (cabItem.Status == CabStatus.CopyComplete || cabItem.Status == CabStatus.DownloadComplete)
				{
					SetStatus(cabItem, CabStatus.Installing);
					Install.Result result = Install.ProcessCabFile(cabItem.LocalPath);
					// Set whether or not the install succeeded, so the transfer threads resume
					// either way.
					if (cabItem.ManifestItem.CabType == InstallHelper.CabType.OS)
					{
						osInstalledEvent.Set();
					}
					if (result.Installed)
					{
						if (cabItem.NeedRestart)
						{
							this.rebootRequired = true;
						}

						// Update the installed application cache to get the newly installed application
						this.ActivationCodeManagerService.UpdateInstalledApplicationsCache();
						cabItem.VehicleApplication = this.ActivationCodeManagerService.GetInstalledApplicationFromCache(cabItem.ManifestItem.ApplicationId);

						SetStatus(cabItem, CabStatus.InstallComplete);
					}
					else
					{
						SetStatus(cabItem, CabStatus.InstallError, result.Error);
					}
				}
				else if (cabItem.ManifestItem.CabType == InstallHelper.CabType.OS)
				{
					osInstalledEvent.Set();
				}
			}

			// Signal completion
			Installing = false;
			// Raised on the install thread after Installing is reset, which has already stopped
			// the keep-alive service.
			OnInstallComplete(EventArgs.Empty);
		}

		/// <summary>
		/// Stores the byte counts reported during a copy on the item being copied and raises
		/// StatusChanged; callbacks arriving while copyCabItem is null are dropped.
		/// </summary>
		private void ReportCopyProgress(object sender, DownloadProgressChangedEventArgs e)
		{
			if (this.copyCabItem != null)
			{
				this.copyCabItem.Length = e.TotalBytesToReceive;
				this.copyCabItem.Transferred = e.BytesReceived;
				OnStatusChanged(this.copyCabItem);
			}
		}

		private void ReportDownloadProgress(object sender, DownloadProgressChangedEventArgs e)
		{
			if (this.downloadCabItem != null)
			{
				this.downloadCabItem.Length = e.TotalBytesToReceive;
				this.downloadCabItem.Transferred = e.BytesReceived;
				OnStatusChanged(this.downloadCabItem);
			}
		}

		private void OnInstallComplete(EventArgs e)
		{
			if (this.InstallComplete != null)
			{
				this.InstallComplete(this, e);
			}
		}

		private void OnStatusChanged(CabItem cabItem)
		{
			if (this.StatusChanged != null)
			{
				this.StatusChanged(this, new GenericEventArgs<ICabItem>(cabItem));
			}
		}

		private void SetStatus(CabItem cabItem, CabStatus status)
		{
			SetStatus(cabItem, status, null);
		}

		/// <summary>
		/// Error is overwritten on every change, so a later status without an error clears the
		/// previous one.
		/// </summary>
		private void SetStatus(CabItem cabItem, CabStatus status, object error)
		{
			cabItem.Error = error;
			cabItem.Status = status;
			OnStatusChanged(cabItem);
		}
	}
}
