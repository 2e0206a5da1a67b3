// Stand-in for the maker's UsbDev2Manager (the co-processor on the device); its firmware version
// comes from the device data file.
namespace Dorvodor.IQ.Platform.UsbDev2
{
    public static class UsbDev2Manager
    {
        /// <summary>"FirmwareVersion" in the device data; empty when not set.</summary>
        public static string FirmwareVersion
        {
            get { return DeviceData.Get("FirmwareVersion") ?? string.Empty; }
        }
    }
}
