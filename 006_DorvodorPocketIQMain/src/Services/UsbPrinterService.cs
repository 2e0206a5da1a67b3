/*
 * Watches for a USB printer interface being attached or removed, through a DeviceMonitor filtered
 * by a fixed interface GUID, and re-raises each change as an attached or detached event carrying
 * the printer's id. On attach, the driver is opened read-only just long enough to read the id,
 * then closed before subscribers are called. Notifications only arrive after Start; Stop and
 * Dispose end them.
 */
using System;
using Dorvodor.CE.Device;
using Dorvodor.PocketIQ.IO;
using System.IO;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;

namespace Dorvodor.PocketIQ.Main.Services
{
    internal class UsbPrinterService : IDisposable
    {
        #region Private Constants
        private static readonly Guid UsbPrinterGuid = new Guid("4fe1cef1-e765-4a1e-b503-5b8c674d7c68");

        #endregion

        #region Private Fields
        private DeviceMonitor deviceMonitor;
        private UsbPrinterDriver driver;
        /// <summary>
        /// Holds the id read on the most recent attach. A detach reports this cached value without
        /// touching the driver, and before any attach it is the field's default value.
        /// </summary>
        private UsbPrinterId printerId;
        private event UsbPrinterEventHandler UsbPrinterAttachedHandler;
        private event UsbPrinterEventHandler UsbPrinterDetachedHandler;
        #endregion

        #region Constructor
        public UsbPrinterService()
        {
            driver = new UsbPrinterDriver();
            deviceMonitor = new DeviceMonitor(UsbPrinterGuid, true);
            deviceMonitor.DeviceNotification += new DeviceNotificationHandler(deviceMonitor_DeviceNotification);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// UsbPrinter Attached Event.
        /// </summary>
        public event UsbPrinterEventHandler UsbPrinterAttached
        {
            add { UsbPrinterAttachedHandler += value; }
            remove { UsbPrinterAttachedHandler -= value; }
        }

        /// <summary>
        /// UsbPrinter Detached Event.
        /// </summary>
        public event UsbPrinterEventHandler UsbPrinterDetached
        {
            add { UsbPrinterDetachedHandler += value; }
            remove { UsbPrinterDetachedHandler -= value; }
        }

        private void deviceMonitor_DeviceNotification(object sender, DeviceNotificationArgs e)
        {
            if (e.DeviceAttached)
            {
                // The driver is opened with FileShare.None and closed again before the event is
                // raised, so the handle is no longer held when subscribers run.
                driver.Open(FileAccess.Read, FileShare.None);
                printerId = driver.GetPrinterId();
                driver.Close();

                // The delegate is null when nobody subscribed, so the event is raised only when it
                // has at least one handler.
                if (UsbPrinterAttachedHandler != null)
                {
                    UsbPrinterAttachedHandler(this, new UsbPrinterEventArgs(printerId));
                }
            }
            else
            {
                if (UsbPrinterDetachedHandler != null)
                {
                    UsbPrinterDetachedHandler(this, new UsbPrinterEventArgs(printerId));
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Only the monitor is released, and only when disposing is true.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (disposing)
            {
                deviceMonitor.Dispose();
            }
        }

        /// <summary>
        /// Guarded by Active, so repeated Start or Stop calls do nothing while already in that
        /// state.
        /// </summary>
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

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
