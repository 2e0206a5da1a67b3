using System;

namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// Describes the platform the program runs on.
    /// </summary>
    public class DevicePlatform
    {
        private static readonly DevicePlatform instance = new DevicePlatform();

        private DevicePlatform()
        {
            IsWindowsEmbeddedCompact = Environment.OSVersion.Platform == PlatformID.WinCE;

            // Only the PocketIQ 2 layout (720 x 1100, HD images) is built.
            IsPocketIq2 = true;
        }

        public static DevicePlatform Instance
        {
            get { return instance; }
        }

        public bool IsPocketIq2 { get; private set; }

        public bool IsWindowsEmbeddedCompact { get; private set; }
    }
}
