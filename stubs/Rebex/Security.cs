// Stand-in for the Rebex certificate and key-algorithm types used by RebexHttps.cs.
// TLS itself is done by System.Net, so the key algorithms are only recorded.
using System;
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Rebex
{
    internal static class NamespaceMarker
    {
    }
}

namespace Rebex.Security.Certificates
{
    /// <summary>
    /// A server certificate.
    /// </summary>
    public class Certificate
    {
        private readonly X509Certificate2 certificate;

        public Certificate(X509Certificate certificate)
        {
            this.certificate = new X509Certificate2(certificate);
        }

        /// <summary>
        /// SHA-1 thumbprint as upper-case hex.
        /// </summary>
        public string Thumbprint
        {
            get { return certificate.Thumbprint; }
        }

        public string GetCommonName()
        {
            return certificate.GetNameInfo(X509NameType.SimpleName, false);
        }
    }

    /// <summary>
    /// The server's certificate chain with the platform's validation result.
    /// </summary>
    public class CertificateChain
    {
        private readonly Certificate leaf;
        private readonly SslPolicyErrors errors;
        private readonly string host;

        public CertificateChain(X509Certificate certificate, SslPolicyErrors errors, string host)
        {
            leaf = certificate == null ? null : new Certificate(certificate);
            this.errors = errors;
            this.host = host;
        }

        public Certificate LeafCertificate
        {
            get { return leaf; }
        }

        /// <summary>
        /// Valid when the platform found no chain or name error for the connected host, and
        /// the name asked about is that host; Status tells which of the two failed.
        /// </summary>
        public ValidationResult Validate(string serverName)
        {
            ValidationStatus status = ValidationStatus.None;
            if (leaf == null || (errors & ~SslPolicyErrors.RemoteCertificateNameMismatch) != SslPolicyErrors.None)
            {
                status |= ValidationStatus.ChainNotTrusted;
            }
            if ((errors & SslPolicyErrors.RemoteCertificateNameMismatch) != SslPolicyErrors.None ||
                !string.Equals(serverName, host, StringComparison.OrdinalIgnoreCase))
            {
                status |= ValidationStatus.CnNotMatch;
            }
            return new ValidationResult(status);
        }
    }

    /// <summary>
    /// What failed in a validation; None when nothing did.
    /// </summary>
    [Flags]
    public enum ValidationStatus
    {
        None = 0,
        ChainNotTrusted = 1,
        CnNotMatch = 2
    }

    public class ValidationResult
    {
        public ValidationResult(ValidationStatus status)
        {
            Status = status;
        }

        public ValidationStatus Status { get; private set; }

        public bool Valid
        {
            get { return Status == ValidationStatus.None; }
        }
    }
}

namespace Rebex.Security.Cryptography
{
    /// <summary>
    /// Registry of key-algorithm factories.
    /// </summary>
    public static class AsymmetricKeyAlgorithm
    {
        private static readonly List<Func<string, object>> factories = new List<Func<string, object>>();

        public static void Register(Func<string, object> factory)
        {
            lock (factories)
            {
                factories.Add(factory);
            }
        }
    }

    /// <summary>
    /// No implementation here: key exchange is System.Net's TLS.
    /// </summary>
    public static class EllipticCurveAlgorithm
    {
        public static object Create(string algorithmName)
        {
            return null;
        }
    }

    /// <summary>
    /// No implementation here: key exchange is System.Net's TLS.
    /// </summary>
    public static class Curve25519
    {
        public static object Create(string algorithmName)
        {
            return null;
        }
    }

    /// <summary>
    /// No implementation here: signatures are checked by System.Net's TLS.
    /// </summary>
    public static class Ed25519
    {
        public static object Create(string algorithmName)
        {
            return null;
        }
    }
}
