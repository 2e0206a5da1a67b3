// Stand-in for the maker's ActivationCode. It only carries what the program gives it; nothing here
// decodes a code, and no activation code file is ever read.
using System;

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    public class ActivationCode
    {
        public ActivationCode(ApplicationId applicationId, int serialNumber, byte[] code, Version version)
        {
            ApplicationId = applicationId;
            SerialNumber = serialNumber;
            Version = version;
        }

        public ApplicationId ApplicationId { get; private set; }

        public int SerialNumber { get; private set; }

        public Version Version { get; private set; }

        /// <summary>
        /// Activation code files (.acf) are not read by this stand-in: always returns null, which the
        /// program treats as an unreadable file.
        /// </summary>
        public static ActivationCode FromFile(string path)
        {
            return null;
        }
    }
}
