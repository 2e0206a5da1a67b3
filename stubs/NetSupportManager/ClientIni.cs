// Part of the NetSupport client stand-ins (stubs/NetSupportManager): where client32.ini sits, beside
// client32.exe, cksini.exe and clunload.exe. The stand-ins read and write it with the Dorvodor.CE
// IniFile stand-in, compiled into each of them, as the program does.
using System;
using System.IO;
using System.Reflection;

namespace NetSupportManager
{
    internal static class ClientIni
    {
        public static readonly string Folder = ProgramFolder();

        public static readonly string FileName = Path.Combine(Folder, "client32.ini");

        // The folder of the running program. Started by a device path (\FlashFX Disk\...), Mono gives
        // the program's location as that path behind the working folder.
        private static string ProgramFolder()
        {
            string location = Assembly.GetEntryAssembly().Location;
            int devicePath = location.IndexOf("/\\", StringComparison.Ordinal);
            if (devicePath >= 0)
            {
                location = location.Substring(devicePath + 1);
            }
            return Path.GetDirectoryName(location.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
