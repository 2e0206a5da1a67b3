// Stand-in for the NetSupport client (client32.exe), which lets a help desk take over the device. It
// reads client32.ini beside it: the device's name that cksini.exe added under [Client] (without one it
// exits with 1), and the web proxy under [HTTP] (UseWebProxy=1, WebProxy). It says under which name and
// through which proxy it waits for the help desk, writes its process id into client32.run beside it,
// and keeps running until clunload.exe removes that file (or a newer client32 writes its own id there).
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Dorvodor.CE.IO;

namespace NetSupportManager
{
    internal static class Program
    {
        public static readonly string RunFile = Path.Combine(ClientIni.Folder, "client32.run");

        private static int Main()
        {
            IniFile ini = IniFile.FromFile(ClientIni.FileName);
            string name = ini["Client"]["Name"];
            if (string.IsNullOrEmpty(name))
            {
                Console.Error.WriteLine("client32: no device name in " + ClientIni.FileName + " (run cksini)");
                return 1;
            }

            string proxy = ini["HTTP"]["UseWebProxy"] == "1" ? ini["HTTP"]["WebProxy"] : "none";
            string id = Process.GetCurrentProcess().Id.ToString();
            File.WriteAllText(RunFile, id);
            Console.WriteLine("client32: {0} waits for the help desk (web proxy: {1})", name, proxy);

            while (RunFileHolds(id))
            {
                Thread.Sleep(200);
            }
            Console.WriteLine("client32: unloaded");
            return 0;
        }

        private static bool RunFileHolds(string id)
        {
            try
            {
                return File.ReadAllText(RunFile) == id;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
