// Stand-in for the NetSupport client's unloader (clunload.exe), which the program runs to disable remote
// access. It tells the running client32.exe to stop by removing the client32.run file beside it that
// the client keeps, and exits with 0; 1 when no client is running.
using System;
using System.IO;

namespace NetSupportManager
{
    internal static class Program
    {
        private static int Main()
        {
            string runFile = Path.Combine(ClientIni.Folder, "client32.run");
            if (!File.Exists(runFile))
            {
                Console.Error.WriteLine("clunload: no client is running");
                return 1;
            }

            File.Delete(runFile);
            return 0;
        }
    }
}
