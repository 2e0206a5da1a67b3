// Stand-in for Dorvodor.IQ.Common.Paths (the maker's utility library): the device folders.
using System;
using System.IO;

namespace Dorvodor.IQ.Common
{
    /// <summary>
    /// Folders of the device. The internal flash disk is the root; the program's own folder is
    /// where the running program lives. Under Mono, MONO_IOMAP=all maps the backslash paths to /.
    /// </summary>
    public static class Paths
    {
        public const string RootDirectory = @"\FlashFX Disk";

        public const string XvdsDirectory = @"\FlashFX Disk\Dorvodor\xvds";

        public const string InstallFiles = @"\FlashFX Disk\InstallFiles";

        /// <summary>The program's folder (the application base directory).</summary>
        public static string ApplicationDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); }
        }

        /// <summary>Saved reports; the same folder the report list reads (ApplicationDirectory\Reports).</summary>
        public static string Reports
        {
            get { return Path.Combine(ApplicationDirectory, "Reports"); }
        }

        public static string Recordings
        {
            get { return Path.Combine(ApplicationDirectory, "Recordings"); }
        }
    }
}
