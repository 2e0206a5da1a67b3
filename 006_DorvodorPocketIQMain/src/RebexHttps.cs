using Rebex;
using Rebex.Net;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using System.Net;
using System.Collections.Generic;
// Registration and manual validation of Rebex HTTPS certificates.
//
// Call the 'RebexHttps.Register()' method before establishing the first
// secure connection using Rebex.Net HTTP classes.

namespace Dorvodor.PocketIQ.Main
{
    public static class RebexHttps
    {
        const string DownloadDorvodorCertThumbprint = "47AF2699B568A780070E33554E5635873C30FE4D";
        const string RenrizoCertThumbprint = "3EC2C01E8D1A6BC3821B671D9CF922C6D8EFDB88";
        const string DorvodorCertThumbprint = "F654ED285B907B6B876A4CF84368C49741AF4864";

        /// <summary>
        /// Thumbprints on this list are accepted even when chain validation fails; the list grows
        /// at runtime.
        /// </summary>
        static List<string> trustedThumbprints = new List<string>(new string[] {
            DorvodorCertThumbprint,
            DownloadDorvodorCertThumbprint,
            RenrizoCertThumbprint
        });

        static HttpRequestCreator httpRequestCreator;

        // Registers HttpRequestCreator handler.
        public static void Register()
        {
            // SetProxy throws InvalidOperationException until this has run; calling Register again
            // replaces the creator and its handler.
            httpRequestCreator = new HttpRequestCreator();
            httpRequestCreator.ValidatingCertificate += OnValidatingCertificate;
            httpRequestCreator.Register();

            AsymmetricKeyAlgorithm.Register(EllipticCurveAlgorithm.Create);
            AsymmetricKeyAlgorithm.Register(Curve25519.Create);
            AsymmetricKeyAlgorithm.Register(Ed25519.Create);
        }

        public static void SetProxy(WebProxy proxy)
        {
            if (httpRequestCreator == null)
                throw new System.InvalidOperationException();

            // A proxy without an Address turns proxying off: Host null, Port 80, ProxyType None.
            var host = proxy.Address == null ? null : proxy.Address.Host;
            var port = proxy.Address == null ? 80 : proxy.Address.Port;

            httpRequestCreator.Proxy.Credentials = proxy.Credentials;
            httpRequestCreator.Proxy.Host = host;
            httpRequestCreator.Proxy.Port = port;
            httpRequestCreator.Proxy.ProxyType = host == null ? ProxyType.None : ProxyType.HttpConnect;
        }

        // Handles ValidatingCertificate event in HttpRequestCreator. In addition
        // to validation of the certificate chain, this method accepts a list
        // of known certificate thumbprints.
        static void OnValidatingCertificate(object sender, SslCertificateValidationEventArgs e)
        {
            // get leaf certificate
            Certificate cert = e.CertificateChain.LeafCertificate;

            string commonName = cert.GetCommonName();
            string thumbprint = cert.Thumbprint;

            // check for certificate chain errors
            ValidationResult valid = e.CertificateChain.Validate(e.ServerName);

            // if certificate is valid, accept it now
            if (valid.Valid)
            {
                e.Accept();
                return;
            }

            // if we already accepted this key
            if (trustedThumbprints.Contains(thumbprint))
            {
                e.Accept();
                return;
            }

            // certificates with a trusted chain issued for the known hosts are accepted and remembered
            if (valid.Status == ValidationStatus.CnNotMatch && (
                    string.Compare(commonName, "*.vendor.example", System.StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(commonName, "download.vendor.example", System.StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(commonName, "*.partner.example", System.StringComparison.OrdinalIgnoreCase) == 0
                ))
            {
                // add new trusted key
                trustedThumbprints.Add(thumbprint);

                // accept certificate
                e.Accept();
                return;
            }

            // reject invalid certificates
            e.Reject();
        }
    }
}
