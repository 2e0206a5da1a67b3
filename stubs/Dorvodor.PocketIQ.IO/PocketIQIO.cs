// Stand-in for the maker's Dorvodor.PocketIQ.IO: PathEx (over System.IO.Path) and the USB printer stream driver.
// No USB printer exists off the device: the driver opens and closes, and reports an empty printer id.
using System;
using System.IO;

namespace Dorvodor.PocketIQ.IO
{
    public static class PathEx
    {
        public static char[] GetInvalidFileNameChars()
        {
            return Path.GetInvalidFileNameChars();
        }
    }

    /// <summary>IEEE-1284 identity of a USB printer.</summary>
    public class UsbPrinterId
    {
        public UsbPrinterId(string manufacturer, string model, string deviceId)
        {
            this.Manufacturer = manufacturer;
            this.Model = model;
            this.DeviceId = deviceId;
        }

        public string Manufacturer { get; private set; }

        public string Model { get; private set; }

        public string DeviceId { get; private set; }
    }

    public class UsbPrinterEventArgs : EventArgs
    {
        public UsbPrinterEventArgs(UsbPrinterId printerId)
        {
            this.PrinterId = printerId;
        }

        public UsbPrinterId PrinterId { get; private set; }
    }

    public delegate void UsbPrinterEventHandler(object sender, UsbPrinterEventArgs e);

    public class UsbPrinterDriver
    {
        public bool IsOpen { get; private set; }

        public void Open(FileAccess access, FileShare share)
        {
            this.IsOpen = true;
        }

        public UsbPrinterId GetPrinterId()
        {
            return new UsbPrinterId(string.Empty, string.Empty, string.Empty);
        }

        public void Close()
        {
            this.IsOpen = false;
        }
    }
}

namespace Dorvodor.PocketIQ.IO.InteropServices.Win32
{
}

namespace Dorvodor.PocketIQ.IO.Views
{
}

namespace Dorvodor.PocketIQ.IO.WindowsMobile
{
}
