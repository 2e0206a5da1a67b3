// Stand-in for the maker's Dorvodor.CE.Device.DeviceMonitor (CE device-interface arrival/removal notifications).
// No device bus exists off the device: the monitor starts and stops but reports no device.
using System;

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
        public DeviceMonitor(Guid deviceClass, bool notifyExisting)
        {
            this.DeviceClass = deviceClass;
            this.NotifyExisting = notifyExisting;
        }

        /// <summary>Never raised: no device interface arrives or leaves here.</summary>
        public event DeviceNotificationHandler DeviceNotification
        {
            add { }
            remove { }
        }

        public Guid DeviceClass { get; private set; }

        public bool NotifyExisting { get; private set; }

        public bool Active { get; private set; }

        public void Start()
        {
            this.Active = true;
        }

        public void Stop()
        {
            this.Active = false;
        }

        public void Dispose()
        {
            this.Active = false;
        }
    }
}
