/*
 * Checks the device SOAP proxy against a one-shot local HTTP server. A background thread takes the
 * single request on a free loopback port, keeps its body and answers with a fixed DeviceStatusGet
 * envelope. The test calls the proxy, then compares both the status it parsed and the XML it sent.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Dorvodor.IQ.Urs.DeviceService;
using Xunit;

namespace Dorvodor.PocketIQ.Tests
{
    public class DeviceServiceTests
    {
        // The device proxy sends the auth header with its Specified fields and reads the status the server answers.
        [Fact]
        public void DeviceStatusGetSendsAuthAndReadsStatus()
        {
            int port = UrsServerFixture.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string request = null;
            var server = new Thread(() =>
            {
                // GetContext blocks until the proxy's request arrives, and only this one request
                // is served.
                var context = listener.GetContext();
                request = new StreamReader(context.Request.InputStream).ReadToEnd();
                byte[] body = Encoding.UTF8.GetBytes(
                    "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                    "<DeviceStatusGetResponse xmlns=\"http://tempuri.org/\"><DeviceStatusGetResult xmlns:a=\"http://schemas.datacontract.org/2004/07/URS.Models\">" +
                    "<a:KeyStatus>Registered</a:KeyStatus><a:OrgName>Fleet</a:OrgName></DeviceStatusGetResult></DeviceStatusGetResponse></s:Body></s:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            server.Start();
            try
            {
                var device = new Device { Url = "http://127.0.0.1:" + port + "/Device.svc" };
                SO_DeviceStatus status = device.DeviceStatusGet(new SO_DeviceAuth { ProductKey = "K1", SerialNumber = 42, SerialNumberSpecified = true });
                // Joining the thread, for at most five seconds, makes sure the request body it
                // stored is read here only after it was set.
                server.Join(5000);
                Assert.Equal("Registered", status.KeyStatus);
                Assert.Equal("Fleet", status.OrgName);
                Assert.Matches("<SerialNumber[^>]*>42</SerialNumber>", request);
                // ProductIdSpecified was left false, so the proxy leaves the element out.
                Assert.DoesNotContain("ProductId", request);
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
