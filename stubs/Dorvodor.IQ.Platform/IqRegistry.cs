// Stand-in for the maker's IqRegistry (device registry values); the OS version comes from the device data file.
namespace Dorvodor.IQ.Platform
{
    public static class IqRegistry
    {
        /// <summary>OS image version, "OsVersion" in the device data; empty when not set.</summary>
        public static string OsVersion
        {
            get { return DeviceData.Get("OsVersion") ?? string.Empty; }
        }
    }
}
