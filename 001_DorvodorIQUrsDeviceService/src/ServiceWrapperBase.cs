using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;

namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// Runs each call on a new proxy of type TClient aimed at one service address, and turns
    /// transport failures into codes: int.MinValue when the server could not be reached (or the
    /// call was aborted), -1 when it gave no usable answer, 0 otherwise.
    /// </summary>
    public abstract class ServiceWrapperBase<TClient> where TClient : SoapHttpClientProtocol, new()
    {
        protected const int ConnectionFailure = int.MinValue;
        protected const int ServerError = -1;

        private readonly List<TClient> pending = new List<TClient>();
        private readonly string url;

        /// <param name="serviceAddress">Base address of the web services, e.g.
        /// "http://127.0.0.1:8731/WebServices/"; serviceName is appended to it.</param>
        protected ServiceWrapperBase(string serviceAddress, string serviceName)
        {
            if (serviceAddress == null)
                throw new ArgumentNullException("serviceAddress");

            if (!serviceAddress.EndsWith("/"))
                serviceAddress += "/";

            url = new Uri(new Uri(serviceAddress), serviceName).ToString();
        }

        public string Url
        {
            get { return url; }
        }

        /// <summary>
        /// Aborts every call in progress.
        /// </summary>
        public void Abort()
        {
            lock (pending)
            {
                foreach (var client in pending)
                    client.Abort();
            }
        }

        protected int Invoke<T>(Func<TClient, T> call, out T result)
        {
            result = default(T);

            var client = new TClient();
            client.Url = url;

            lock (pending)
                pending.Add(client);

            try
            {
                result = call(client);
                return result == null ? ServerError : 0;
            }
            catch (WebException)
            {
                return ConnectionFailure;
            }
            catch (IOException)
            {
                return ConnectionFailure;
            }
            catch (SoapException)
            {
                return ServerError;
            }
            catch (InvalidOperationException)
            {
                // the response could not be read
                return ServerError;
            }
            finally
            {
                lock (pending)
                    pending.Remove(client);

                client.Dispose();
            }
        }
    }
}
