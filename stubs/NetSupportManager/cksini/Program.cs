// Stand-in for the NetSupport client's ini checker (cksini.exe), which the program runs as
// "cksini /q" after writing the web proxy into client32.ini and before starting client32.exe. It adds
// the device's name (the registry's Ident\Name, else the machine's name) to the [Client] section of the
// client32.ini beside it and exits with 0; 1 when there is no client32.ini. /q: quietly, else it says
// what it wrote.
using System;
using System.IO;
using System.Linq;
using Dorvodor.CE.IO;
using Microsoft.Win32;

namespace NetSupportManager
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            bool quiet = args.Any(a => string.Equals(a, "/q", StringComparison.OrdinalIgnoreCase));
            if (!File.Exists(ClientIni.FileName))
            {
                Console.Error.WriteLine("cksini: no " + ClientIni.FileName);
                return 1;
            }

            string name = DeviceName();
            IniFile ini = IniFile.FromFile(ClientIni.FileName);
            ini["Client"]["Name"] = name;
            ini.Save(ClientIni.FileName);
            if (!quiet)
            {
                Console.WriteLine("cksini: {0}: [Client] Name={1}", ClientIni.FileName, name);
            }
            return 0;
        }

        private static string DeviceName()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Ident"))
            {
                object value = key != null ? key.GetValue("Name") : null;
                return value != null ? value.ToString() : Environment.MachineName;
            }
        }
    }
}
