/*
 * Starts the server program's entry point on a background thread, passing it a free loopback port
 * as its only argument. The constructor then sets Address to the HTTP base on that port and tries
 * TCP connects every 50 ms, up to 100 tries (about 5 seconds), until the server accepts. The
 * background thread does not keep the test process alive after the tests end.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Dorvodor.PocketIQ.Tests
{
    // Runs the stand-in registration/account server (stubs/UrsServer) in this process on a free loopback port.
    public class UrsServerFixture
    {
        public readonly string Address;

        public UrsServerFixture()
        {
            int port = FreePort();
            var entry = typeof(UrsServer.UrsService).Assembly.EntryPoint;
            var thread = new Thread(() => entry.Invoke(null, new object[] { new[] { port.ToString() } })) { IsBackground = true };
            thread.Start();
            Address = "http://127.0.0.1:" + port + "/WebServices/";
            // After 100 failed tries the constructor returns without raising an error, so a server
            // that never started shows up later as failed service calls.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    // A successful connect means the server is listening; the client is closed
                    // straight away.
                    using (var client = new TcpClient("127.0.0.1", port)) break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(50);
                }
            }
        }

        public static int FreePort()
        {
            // Port 0 makes the operating system pick a free port. The listener is then stopped so
            // that the port is free for the next user.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
