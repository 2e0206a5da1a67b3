// Stand-in for the maker's Dorvodor.CE.Device.DeviceMonitor (CE device-interface arrival/removal notifications).
// No device bus exists off the device: for the storage-card class the device's card folders
// (\Storage Card, \SDMemory, \USB Hard Disk) are watched, a folder that exists counting as an attached
// card named as on the device (without the leading backslash); other classes report no device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Dorvodor.CE.Device
{
    public class DeviceNotificationArgs : EventArgs
    {
        public DeviceNotificationArgs(Guid deviceClass, string deviceName, bool deviceAttached)
        {
            this.DeviceClass = deviceClass;
            this.DeviceName = deviceName;
            this.DeviceAttached = deviceAttached;
        }

        public Guid DeviceClass { get; private set; }

        public string DeviceName { get; private set; }

        public bool DeviceAttached { get; private set; }
    }

    public delegate void DeviceNotificationHandler(object sender, DeviceNotificationArgs e);

    public class DeviceMonitor : IDisposable
    {
        private static readonly Guid StorageCardClass = new Guid("8c77ede8-47b9-45ae-8bc9-86e7b8d00edd");
        private static readonly string[] CardFolders = { "Storage Card", "SDMemory", "USB Hard Disk" };
        private readonly List<string> attached = new List<string>();
        private Timer timer;

        public DeviceMonitor(Guid deviceClass, bool notifyExisting)
        {
            this.DeviceClass = deviceClass;
            this.NotifyExisting = notifyExisting;
        }

        /// <summary>Raised on a timer thread when a watched card folder appears or goes.</summary>
        public event DeviceNotificationHandler DeviceNotification;

        public Guid DeviceClass { get; private set; }

        public bool NotifyExisting { get; private set; }

        public bool Active { get; private set; }

        public void Start()
        {
            this.Active = true;
            if (this.DeviceClass == StorageCardClass && this.timer == null)
            {
                if (!this.NotifyExisting)
                {
                    this.Poll(false);
                }
                this.timer = new Timer(state => this.Poll(true), null, 0, 500);
            }
        }

        public void Stop()
        {
            this.Active = false;
            if (this.timer != null)
            {
                this.timer.Dispose();
                this.timer = null;
            }
        }

        public void Dispose()
        {
            this.Stop();
        }

        private void Poll(bool notify)
        {
            lock (this.attached)
            {
                foreach (string name in CardFolders)
                {
                    bool present = Directory.Exists(@"\" + name);
                    if (present == this.attached.Contains(name))
                    {
                        continue;
                    }
                    if (present)
                    {
                        this.attached.Add(name);
                    }
                    else
                    {
                        this.attached.Remove(name);
                    }
                    DeviceNotificationHandler handler = this.DeviceNotification;
                    if (notify && handler != null)
                    {
                        handler(this, new DeviceNotificationArgs(this.DeviceClass, name, present));
                    }
                }
            }
        }
    }
}
