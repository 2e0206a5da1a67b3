/*
 * Wraps the static ActivationCodeManager behind an instance service, passing the product key,
 * result, product, serial and bundle properties and the encode, decode, usage and register calls
 * straight through. It also caches the list of installed vehicle applications behind one lock
 * object. If nothing has filled the cache yet, the first lookup loads it synchronously. A refresh
 * can be queued onto the thread pool or run inline on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
using Dorvodor.PocketIQ.Infrastructure.Services;

namespace Dorvodor.PocketIQ.Main.Services
{
	internal class ActivationCodeManagerService : IActivationCodeManagerService
	{

		/// <summary>
		/// Every read and reload of installedApplications locks this object, so a background
		/// refresh cannot interleave with a lookup.
		/// </summary>
		private object installedApplicationsObject = new object();
		/// <summary>
		/// Null until the first load; after that it is only ever replaced with a freshly fetched
		/// list.
		/// </summary>
		private IList<VehicleApplication> installedApplications;

		public string DeviceProductKey
		{
			get { return ActivationCodeManager.DeviceProductKey; }
			set { ActivationCodeManager.DeviceProductKey = value; }
		}

		public int LastResult
		{
			get
			{
				return ActivationCodeManager.LastResult;
			}
		}

		public ProductId ProductId
		{
			get
			{
				return ActivationCodeManager.ProductId;
			}
		}

		public int SerialNumber
		{
			get
			{
				return ActivationCodeManager.SerialNumber;
			}
		}

		public short ServicePackNumber
		{
			get
			{
				return ActivationCodeManager.ServicePackNumber;
			}
		}

		public SystemBundleInformation SystemBundleInformation
		{
			get
			{
				return ActivationCodeManager.SystemBundleInformation;
			}
		}

		/// <summary>
		/// Returns at once; lookups that get the lock before the queued reload still see the old
		/// list, or load it themselves if it is still null.
		/// </summary>
		public void BeginUpdateInstalledApplicationsCache()
		{
			ThreadPool.QueueUserWorkItem(UpdateInstalledApplicationsCache);
		}

		public string DecodeData(string data)
		{
			return ActivationCodeManager.DecodeData(data);
		}

		public string EncodeData(string data)
		{
			return ActivationCodeManager.EncodeData(data);
		}

		public VehicleApplication GetInstalledApplicationFromCache(ApplicationId applicationId)
		{
			lock (installedApplicationsObject)
			{
				if (installedApplications == null)
					installedApplications = ActivationCodeManager.GetInstalledApplications();
				// SingleOrDefault gives null when no application matches and throws if two entries
				// share the same ApplicationId.
				return installedApplications.SingleOrDefault(o => o.ApplicationId == applicationId);
			}
		}

		public VehicleApplication GetInstalledApplicationFromCache(int applicationId)
		{
			// Casts the raw id and defers to the ApplicationId overload, so the lazy load and
			// lookup rules are the same for both.
			return GetInstalledApplicationFromCache((ApplicationId)applicationId);
		}

		public IList<VehicleApplication> GetInstalledApplicationsFromCache()
		{
			lock (installedApplicationsObject)
			{
				if (installedApplications == null)
					installedApplications = ActivationCodeManager.GetInstalledApplications();
				// Hands back the cached list itself, so every caller shares the same instance
				// until a refresh replaces it.
				return installedApplications;
			}
		}

		public bool IncrementUsageCount(int moduleId)
		{
			return ActivationCodeManager.IncrementUsageCount(moduleId);
		}

		public bool RegisterApplication(ActivationCode activationCode)
		{
			return ActivationCodeManager.RegisterApplication(activationCode);
		}

		/// <summary>
		/// Has the WaitCallback shape the thread pool needs; state is ignored.
		/// </summary>
		private void UpdateInstalledApplicationsCache(object state)
		{
			lock (installedApplicationsObject)
				installedApplications = ActivationCodeManager.GetInstalledApplications();
		}

		public void UpdateInstalledApplicationsCache()
		{
			UpdateInstalledApplicationsCache(null);
		}

	}
}
