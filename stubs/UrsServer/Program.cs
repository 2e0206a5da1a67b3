// Stand-in for the registration/account web server (Device.svc, Account.svc): answers the SOAP 1.1
// operations of the Dorvodor.IQ.Urs proxies on 127.0.0.1, and serves files of the manifest folder.
// Usage: mono UrsServer.exe [port (8731)] [manifest folder (manifest/ beside the exe)]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.IQ.Urs.DeviceService;

namespace UrsServer
{
    internal static class Program
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private static readonly Dictionary<string, Operation> operations = new Dictionary<string, Operation>();

        private static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            string manifestFolder = args.Length > 1
                ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "manifest");

            var service = new UrsService(manifestFolder, string.Format("http://127.0.0.1:{0}/files/", port));

            // the wire format of each operation is read from the client proxies
            AddOperations(typeof(Device), service);
            AddOperations(typeof(Account), service);

            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();

            Console.WriteLine("UrsServer listening on http://127.0.0.1:{0}/WebServices/ (manifest folder {1})", port, manifestFolder);

            while (true)
            {
                var context = listener.GetContext();

                try
                {
                    if (context.Request.HttpMethod == "POST")
                        HandleSoap(context);
                    else
                        HandleFile(context, manifestFolder);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private static void AddOperations(Type clientType, UrsService service)
        {
            foreach (var method in clientType.GetMethods())
            {
                var handler = service.GetType().GetMethod(method.Name);

                if (handler == null || method.GetCustomAttributes(typeof(SoapDocumentMethodAttribute), false).Length == 0)
                    continue;

                var soap = (SoapDocumentMethodAttribute)method.GetCustomAttributes(typeof(SoapDocumentMethodAttribute), false)[0];
                var input = new List<XmlReflectionMember>();

                foreach (var parameter in method.GetParameters())
                {
                    input.Add(new XmlReflectionMember
                    {
                        MemberName = parameter.Name,
                        MemberType = parameter.ParameterType,
                        XmlAttributes = new XmlAttributes(parameter)
                    });
                }

                var output = new XmlReflectionMember
                {
                    MemberName = method.Name + "Result",
                    MemberType = method.ReturnType,
                    XmlAttributes = new XmlAttributes(method.ReturnTypeCustomAttributes)
                };

                var importer = new XmlReflectionImporter();
                var mappings = new XmlMapping[]
                {
                    importer.ImportMembersMapping(method.Name, soap.RequestNamespace, input.ToArray(), true),
                    importer.ImportMembersMapping(method.Name + "Response", soap.ResponseNamespace, new[] { output }, true)
                };
                var serializers = XmlSerializer.FromMappings(mappings);

                operations[method.Name] = new Operation
                {
                    Handler = handler,
                    Request = serializers[0],
                    Response = serializers[1],
                    Service = service
                };
            }
        }

        private static void HandleSoap(HttpListenerContext context)
        {
            string fault = null;
            var response = new MemoryStream();
            var writer = XmlWriter.Create(response, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });

            writer.WriteStartDocument();
            writer.WriteStartElement("s", "Envelope", SoapNamespace);
            writer.WriteStartElement("s", "Body", SoapNamespace);

            try
            {
                var document = new XmlDocument();
                document.Load(context.Request.InputStream);

                var body = document.DocumentElement["Body", SoapNamespace];
                XmlElement call = null;

                foreach (XmlNode node in body.ChildNodes)
                {
                    if (node is XmlElement)
                    {
                        call = (XmlElement)node;
                        break;
                    }
                }

                Operation operation;

                if (call == null || !operations.TryGetValue(call.LocalName, out operation))
                    throw new InvalidOperationException("Unknown operation");

                var arguments = (object[])operation.Request.Deserialize(new XmlNodeReader(call));
                object result;

                lock (operation.Service)
                    result = operation.Handler.Invoke(operation.Service, arguments);

                Console.WriteLine("{0}", call.LocalName);

                operation.Response.Serialize(writer, new[] { result });
            }
            catch (Exception ex)
            {
                fault = (ex is TargetInvocationException ? ex.InnerException : ex).Message;
                Console.WriteLine("Fault: {0}", fault);

                writer.WriteStartElement("s", "Fault", SoapNamespace);
                writer.WriteElementString("faultcode", "s:Client");
                writer.WriteElementString("faultstring", fault);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();

            context.Response.StatusCode = fault == null ? 200 : 500;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = response.Length;
            response.WriteTo(context.Response.OutputStream);
        }

        /// <summary>
        /// GET /files/name answers the file of that name in the manifest folder.
        /// </summary>
        private static void HandleFile(HttpListenerContext context, string manifestFolder)
        {
            string path = context.Request.Url.AbsolutePath;
            string name = Path.GetFileName(Uri.UnescapeDataString(path));
            string file = Path.Combine(manifestFolder, name);

            if (!path.StartsWith("/files/") || name.Length == 0 || !File.Exists(file))
            {
                context.Response.StatusCode = 404;
                return;
            }

            byte[] data = File.ReadAllBytes(file);

            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
        }

        private class Operation
        {
            public MethodInfo Handler;
            public XmlSerializer Request;
            public XmlSerializer Response;
            public UrsService Service;
        }
    }
}
