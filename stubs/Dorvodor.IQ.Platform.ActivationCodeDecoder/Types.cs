// Stand-in for the small types of the maker's licence library (Dorvodor.IQ.Platform.ActivationCodeDecoder):
// application ids, product ids, licence states and the system bundle information.
using System;

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    /// <summary>
    /// Numeric application id. It converts implicitly to int (the program compares it with ints)
    /// and explicitly from int.
    /// </summary>
    public struct ApplicationId : IEquatable<ApplicationId>
    {
        public static readonly ApplicationId PocketDiagnostics = new ApplicationId(10000);
        public static readonly ApplicationId CMPQUAD = new ApplicationId(10001);

        private readonly int value;

        public ApplicationId(int value)
        {
            this.value = value;
        }

        public static implicit operator int(ApplicationId id)
        {
            return id.value;
        }

        public static explicit operator ApplicationId(int value)
        {
            return new ApplicationId(value);
        }

        public static bool operator ==(ApplicationId a, ApplicationId b)
        {
            return a.value == b.value;
        }

        public static bool operator !=(ApplicationId a, ApplicationId b)
        {
            return a.value != b.value;
        }

        public bool Equals(ApplicationId other)
        {
            return value == other.value;
        }

        public override bool Equals(object obj)
        {
            return obj is ApplicationId && Equals((ApplicationId)obj);
        }

        public override int GetHashCode()
        {
            return value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    public enum ProductId
    {
        Unknown = 0,
        PocketIq2 = 1,
        PocketHD = 2,
    }

    /// <summary>Licence state of an installed application, or the result of a licence check.</summary>
    public enum RegistrationStatus
    {
        NotRegistered = 0,
        Registered = 1,
        Trial = 2,
        Activated = 3,
        Hidden = 4,
        Ok = 5,
        AltProductId = 6,
    }

    public class SystemBundleInformation
    {
        public SystemBundleInformation(Version version, int number)
        {
            Version = version;
            Number = number;
        }

        public Version Version { get; private set; }

        public int Number { get; private set; }
    }
}
