// Stand-in for Rebex.Net HTTP/TLS classes: requests are handed on to System.Net.HttpWebRequest.
// No licence key is involved.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Rebex.Security.Certificates;

namespace Rebex.Net
{
    public enum ProxyType
    {
        None = 0,
        HttpConnect = 4
    }

    /// <summary>
    /// Proxy settings of an HttpRequestCreator. With ProxyType.None the platform's default
    /// proxy (system settings) applies.
    /// </summary>
    public class ProxySettings
    {
        public ProxySettings()
        {
            Port = 80;
        }

        public ProxyType ProxyType { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public ICredentials Credentials { get; set; }

        internal void ApplyTo(HttpWebRequest request)
        {
            if (ProxyType == ProxyType.HttpConnect && !string.IsNullOrEmpty(Host))
            {
                WebProxy proxy = new WebProxy(Host, Port);
                proxy.Credentials = Credentials;
                request.Proxy = proxy;
            }
        }
    }

    /// <summary>
    /// Data of the ValidatingCertificate event; the handler calls Accept or Reject.
    /// </summary>
    public class SslCertificateValidationEventArgs : EventArgs
    {
        public SslCertificateValidationEventArgs(CertificateChain chain, string serverName)
        {
            CertificateChain = chain;
            ServerName = serverName;
        }

        public CertificateChain CertificateChain { get; private set; }

        public string ServerName { get; private set; }

        internal bool Accepted { get; private set; }

        public void Accept()
        {
            Accepted = true;
        }

        public void Reject()
        {
            Accepted = false;
        }
    }

    /// <summary>
    /// Creates HttpRequest objects for http:// and https:// once registered.
    /// </summary>
    public class HttpRequestCreator : IWebRequestCreate
    {
        private readonly ProxySettings proxy = new ProxySettings();

        /// <summary>
        /// Raised for every server certificate; without a handler only certificates the
        /// platform finds valid are accepted.
        /// </summary>
        public event EventHandler<SslCertificateValidationEventArgs> ValidatingCertificate;

        public ProxySettings Proxy
        {
            get { return proxy; }
        }

        /// <summary>
        /// Makes WebRequest.Create use this creator for http:// and https://.
        /// </summary>
        public void Register()
        {
            WebRequest.RegisterPrefix("http://", this);
            WebRequest.RegisterPrefix("https://", this);
        }

        public WebRequest Create(Uri uri)
        {
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            proxy.ApplyTo(request);
            string host = uri.Host;
            request.ServerCertificateValidationCallback = delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
            {
                return ValidateCertificate(certificate, errors, host);
            };
            return new HttpRequest(request);
        }

        private bool ValidateCertificate(X509Certificate certificate, SslPolicyErrors errors, string host)
        {
            EventHandler<SslCertificateValidationEventArgs> handler = ValidatingCertificate;
            if (handler == null)
            {
                return errors == SslPolicyErrors.None;
            }

            SslCertificateValidationEventArgs e = new SslCertificateValidationEventArgs(new CertificateChain(certificate, errors, host), host);
            handler(this, e);
            return e.Accepted;
        }
    }

    /// <summary>
    /// An HTTP request carried out by System.Net.HttpWebRequest.
    /// </summary>
    public class HttpRequest : WebRequest
    {
        private readonly HttpWebRequest inner;

        internal HttpRequest(HttpWebRequest inner)
        {
            this.inner = inner;
        }

        public override Uri RequestUri
        {
            get { return inner.RequestUri; }
        }

        public override string Method
        {
            get { return inner.Method; }
            set { inner.Method = value; }
        }

        public override WebHeaderCollection Headers
        {
            get { return inner.Headers; }
            set { inner.Headers = value; }
        }

        public override string ContentType
        {
            get { return inner.ContentType; }
            set { inner.ContentType = value; }
        }

        public override long ContentLength
        {
            get { return inner.ContentLength; }
            set { inner.ContentLength = value; }
        }

        public override int Timeout
        {
            get { return inner.Timeout; }
            set { inner.Timeout = value; }
        }

        public override ICredentials Credentials
        {
            get { return inner.Credentials; }
            set { inner.Credentials = value; }
        }

        public override bool UseDefaultCredentials
        {
            get { return inner.UseDefaultCredentials; }
            set { inner.UseDefaultCredentials = value; }
        }

        public override bool PreAuthenticate
        {
            get { return inner.PreAuthenticate; }
            set { inner.PreAuthenticate = value; }
        }

        public override IWebProxy Proxy
        {
            get { return inner.Proxy; }
            set { inner.Proxy = value; }
        }

        public override string ConnectionGroupName
        {
            get { return inner.ConnectionGroupName; }
            set { inner.ConnectionGroupName = value; }
        }

        public override Stream GetRequestStream()
        {
            return inner.GetRequestStream();
        }

        public override IAsyncResult BeginGetRequestStream(AsyncCallback callback, object state)
        {
            return inner.BeginGetRequestStream(callback, state);
        }

        public override Stream EndGetRequestStream(IAsyncResult asyncResult)
        {
            return inner.EndGetRequestStream(asyncResult);
        }

        public override WebResponse GetResponse()
        {
            try
            {
                return new HttpResponse((HttpWebResponse)inner.GetResponse());
            }
            catch (WebException ex)
            {
                throw Wrap(ex);
            }
        }

        public override IAsyncResult BeginGetResponse(AsyncCallback callback, object state)
        {
            return inner.BeginGetResponse(callback, state);
        }

        public override WebResponse EndGetResponse(IAsyncResult asyncResult)
        {
            try
            {
                return new HttpResponse((HttpWebResponse)inner.EndGetResponse(asyncResult));
            }
            catch (WebException ex)
            {
                throw Wrap(ex);
            }
        }

        public override void Abort()
        {
            inner.Abort();
        }

        /// <summary>
        /// An error response reaches the caller as an HttpResponse too.
        /// </summary>
        private static WebException Wrap(WebException ex)
        {
            HttpWebResponse response = ex.Response as HttpWebResponse;
            if (response == null)
            {
                return ex;
            }
            return new WebException(ex.Message, ex.InnerException, ex.Status, new HttpResponse(response));
        }
    }

    /// <summary>
    /// The response to an HttpRequest.
    /// </summary>
    public class HttpResponse : WebResponse
    {
        private readonly HttpWebResponse inner;

        internal HttpResponse(HttpWebResponse inner)
        {
            this.inner = inner;
        }

        public HttpStatusCode StatusCode
        {
            get { return inner.StatusCode; }
        }

        public string StatusDescription
        {
            get { return inner.StatusDescription; }
        }

        public override Uri ResponseUri
        {
            get { return inner.ResponseUri; }
        }

        public override string ContentType
        {
            get { return inner.ContentType; }
            set { throw new InvalidOperationException(); }
        }

        public override long ContentLength
        {
            get { return inner.ContentLength; }
            set { throw new InvalidOperationException(); }
        }

        public override WebHeaderCollection Headers
        {
            get { return inner.Headers; }
        }

        public override Stream GetResponseStream()
        {
            return inner.GetResponseStream();
        }

        public override void Close()
        {
            inner.Close();
        }
    }
}
