// Stand-in for Dorvodor.IQ.Common.Paths (the maker's utility library): the device folders.
using System;
using System.IO;
using System.Reflection;

namespace Dorvodor.IQ.Common
{
    /// <summary>
    /// Folders of the device. The internal flash disk is the root; the program's own folder is
    /// where the running program lives. Under Mono, MONO_IOMAP=all maps the backslash paths to /.
    /// </summary>
    public static class Paths
    {
        public const string RootDirectory = @"\FlashFX Disk";

        public static readonly string XvdsDirectory = Path.Combine(RootDirectory, @"Dorvodor\xvds");

        public static readonly string InstallFiles = Path.Combine(RootDirectory, "InstallFiles");

        public static string ApplicationDirectory
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly();
                if (entry != null)
                {
                    return Path.GetDirectoryName(entry.Location);
                }

                return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            }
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
