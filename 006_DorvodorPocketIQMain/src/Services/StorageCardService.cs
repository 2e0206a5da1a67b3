/*
 * Tracks removable storage volumes by listening to a DeviceMonitor registered with a fixed
 * device-class GUID. It keeps a lock-guarded list of attached names and re-raises each change as
 * StorageCardAttached or StorageCardDetached, carrying the device name. Start and Stop switch the
 * monitor on and off, checking Active first so repeated calls do nothing extra, and Dispose
 * releases the monitor. The notification handler and the AttachedStorageCards getter share the
 * list under the same lock, and the getter hands out a copy so callers never enumerate the live
 * list.
 */
using System;
using System.Collections.Generic;
using Dorvodor.CE.Device;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Services
{
    class StorageCardService : IStorageCardService
    {
        private static Guid StorageCardGuid = new Guid("8c77ede8-47b9-45ae-8bc9-86e7b8d00edd");
        private DeviceMonitor deviceMonitor;
        /// <summary>
        /// Holds at most one entry per device name, because the handler skips adding a name that is
        /// already present.
        /// </summary>
        private List<string> attachedStorageCards = new List<string>();
        /// <summary>
        /// Guards attachedStorageCards only; both events are raised after the lock is released.
        /// </summary>
        object sync = new object();

        public StorageCardService()
        {
            deviceMonitor = new DeviceMonitor(StorageCardGuid, true);
            // Subscribed once here; Start and Stop only toggle the monitor, so they never add a
            // second handler.
            deviceMonitor.DeviceNotification += new DeviceNotificationHandler(deviceMonitor_DeviceNotification);
        }

        #region IStoreageCardService Members

        public event EventHandler<GenericEventArgs<string>> StorageCardAttached;
        protected virtual void OnStorageCardAttached(GenericEventArgs<string> e)
        {
            if (StorageCardAttached != null)
            {
                StorageCardAttached(this, e);
            }
        }

        public event EventHandler<GenericEventArgs<string>> StorageCardDetached;
        protected virtual void OnStorageCardDetached(GenericEventArgs<string> e)
        {
            if (StorageCardDetached != null)
            {
                StorageCardDetached(this, e);
            }
        }

        public List<string> AttachedStorageCards
        {
            get
            {
                lock (sync)
                {
                    // Returns a snapshot, so later attach or detach changes don't show up in a
                    // list a caller already holds.
                    return new List<string>(attachedStorageCards);
                }
            }
        }

        public void Start()
        {
            if (!deviceMonitor.Active)
            {
                deviceMonitor.Start();
            }
        }

        public void Stop()
        {
            if (deviceMonitor.Active)
            {
                deviceMonitor.Stop();
            }
        }

        #endregion

        private void deviceMonitor_DeviceNotification(object sender, DeviceNotificationArgs e)
        {
            // Names of fixed volumes and the root path are ignored, so they never enter the list
            // or raise events.
            if (e.DeviceName == "Hard Disk" || 
                e.DeviceName == "FlashFx Disk" ||
                e.DeviceName == "\\")
            {
                return;
            }

            if (e.DeviceAttached)
            {
                lock (sync)
                {
                    if (!attachedStorageCards.Contains(e.DeviceName))
                    {
                        attachedStorageCards.Add(e.DeviceName);
                    }
                }

                // Raised even when the name was already listed, so subscribers can see the same
                // card attach twice.
                OnStorageCardAttached(new GenericEventArgs<string>(e.DeviceName));
            }
            else
            {
                lock (sync)
                {
                    if (attachedStorageCards.Contains(e.DeviceName))
                    {
                        attachedStorageCards.Remove(e.DeviceName);
                    }
                }

                // Raised even when the name was never listed, so a detach can arrive for a card
                // this service never recorded.
                OnStorageCardDetached(new GenericEventArgs<string>(e.DeviceName));
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Only the monitor is released; with disposing false nothing happens.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                deviceMonitor.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
