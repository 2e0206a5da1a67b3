/*
 * Polls a remote device service on a background thread for a manifest of installable items, and
 * keeps the OS, sound bank and application entries in a shared list. Start launches the loop. Each
 * pass builds a request from the product id, the update zone and the last successful poll time,
 * converts the returned web items into local ManifestItems, replaces the list under a lock and
 * raises ManifestItemsRefreshed. Between polls the thread waits on refreshEvent, so Refresh can
 * cut the wait short and Stop can end it. Dispose calls Stop.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.DeviceService;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;
using ManifestItem = Dorvodor.PocketIQ.Infrastructure.Entities.ManifestItem;

namespace Dorvodor.PocketIQ.Main.Services
{
	public class RemoteManifestDiscoveryService : IRemoteManifestDiscoveryService
	{
		/// <summary>
		/// Wait times in milliseconds, passed to WaitOne after a poll: one minute after a failure
		/// on mains power, fifteen minutes after a failure on battery, and one hour after a success
		/// or an empty manifest.
		/// </summary>
		private const int PollFailureIntervalAc = 60000;
		private const int PollFailureIntervalBattery = 900000;
		private const int PollSuccessInterval = 3600000;

		private readonly IActivationCodeManagerService activationCodeManagerService;
		private readonly IDeviceServiceWrapper deviceServiceWrapper;
		private readonly XvdsClient xvdsClient;
		private readonly string serviceName;

		private Thread thread;
		/// <summary>
		/// Auto-reset, so each Set releases one WaitOne and then clears; a Set while nothing waits
		/// stays signaled, and the next wait returns at once.
		/// </summary>
		private AutoResetEvent refreshEvent;

		/// <summary>
		/// Changed in place (Clear then AddRange) by the poll thread and never reassigned, so the
		/// same instance also serves as the lock object.
		/// </summary>
		private List<ManifestItem> manifestItems;

		[InjectionConstructor]
		public RemoteManifestDiscoveryService([ServiceDependency] IActivationCodeManagerService activationCodeManagerService,
			[ServiceDependency] IDeviceServiceWrapper deviceServiceWrapper, [ServiceDependency] XvdsClient xvdsClient)
		{
			this.activationCodeManagerService = activationCodeManagerService;
			this.deviceServiceWrapper = deviceServiceWrapper;
			this.xvdsClient = xvdsClient;

			serviceName = GetType().Name;
			manifestItems = new List<ManifestItem>();
			refreshEvent = new AutoResetEvent(false);
			// Stays Undefined only until Start; after that the loop moves it between Refreshing
			// and the two Finished states.
			RefreshState = RefreshState.Undefined;
		}

		public event EventHandler ManifestItemsRefreshed;

		public List<ManifestItem> ManifestItems
		{
			get
			{
				List<ManifestItem> ripItems;
				lock (ripItems = manifestItems)
				{
					return ripItems;
				}
			}
		}

		public RefreshState RefreshState
		{
			get;
			private set;
		}

		public bool Running
		{
			get;
			private set;
		}

		/// <summary>
		/// Throws before Start or after Stop; a call made while a poll is in progress is ignored
		/// rather than queued.
		/// </summary>
		public void Refresh()
		{
			if (!Running)
			{
				throw new InvalidOperationException(String.Format("{0} is not running", serviceName));
			}

			if (RefreshState != RefreshState.Refreshing)
			{
				refreshEvent.Set();
			}
		}

		public void Start()
		{
			// if the service is not already running
			if (!Running)
			{
				// get it started
				Running = true;
				RefreshState = RefreshState.Refreshing;
				// A fresh event is needed here because Stop closes the previous one.
				refreshEvent = new AutoResetEvent(false);

				thread = new Thread(DiscoverManifestItemsThread);
				// A background thread does not keep the process alive if Stop is never called.
				thread.IsBackground = true;
				thread.Name = "Remote Manifest Discovery Thread";
				thread.Start();
			}
		}

		/// <summary>
		/// Skips null entries and trims the string fields when they are present; the web Major,
		/// Minor, Third and Fourth numbers are narrowed to short as Major, Minor, Build and
		/// Revision.
		/// </summary>
		private static List<ManifestItem> WebManifestItemsToLocalManifestItems(IEnumerable<Dorvodor.IQ.Urs.DeviceService.ManifestItem> webManifestItems)
		{
			List<ManifestItem> localManifestItems = new List<ManifestItem>();

			foreach (Dorvodor.IQ.Urs.DeviceService.ManifestItem webManifestItem in webManifestItems)
			{
				if (webManifestItem != null)
				{
					ManifestItem localManifestItem = new ManifestItem()
					{
						ApplicationId = webManifestItem.AppId,
						Build = (short)webManifestItem.Third,
						CabType = GetCabType(webManifestItem.FileType),
						Description = webManifestItem.FileTitle != null ? webManifestItem.FileTitle.Trim() : null,
						GuideLink = webManifestItem.GuideLink,
						GuideModifiedDate = webManifestItem.GuideModifiedDt,
						IsUpcoming = webManifestItem.IsUpcoming,
						IsManditory = webManifestItem.Mandatory,
						Link = webManifestItem.AppLink != null ? webManifestItem.AppLink.Trim() : null,
						LogoLink = webManifestItem.LogoLink != null ? webManifestItem.LogoLink.Trim() : null,
						LogoModifiedDate = webManifestItem.LogoModifiedDt,
						Major = (short)webManifestItem.Major,
						Minor = (short)webManifestItem.Minor,
						PublicationDate = webManifestItem.AppModifiedDt,
						Revision = (short)webManifestItem.Fourth
					};

					localManifestItems.Add(localManifestItem);
				}
			}

			return localManifestItems;
		}

		private static CabType GetCabType(string typeString)
		{
			// firmware       ==> firmware
			if (String.Compare(typeString, "AP", StringComparison.OrdinalIgnoreCase) == 0)
			{
				// NOTE: Until we're instructed otherwise, "firmware" means "application"
				return CabType.Application;
			}
			// update         ==> update
			else if (String.Compare(typeString, "AG", StringComparison.OrdinalIgnoreCase) == 0)
			{
				// NOTE: Until we're instructed otherwise, "update" means "application"
				return CabType.Application;
			}
			// analyzer       ==> analyzer
			else if (String.Compare(typeString, "AS", StringComparison.OrdinalIgnoreCase) == 0)
			{
				// NOTE: Until we're instructed otherwise, "analyzer" means "application"
				return CabType.Application;
			}
			// operatingSystem => OS
			else if (String.Compare(typeString, "OS", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return CabType.OS;
			}
			// plugin         ==> cable helper
			else if (String.Compare(typeString, "PT", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return CabType.CableHelper;
			}
			// soundBank      ==> sound bank
			else if (String.Compare(typeString, "SB", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return CabType.SoundBank;
			}
			else
			{
				// An unknown or null type string falls through to an out-of-range CabType, which
				// the poll loop's filter then drops.
				return unchecked((CabType)(-1));
			}
		}

		public void Stop()
		{
			if (Running)
			{
				Running = false;
				// Clearing Running and signaling the event lets the loop leave its wait and exit
				// at its next check; Abort is called on the wrapper before Join blocks until the
				// thread ends.
				refreshEvent.Set();

				deviceServiceWrapper.Abort();

				thread.Join();
				thread = null;
				// Closed only after Join, when the thread can no longer wait on or be woken by the
				// event; Start on a stopped instance creates a fresh event.
				refreshEvent.Close();
			}
		}

		private void DiscoverManifestItemsThread()
		{
			int interval;
			// MinValue until the first successful poll, so that poll asks for everything.
			DateTime lastUpdateDt = DateTime.MinValue;

			while (Running)
			{
				interval = PollSuccessInterval;
				RefreshState = RefreshState.Refreshing;

				// Taken before the request and stored only on success, so the next request asks
				// for changes since this poll began. After a failed poll lastUpdateDt is
				// unchanged, and the next poll asks for the same range again.
				DateTime pollStartDt = DateTime.Now;
				SO_ManifestReq manifestRequest = new SO_ManifestReq()
				{
					LastUpdateDt = lastUpdateDt,
					LastUpdateDtSpecified = true,
					ProductId = (int)activationCodeManagerService.ProductId,
					ProductIdSpecified = true,
					ZoneCode = Settings.UpdateZone
				};

				SO_ManifestResp manifestResponse;
				DeviceResponseCode deviceResponseCode = deviceServiceWrapper.GetManifest(manifestRequest, out manifestResponse);

				if (deviceResponseCode == DeviceResponseCode.Success)
				{
					lastUpdateDt = pollStartDt;

					List<ManifestItem> allItems = WebManifestItemsToLocalManifestItems(manifestResponse.Manifest);
					List<ManifestItem> relevantItems = new List<ManifestItem>();

					foreach (ManifestItem item in allItems)
					{
						// Ends the filtering early once Stop has cleared Running.
						if (!Running)
						{
							break;
						}

						// NOTE: only OS (CabType.OS), sound bank (CabType.SoundBank) and
						// application (CabType.Application) items on the manifest are kept
						if (item.CabType == CabType.OS ||
								item.CabType == CabType.SoundBank ||
								item.CabType == CabType.Application)
						{
							relevantItems.Add(item);
						}
					}

					lock (manifestItems)
					{
						manifestItems.Clear();
						manifestItems.AddRange(relevantItems);
					}

					RefreshState = RefreshState.FinishedSucceeded;
				}
				else if (deviceResponseCode == DeviceResponseCode.NoManifests)
				{
					// NoManifests leaves the current list untouched and keeps the one-hour
					// interval.
					RefreshState = RefreshState.FinishedSucceeded;
				}
				else
				{
					// The previous list stays as it was, and the retry delay depends on the power
					// source at this moment.
					RefreshState = RefreshState.FinishedFailed;

					interval = xvdsClient.PowerState.PowerSource == PowerSource.Battery ?
							PollFailureIntervalBattery : PollFailureIntervalAc;
				}

				// The event is skipped once Stop has begun, but it is raised after failed polls as
				// well as successful ones.
				if (Running)
				{
					OnManifestItemsRefreshed();
				}

				// Returns early when Refresh or Stop signals the event; otherwise it returns after
				// the interval, for example 3600000 ms after a success.
				refreshEvent.WaitOne(interval);
			}
		}

		private void OnManifestItemsRefreshed()
		{
			if (ManifestItemsRefreshed != null)
			{
				ManifestItemsRefreshed(this, EventArgs.Empty);
			}
		}

		public void Dispose()
		{
			// All cleanup goes through Stop, which joins the thread and closes the event.
			GC.SuppressFinalize(this);
			Stop();
		}
	}
}
