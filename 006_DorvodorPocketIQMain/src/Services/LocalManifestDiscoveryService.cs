/*
 * Scans the storage cards on a background thread for cab files and keeps a list of manifest items
 * built from the cabs that install processing accepts. Start subscribes to card attach and detach
 * events and starts the thread. Each pass replaces the list, sets RefreshState to Refreshed,
 * raises ManifestItemsRefreshed and then blocks on an auto-reset event. Card events and Stop
 * signal that event, either to start the next pass or to end the loop. Stop clears Running before
 * signalling, so the thread exits instead of rescanning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Platform;
using InstallHelper = Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Services
{
    public class LocalManifestDiscoveryService : ILocalManifestDiscoveryService, IDisposable
    {
        private readonly string serviceName;
        private Thread thread;
        private readonly AutoResetEvent refreshEvent;
        private List<ManifestItem> listManifestItems;

        [ServiceDependency]
        private IStorageCardService StorageCardService { get; set; }

        /// <summary>
        /// Returns a copy taken under the lock, so later passes do not change the list a caller
        /// holds. Each pass assigns a new list rather than editing the old one.
        /// </summary>
        public List<ManifestItem> ManifestItems
        {
            get
            {
                lock (listManifestItems)
                {
                    return listManifestItems.ToList();
                }
            }
        }

        public RefreshState RefreshState { get; private set; }

        public bool Running { get; private set; }

        /// <summary>
        /// Resetting the event before the thread starts clears any pending signal, so the first
        /// pass is followed by a real wait. Calling Start while it is already running does nothing.
        /// </summary>
        public void Start()
        {
            if (Running == false)
            {
                StorageCardService.StorageCardAttached += StorageCardService_StorageCardAttached;
                StorageCardService.StorageCardDetached += StorageCardService_StorageCardDetached;
                Running = true;
                RefreshState = RefreshState.Refreshing;

                refreshEvent.Reset();
                thread = new Thread(DiscoverManifestItemsThread);
                thread.IsBackground = true;
                thread.Name = "Local Manifest Discovery Thread";
                thread.Start();
            }
        }

        /// <summary>
        /// Join blocks until the current pass finishes. Scans check Running between files, so a
        /// long scan ends early.
        /// </summary>
        public void Stop()
        {
            if (Running)
            {
                StorageCardService.StorageCardAttached -= StorageCardService_StorageCardAttached;
                StorageCardService.StorageCardDetached -= StorageCardService_StorageCardDetached;
                Running = false;
                refreshEvent.Set();
                thread.Join();
                thread = null;
            }
        }

        private void DiscoverManifestItemsThread()
        {
            while (Running)
            {
                RefreshState = RefreshState.Refreshing;
               
                lock (listManifestItems)
                {
                    listManifestItems = ScanStorageCardsForManifestItems();
                }

                RefreshState = RefreshState.Refreshed;
                OnManifestItemsRefreshed();
                // Returns after a card event or after Stop, and the loop condition then decides
                // whether to rescan.
                refreshEvent.WaitOne();
            }
        }

        /// <summary>
        /// Builds a fresh list from the *.cab files in each storage card's directory. It keeps only
        /// cabs that have a result with no error, a known cab type, a software version and no need
        /// for a higher system bundle. Directory and IO exceptions on one card are swallowed: items
        /// already added from that card are kept, and the scan goes on to the next card.
        /// </summary>
        private List<ManifestItem> ScanStorageCardsForManifestItems()
        {
            var list = new List<ManifestItem>();
            foreach (var storageCard in StorageCard.GetStorageCards())
            {
                try
                {
                    // Check for cab files
                    foreach (var file in storageCard.DirectoryInfo.GetFiles("*.cab"))
                    {
                        // Returning the partial list lets Stop's Join finish without processing
                        // the remaining files.
                        if (Running == false)
                        {
                            return list;
                        }
                        var result = Install.ProcessCabFile(file.FullName, true);
                        if (result != null && result.Error == null && result.CabType != InstallHelper.CabType.Unknown && !(result.SoftwareVersion == null) && !result.IsHigherSystemBundleNeeded)
                        {
                            list.Add(CreateManifestItem(result, file.FullName));
                        }
                    }
                }
                catch (DirectoryNotFoundException)
                {
                    // ignore this exception.  The storage card is possibly no longer there.  
                    // We should be refreshing soon
                }
                catch (FileNotFoundException)
                {
                    // ignore this exception.  The storage card is possibly no longer there.  
                    // We should be refreshing soon
                }
                catch (IOException)
                {
                    // ignore this exception.  The storage card is possibly no longer there.  
                    // We should be refreshing soon
                }
            }

            return list;
        }

        /// <summary>
        /// Returns null for a null result, or if an OverflowException is thrown while copying
        /// fields. The link is the cab's full path, and items are never marked mandatory.
        /// </summary>
        private static ManifestItem CreateManifestItem(Install.Result result, string path)
        {
            if (result == null)
            {
                return null;
            }

            ManifestItem mi = new ManifestItem
                                  {
                                      CabType = result.CabType, 
                                      IsManditory = false,
                                      Link = path
                                  };

            try
            {
                mi.ApplicationId = result.ApplicationId;

                if (result.MinimumServicePack != null)
                {
                    mi.MinimumSystemBundle = result.MinimumServicePack.Value;
                }

                if (result.SoftwareVersion != null)
                {
                    mi.Major = (short) result.SoftwareVersion.Major;
                    mi.Minor = (short) result.SoftwareVersion.Minor;

                    if (result.CabType == InstallHelper.CabType.PocketIQVehicleContent ||
                        result.CabType == InstallHelper.CabType.VehicleContent ||
                        result.CabType == InstallHelper.CabType.System)
                    {
                        // We just package up the Revision of the SoftwareVersion if a Vehicle Content Cab file so there is no Revision.
                        mi.Build = (short)result.SoftwareVersion.Revision;
                        mi.Revision = -1;
                    }
                    else
                    {
                        mi.Build = (short)result.SoftwareVersion.Build;
                        mi.Revision = (short)result.SoftwareVersion.Revision;
                    }

                }

                if (result.CabInfo != null)
                {
                    mi.Description = result.CabInfo.ApplicationName;
                }
            }
            catch (OverflowException)
            {
                return null;
            }

            return mi;
        }

        private void StorageCardService_StorageCardAttached(object sender, GenericEventArgs<string> e)
        {
            refreshEvent.Set();
        }
        
        private void StorageCardService_StorageCardDetached(object sender, GenericEventArgs<string> e)
        {
            refreshEvent.Set();
        }

        /// <summary>
        /// RefreshState stays None until Start begins a pass.
        /// </summary>
        public LocalManifestDiscoveryService()
        {
            serviceName = GetType().Name;
            refreshEvent = new AutoResetEvent(false);
            listManifestItems = new List<ManifestItem>();
            RefreshState = RefreshState.None;
        }

        public event EventHandler ManifestItemsRefreshed;

        /// <summary>
        /// Raised from the discovery thread, so handlers run on that background thread.
        /// </summary>
        private void OnManifestItemsRefreshed()
        {
            if (ManifestItemsRefreshed != null)
            {
                ManifestItemsRefreshed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stop joins the thread before the event is closed, so the thread is never left waiting on
        /// a closed handle.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Stop();
            refreshEvent.Close();
        }
    }
}
